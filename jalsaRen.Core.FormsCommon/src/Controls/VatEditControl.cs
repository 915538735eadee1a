/*
 * Combines a rate combo box and an included checkbox into one control, exposing both of their
 * values as read-only properties. Its minimum size is hidden from the designer and the property
 * grid. Layout resize queries are handed to the combo.
 */
using System.ComponentModel;
using DevExpress.LookAndFeel;
using DevExpress.Utils.Controls;
using jalsaRen.Core.GUI.Common.Editors;
using jalsaRen.Core.GUI.WPF;

namespace jalsaRen.Core.FormsCommon.Controls
{
    public partial class VatEditControl : GUI.Common.Editors.UserControl
    {
        public VatEditControl()
        {
            InitializeComponent();

            // This runs on every parent change. Each time the new parent is a ModernLayoutControl,
            // the checkbox grows by another 8 pixels.
            ParentChanged += delegate
            {
                if (!(Parent is ModernLayoutControl))
                {
                    return;
                }

                SuspendLayout();
                var sep = 8;
                chkVatIncluded.Width += 8;

                // The combo takes the remaining width. For example, at width 195 the checkbox goes
                // from 60 to 68, so the combo becomes 195 - 68 - 8 = 119.
                cboVatRate.Width = Width - chkVatIncluded.Width - sep;
                ResumeLayout(false);
            };
        }

        public object Value
        {
            get
            {
                return cboVatRate.EditValue;
            }
        }

        public bool VatIncluded
        {
            get
            {
                return chkVatIncluded.Checked;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override System.Drawing.Size MinimumSize
        {
            get
            {
                return base.MinimumSize;
            }
            set
            {
                base.MinimumSize = value;
            }
        }

        public void SetClassicStyle()
        {
            ClassicStyleController.SetClassicStyle(cboVatRate.Properties.Appearance, null);
            ClassicStyleController.SetClassicStyle(chkVatIncluded.Properties.Appearance, null);
        }

        protected override IXtraResizableControl GetInnerIXtraResizableControl()
        {
            // Returns null while disposing or when the proxy is switched off, so no inner control
            // takes part in layout sizing then.
            return Disposing || !EnableIXtraResizeableControlInterfaceProxy ? null : (IXtraResizableControl)cboVatRate;
        }
    }
}
