/*
 * Picks a wrapper for an Outlook inspector by the COM type name of its current item. Only
 * "TaskItem" gets a TaskWindowWrapper, built with the item manager registered for the default item
 * type of the task's parent folder; any other type returns null, which callers must handle.
 */
namespace dorveTra.Wrappers
{
    using System.Collections;
    using System.Runtime.InteropServices;
    using System.Security;
    using System.Windows.Forms;
    using jalsaRen.Core;
    using jalsaRen.Core.GUI;
    using jalsaRen.Core.GUI.Controls;
    using jalsaRen.Core.GUI.Forms;
    using jalsaRen.Core.OutlookAccess;
    using jalsaRen.Core.Remoting;
    using dorveTra.ItemManagers;
    using dorveTra.Utils;
    using Microsoft.Office.Interop.Outlook;
    using Inspector = jalsaRen.Core.OutlookAccess.Inspector;

    [ComVisible(false)]
    public static class WindowWrapperFactory
    {
        public static WindowWrapperBase CreateWindow(Inspector inspector, System.Collections.Generic.IDictionary<OlItemType, ItemManagerBase> itemManagers, OutlookFormManager formManager)
        {
            // Information.TypeName returns the COM class name of the item, such as "TaskItem".
            string typeName =  Microsoft.VisualBasic.Information.TypeName(inspector.CurrentItem);

                    switch (typeName)
                    {
                        case "TaskItem":
                            // Indexing the dictionary throws KeyNotFoundException when no manager
                            // is registered for the folder's default item type.
                            return new TaskWindowWrapper(inspector, itemManagers[ ((MAPIFolder)((TaskItem)inspector.CurrentItem ).Parent).DefaultItemType ], formManager);

                        default:
                            return null;
                    }
        }
    }
}
