namespace jalsaRen.Core.GUI.Common.Editors
{
    using DevExpress.Utils.Controls;
    using DevExpress.XtraEditors;
    using jalsaRen.Core.Enums;
    using jalsaRen.Core.GUI.Common.Styles;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    /// <summary>
    /// UserControl have standardized margins and max size.
    /// </summary>
    public class UserControl : XtraUserControl
    {
        /// <inheritdoc />
        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            // Style setup is skipped in the designer, so designer-time colors are whatever was
            // serialized.
            if (this.DesignMode)
            {
                return;
            }

            // The transparent background is honored only outside the two Office 2016 skins; under
            // those skins the themed color from SetColors is used even if transparency is
            // requested.
            if (this.UseTransparentBackground &&
                OfficeUtils.CurrentOfficeSkinVersion != OfficeSkinVersion.Office2019 &&
                OfficeUtils.CurrentOfficeSkinVersion != OfficeSkinVersion.Office2016)
            {
                this.SetBackColor(Color.Transparent);
            }
            else
            {
                this.SetColors();
            }
        }

        private void SetBackColor(Color color)
        {
            // Skipping the write when the color already applies avoids a redundant BackColor
            // change and the repaint it raises.
            if (this.Appearance.Options.UseBackColor && this.BackColor == color)
            {
                return;
            }

            this.BackColor = color;
            // BackColor alone is not enough for an XtraUserControl; the appearance option must be
            // set so the skin does not override it.
            this.Appearance.Options.UseBackColor = true;
        }

        private void SetColors()
        {
            var color = LookAndFeel.GetPanelBackColor();
            // Outside the Outlook inspector, and for any skin version not listed below, the skin's
            // panel color is kept.
            if (this.IsOnOutlookInspector)
            {
                switch (OfficeUtils.CurrentOfficeSkinVersion)
                {
                    case OfficeSkinVersion.Office2013:
                        color = Color.White;
                        break;
                    case OfficeSkinVersion.Office2016:
                        color = Styles.Office2016.GroupBox.BackGroundColor;
                        break;
                    case OfficeSkinVersion.Office2019:
                        color = Styles.Office2019.OutlookInspector.BackGroundColor;
                        break;
                }
            }

            this.SetBackColor(color);
        }

        /// <summary>
        /// Gets or sets a value indicating whether to use transparent background color or not.
        /// The default is false. OnCreateControl must be called to manifest changes.
        /// </summary>
        [Description("Indicates whether to use transparent background color or not.")]
        [DefaultValue(false)]
        public virtual bool UseTransparentBackground { get; set; } = false;

        /// <summary>
        /// Gets or sets a value indicating whether the control is displayed on the Outlook inspector.
        /// The default is false. OnCreateControl must be called to manifest changes.
        /// </summary>
        [Description("Indicates whether the control is displayed on the Outlook inspector.")]
        [DefaultValue(false)]
        public bool IsOnOutlookInspector { get; set; } = false;


        /// <inheritdoc />   
        protected override IXtraResizableControl GetInnerIXtraResizableControl()
        {
            // Returning null while disposing avoids walking child controls that may already be
            // torn down.
            if (this.Disposing || !this.EnableIXtraResizeableControlInterfaceProxy)
            {
                return null;
            }

            return this.GetHighestXtraResizableControl(this.Controls);
        }

        /// <summary>
        /// Gets the nested IXtraResizableControl which has the highest maximum height.
        /// </summary>
        /// <param name="controls">Controls for recursive iterations, initial value is Controls.</param>
        /// <returns>Highest nested IXtraResizableControl.</returns>
        protected IXtraResizableControl GetHighestXtraResizableControl(Control.ControlCollection controls)
        {
            IXtraResizableControl highestIXtraResizableControl = null;
            foreach (Control crtC in controls)
            {
                // The recursive result replaces the candidate found among earlier siblings only
                // when it is strictly taller.
                if (crtC.Controls.Count > 0)
                {
                    var nestedIXtraResizableControl = this.GetHighestXtraResizableControl(crtC.Controls);
                    if (nestedIXtraResizableControl != null &&
                        (highestIXtraResizableControl?.MaxSize.Height ?? 0) < nestedIXtraResizableControl.MaxSize.Height)
                    {
                        highestIXtraResizableControl = nestedIXtraResizableControl;
                    }
                }

                // Only editors (BaseEdit) that are resizable count; a candidate must be strictly
                // taller, so on equal heights the first one found wins. A missing candidate counts
                // as height 0, so an editor with MaxSize height 0 is never picked.
                if (crtC is IXtraResizableControl &&
                    crtC is BaseEdit &&
                    (highestIXtraResizableControl?.MaxSize.Height ?? 0) < ((IXtraResizableControl)crtC).MaxSize.Height)
                {
                    highestIXtraResizableControl = (IXtraResizableControl)crtC;
                }
            }

            return highestIXtraResizableControl;
        }
    }
}
