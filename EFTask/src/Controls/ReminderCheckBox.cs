using System;
using System.ComponentModel;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.XtraEditors.Repository;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Enums;

namespace EFTask.Controls
{
    /// <summary>
    /// Represents a <see cref="jalsaRenCheckBox"/> control which is used for specifying whether to use the reminder.
    /// </summary>
    internal class ReminderCheckBox : jalsaRenCheckBox
    {
        /// <summary>
        /// Defaults to Legacy, which means auto width is on.
        /// </summary>
        private ControlVisualStyle controlVisualStyle;

        // There is no std. way to determine control width in Modern style, use default skin
        private int? modernStyleControlWidth;

        /// <summary>
        /// Gets or sets the visual style of the control. By default <see cref="ControlVisualStyle.Classic"/>.
        /// </summary>
        /// <value>The visual style of the control.</value>
        [Category("jalsaRen"), Description("Control visual style."),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
        DefaultValue(typeof(ControlVisualStyle), nameof(ControlVisualStyle.Classic))]
        public ControlVisualStyle ControlVisualStyle
        {
            get
            {
                return this.controlVisualStyle;
            }
            set
            {
                this.controlVisualStyle = value;
                this.UpdateLayout();
            }
        }

        /// <summary>
        /// Scales control.
        /// </summary>
        /// <param name="factor">The factor.</param>
        /// <param name="specified">The specified.</param>
        protected override void ScaleControl(System.Drawing.SizeF factor, System.Windows.Forms.BoundsSpecified specified)
        {
            // Scaling would change the width, so a fixed Modern width is applied again after the
            // base scaling.
            base.ScaleControl(factor, specified);

            if (this.controlVisualStyle != ControlVisualStyle.Modern || !this.modernStyleControlWidth.HasValue)
            {
                return;
            }

            this.Width = this.modernStyleControlWidth.Value;
        }

        private void UpdateLayout()
        {
            switch (this.controlVisualStyle)
            {
                case ControlVisualStyle.Classic:
                    this.Properties.AutoWidth = true;
                    break;

                case ControlVisualStyle.Modern:
                    this.Properties.AutoWidth = false;
                    if (!this.modernStyleControlWidth.HasValue)
                    {
                        var skin = EditorsSkins.GetSkin(UserLookAndFeel.Default.ActiveLookAndFeel);
                        var skinElement = skin[EditorsSkins.SkinCheckBox];
                        // The check box glyph width from the skin plus one pixel gives the control
                        // width.
                        this.modernStyleControlWidth = skinElement.Image.Image.Width + 1;
                    }

                    this.Width = this.modernStyleControlWidth.Value;
                    break;

                default:
                    // Any other style throws; a newly added style needs its own width rule here.
                    throw new NotImplementedException();
            }
        }
    }
}
