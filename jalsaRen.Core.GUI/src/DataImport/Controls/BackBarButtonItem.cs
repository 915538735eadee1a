using System;
using System.ComponentModel;
using DevExpress.XtraBars;
using jalsaRen.Core.GUI.DataImport.Interfaces;

namespace jalsaRen.Core.GUI.DataImport.Controls
{
    /// <summary>
    /// BarButtonItem implementing <see cref="IImportDialogButton"/> interface.
    /// </summary>
    /// <remarks>
    /// Should just forward calls to <see cref="BarButtonItem"/> class members but its not posible to inherit from sealed classes (class members are not declared as virtual).
    /// </remarks>
    internal class BackBarButtonItem : BarButtonItem, IImportDialogButton
    {
        /// <summary>
        /// The base ItemClick is sent on through this Click event, so RemoveClickEventHandler can
        /// drop every subscriber at once.
        /// </summary>
        public BackBarButtonItem()
        {
            base.ItemClick += this.OnButtonClick;
        }

        [Category("Appearance")]
        [Description("Resource string name.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(null)]
        public string Translate { get; set; }

        /// <summary>
        /// OnlyInCustomizing also reads as visible, but setting false always gives Never.
        /// </summary>
        public bool Visible
        {
            get
            {
                return this.Visibility == BarItemVisibility.Always || this.Visibility == BarItemVisibility.OnlyInCustomizing;
            }

            set
            {
                this.Visibility = value ? BarItemVisibility.Always : BarItemVisibility.Never;
            }
        }

        public string Text
        {
            get
            {
                return this.Caption;
            }

            set
            {
                this.Caption = value;
            }
        }

        public event EventHandler Click;

        /// <summary>
        /// Clears every subscriber; the forwarding ItemClick handler stays attached.
        /// </summary>
        public void RemoveClickEventHandler()
        {
            this.Click = null;
        }

        private void OnButtonClick(object sender, System.EventArgs e)
        {
            this.Click?.Invoke(sender, e);
        }
    }
}
