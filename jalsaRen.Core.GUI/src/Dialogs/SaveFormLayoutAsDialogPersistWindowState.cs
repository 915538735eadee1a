/*
 * Stores this dialog's size only when called directly: the closing override does nothing, and
 * StoreWindowState writes a size the caller supplies under the inherited RegistryKey.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using jalsaRen.Core.GUI.Interfaces;

namespace jalsaRen.Core.GUI.Dialogs
{
    internal class SaveFormLayoutAsDialogPersistWindowState : PersistWindowState
    {
        public SaveFormLayoutAsDialogPersistWindowState(IPersistStateWindow form)
            : base(form, null)
        { }

        protected override void OnClosing(object sender, CancelEventArgs e)
        {
            // Do not use state for this dialog.
        }

        /// <summary>
        /// The stored size comes from the argument, not from the form, so the caller decides which
        /// size is kept.
        /// </summary>
        internal void StoreWindowState(Size advancedEditDialogSize)
        {
            RegistrySettings.SaveUserSetting("Width", advancedEditDialogSize.Width, RegistryKey);
            RegistrySettings.SaveUserSetting("Height", advancedEditDialogSize.Height, RegistryKey);
        }
        
    }
}
