/*
 * Shows a banner with an icon on the left and a bold title over a description to its right; both
 * text properties pass through to the labels' translation keys. Setting the image resource name
 * loads a 48-size icon and re-lays out the labels. The picture box auto-sizes, so its SizeChanged
 * handler repeats that layout whenever an image is present. Outside design mode, both labels take
 * the shared look-and-feel font color.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using jalsaRen.Core.GUI.Common.Helpers;

namespace EFTeam.Controls
{
    public partial class TeamBannerControl : XtraUserControl
    {
        private string imageResourceName;

        public TeamBannerControl()
        {
            InitializeComponent();

            if (DesignMode)
                return;

            lblTitle.ForeColor = jalsaRen.Core.GUI.Common.LookAndFeel.GetFontColor();
            lblDescription.ForeColor = jalsaRen.Core.GUI.Common.LookAndFeel.GetFontColor();
        }

        [System.ComponentModel.Category("jalsaRen")]
        [System.ComponentModel.Description("Gets or sets image resource key.")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue(true)]
        public string ImageResourceName
        {
            get => imageResourceName;
            set
            {
                // The name is stored before the checks, so the getter returns it even in design
                // mode or when empty; an empty name leaves the current image in place.
                imageResourceName = value;

                if (DesignMode)
                    return;

                if (string.IsNullOrEmpty(value))
                    return;

                this.picBannerPicture.Image = (Image)jalsaRen.Resources.ResourceManager.Instance.GetIconAsBitmap(value, jalsaRen.Resources.IconSizes.Size48);
                UpdateControlsPosition();
            }
        }

        [System.ComponentModel.Category("jalsaRen")]
        [System.ComponentModel.Description("Gets or sets title translation resource key.")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue(true)]
        public string TitleTranslateKey
        {
            get => lblTitle.Translate;
            set => lblTitle.Translate = value;
        }

        [System.ComponentModel.Category("jalsaRen")]
        [System.ComponentModel.Description("Gets or sets description translation resource key.")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.DefaultValue(true)]
        public string DescriptionTranslateKey
        {
            get => lblDescription.Translate;
            set => lblDescription.Translate = value;
        }

        private void UpdateControlsPosition()
        {
            // Centers the picture vertically: with height 80 and a 48-pixel image, top is (80 -
            // 48) / 2 = 16. With no image the lifted subtraction is null, 48 is used, and top
            // becomes 24.
            picBannerPicture.Top = ((Height - picBannerPicture.Image?.Height) ?? 48) / 2;

            int labelTopOffset = DevExpressGuiHelper.GetDpiScaledSize(3);
            // The title goes 20 scaled pixels right of the picture and 3 below its top; the
            // description goes 35 right and starts halfway down the image.
            lblTitle.Location = new Point(picBannerPicture.Left + picBannerPicture.Width + DevExpressGuiHelper.GetDpiScaledSize(20), picBannerPicture.Top + labelTopOffset);
            lblDescription.Location = new Point(picBannerPicture.Left + picBannerPicture.Width + DevExpressGuiHelper.GetDpiScaledSize(35), picBannerPicture.Top + picBannerPicture.Image.Height / 2 + labelTopOffset);
        }

        /// <summary>
        /// The picture box raises this when auto-size changes its size after a new image; without
        /// an image there is nothing to align to.
        /// </summary>
        private void picBannerPicture_SizeChanged(object sender, EventArgs e)
        {
            if (picBannerPicture.Image == null)
                return;

            UpdateControlsPosition();
        }
    }
}
