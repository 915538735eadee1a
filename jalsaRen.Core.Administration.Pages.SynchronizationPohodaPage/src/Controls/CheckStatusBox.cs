/*
 * Shows a check result as a colored, DPI-scaled 16-by-16 icon drawn as this control's background,
 * with the reason for a failure or warning shown in a tooltip on the control.
 */
using DevExpress.Utils;
using DevExpress.Utils.Svg;
using DevExpress.XtraEditors;
using jalsaRen.Resources;
using System;
using System.Windows.Forms;

namespace jalsaRen.Core.Administration.Pages.SynchronizationPohodaPage.Controls
{
    internal partial class CheckStatusBox : XtraUserControl
    {
        internal enum CheckStatusType
        {
            Success,
            Failed,
            Warning
        }

        /// <summary>
        /// Starts as Failed. The constructor also assigns it through the property so that the error
        /// icon is drawn immediately.
        /// </summary>
        private CheckStatusType checkStatus = CheckStatusType.Failed;

        public CheckStatusBox()
        {
            InitializeComponent();

            CheckStatus = CheckStatusType.Failed;
        }

        public string ErrorText
        {
            get => toolTip.GetToolTip(this);
            set => toolTip.SetToolTip(this, value);
        }

        internal CheckStatusType CheckStatus
        {
            get => checkStatus;
            set
            {
                checkStatus = value;

                // Success clears any earlier reason. Failed and Warning keep the current text, so
                // callers set ErrorText after setting the status.
                if (value == CheckStatusType.Success)
                {
                    ErrorText = null;
                }

                string imageResourceName;
                string colorHtmlCode;

                switch (value)
                {
                    case CheckStatusType.Success:
                        imageResourceName = "Check";
                        colorHtmlCode = "#108010";
                        break;
                    case CheckStatusType.Failed:
                        imageResourceName = "Error";
                        colorHtmlCode = "#a80000";
                        break;
                    case CheckStatusType.Warning:
                        imageResourceName = "Warning";
                        colorHtmlCode = "#d83c00";
                        break;
                    default:
                        // A value outside the three members, such as an int cast to the enum,
                        // throws before anything is drawn. The field has already been updated at
                        // that point.
                        throw new ArgumentOutOfRangeException(nameof(value));
                }
                // SafeInvoke runs the rendering on the control's thread, where BackgroundImage is
                // set.
                this.SafeInvoke(new MethodInvoker(() =>
                {
                    SvgImage image = jalsaRen.Resources.ResourceManager.Instance.GetFluentUIScalableBitmap(imageResourceName).SvgImage.GetColorizedImage(colorHtmlCode);

                    BackgroundImage = image.Render(GUI.Common.Helpers.DevExpressGuiHelper.GetDpiScaledSize(16, 16), null, DefaultBoolean.Default, DefaultBoolean.Default);
                }));
            }
        }
    }
}
