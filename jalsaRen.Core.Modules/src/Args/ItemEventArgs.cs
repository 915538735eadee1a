/*
 * Carries an item's Guid and folder name to handlers of a context-menu item's Click event.
 */
using System;

namespace jalsaRen.Core.Modules.Args
{
    public class ItemEventArgs : EventArgs
    {
        public Guid ItemGuid;
        public string FolderName;
    }
}
