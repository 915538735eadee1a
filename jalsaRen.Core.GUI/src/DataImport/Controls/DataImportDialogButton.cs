/*
 * Adapts a LangButton to IImportDialogButton. The interface's Translate, Enabled and Visible are
 * explicitly mapped onto the base members, and the base Click is re-raised through this class's
 * own Click event.
 */
using System;
using jalsaRen.Core.GUI.Common.Lang;
using jalsaRen.Core.GUI.DataImport.Interfaces;

namespace jalsaRen.Core.GUI.DataImport.Controls
{
    /// <summary>
    /// LangButton implementing <see cref="IImportDialogButton"/> interface.
    /// </summary>
    internal class DataImportDialogButton : LangButton, IImportDialogButton
    {
        public DataImportDialogButton()
        {
            // This subscription to the base Click is the only path by which the new Click event
            // gets raised.
            base.Click += this.OnButtonClick;
        }

        string IImportDialogButton.Translate
        {
            get
            {
                return base.Translate;
            }

            set
            {
                base.Translate = value;
            }
        }

        bool IImportDialogButton.Enabled
        {
            get
            {
                return base.Enabled;
            }

            set
            {
                base.Enabled = value;
            }
        }

        bool IImportDialogButton.Visible
        {
            get
            {
                return base.Visible;
            }

            set
            {
                base.Visible = value;
            }
        }

        /// <summary>
        /// This event hides the base Click, so handlers attached through the interface can all be
        /// dropped at once.
        /// </summary>
        public event EventHandler Click;

        public void RemoveClickEventHandler()
        {
            // Clearing the field removes every subscriber. The constructor's base Click
            // subscription stays, so handlers added later still fire.
            this.Click = null;
        }

        private void OnButtonClick(object sender, System.EventArgs e)
        {
            this.Click?.Invoke(sender, e);
        }
    }
}
