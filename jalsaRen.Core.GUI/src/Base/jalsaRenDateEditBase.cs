/*
 * A DevExpress date editor whose minimum width and dropdown button follow a classic or modern
 * visual style. The constructor sizes the control from the application-wide style and fixes the
 * height at 20. Assigning ControlVisualStyle swaps the dropdown button's kind and then recomputes
 * the minimum width. UpdateMinimumSize adds room for a clear button whenever null input is not
 * switched off. The clear-button width always comes from the application-wide setting, not from
 * this control's own style. Any style value other than Classic or Modern throws
 * NotImplementedException.
 */
using System;
using System.ComponentModel;
using System.Linq;

using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;

using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.GUI.Common.Editors;
using jalsaRen.Core.GUI.Enums;

namespace jalsaRen.Core.GUI.Base
{
    public class jalsaRenDateEditBase : DateEditBase
    {
        #region Constants

        /// <summary>
        /// Base minimum widths per style, before any clear-button allowance is added.
        /// </summary>
        private const int CLASSIC_STYLE_CONTROL_MIN_WIDTH = 80;
        private const int MODERN_STYLE_CONTROL_MIN_WIDTH = 110;

        /// <summary>
        /// Extra width reserved for the clear button when the editor accepts null input.
        /// </summary>
        private const int CLASSIC_STYLE_CLEAR_EDITOR_BUTTON_WIDTH = 16;
        private const int MODERN_STYLE_CLEAR_EDITOR_BUTTON_WIDTH = 26;

        private const int CLASSIC_EDITOR_BUTTON_PADDING = 3;
        private const int MODERN_STYLE_EDITOR_BUTTON_PADDING = 6;

        #endregion

        #region Field

        private ControlVisualStyle? controlVisualStyle;

        #endregion

        #region Constructor

        public jalsaRenDateEditBase()
            : base()
        {
            // The per-control style is still unset here, so the application-wide setting picks the
            // starting width.
            int minControlWidth = ApplicationSettings.ApplicationVisualStyle switch
            {
                ApplicationVisualStyle.Classic => CLASSIC_STYLE_CONTROL_MIN_WIDTH,
                ApplicationVisualStyle.Modern => MODERN_STYLE_CONTROL_MIN_WIDTH,
                _ => throw new NotImplementedException(),
            };

            // This is the only call that sets a height; later calls keep whatever height is
            // current.
            UpdateMinimumSize(minControlWidth, 20);
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Hidden from designer serialization, so the computed size is not written into form
        /// designer code.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override System.Drawing.Size MinimumSize
        {
            get => base.MinimumSize;
            set
            {
                base.MinimumSize = value;
            }
        }

        [Category("jalsaRen")]
        [Description("Control visual style.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(ControlVisualStyle.Classic)]
        public ControlVisualStyle ControlVisualStyle
        {
            // An unset field reads as Classic, matching the DefaultValue attribute.
            get => controlVisualStyle ?? ControlVisualStyle.Classic;
            set
            {
                // Skips reapplying the style when the value is unchanged. The field starts unset, so
                // the first assignment, Classic included, always runs UpdateVisualStyle.
                if (controlVisualStyle == value)
                    return;

                controlVisualStyle = value;
                UpdateVisualStyle(value);
            }
        }

        #endregion

        #region Private methods

        private void UpdateVisualStyle(ControlVisualStyle controlVisualStyle)
        {
            switch (controlVisualStyle)
            {
                case ControlVisualStyle.Classic:
                    // Only the first Combo button is converted; when none exists, just the width
                    // changes.
                    EditorButton classicEditorButton = Properties.Buttons.FirstOrDefault(x => x.Kind == ButtonPredefines.Combo);
                    if (classicEditorButton != null)
                        classicEditorButton.Kind = ButtonPredefines.ComboConstrained;

                    UpdateMinimumSize(CLASSIC_STYLE_CONTROL_MIN_WIDTH);
                    break;

                case ControlVisualStyle.Modern:
                    // The modern look also gives the button a 14x14 calendar SVG icon. It searches
                    // for ComboConstrained, so it only matches a button left in the classic kind.
                    EditorButton modernEditorButton = Properties.Buttons.FirstOrDefault(x => x.Kind == ButtonPredefines.ComboConstrained);
                    if (modernEditorButton != null)
                    {
                        modernEditorButton.Kind = ButtonPredefines.Combo;
                        modernEditorButton.ImageOptions.SvgImage = jalsaRen.Resources.ResourceManager.Instance.GetFluentUIScalableBitmap("Calendar").SvgImage;
                        modernEditorButton.ImageOptions.SvgImageSize = new System.Drawing.Size(14, 14);
                    }

                    UpdateMinimumSize(MODERN_STYLE_CONTROL_MIN_WIDTH);
                    break;

                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Example: a Modern application with a Modern control and AllowNullInput left at Default
        /// gives a width of 110 + 26 = 136. The same control with AllowNullInput set to False gives
        /// 110.
        /// </summary>
        private void UpdateMinimumSize(int baseWidth, int? baseHeight = null)
        {
            int GetClearButtonWidth()
            {
                return ApplicationSettings.ApplicationVisualStyle switch
                {
                    ApplicationVisualStyle.Classic => CLASSIC_STYLE_CLEAR_EDITOR_BUTTON_WIDTH,
                    ApplicationVisualStyle.Modern => MODERN_STYLE_CLEAR_EDITOR_BUTTON_WIDTH,
                    _ => throw new NotImplementedException(),
                };
            }

            // Both Default and True count as allowing null, so only an explicit False drops the
            // clear-button width. A null baseHeight keeps the current height.
            MinimumSize = new System.Drawing.Size(
                baseWidth + (Properties.AllowNullInput != DefaultBoolean.False ? GetClearButtonWidth() : 0),
                baseHeight ?? MinimumSize.Height
            );
        }

        #endregion
    }
}
