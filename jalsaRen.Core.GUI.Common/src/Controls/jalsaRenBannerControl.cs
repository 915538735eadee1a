namespace jalsaRen.Core.GUI.Common.Controls
{
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using jalsaRen.Core.Constants;
    using jalsaRen.Core.Resources;
    using jalsaRen.Resources;

    /// <summary>
    /// Represents common UI control that can be embedded into application for signing product with jalsaRen identity. It consists of jalsaRen logo and short title or product name on jalsaRen orange background.
    /// </summary>
    public partial class jalsaRenBannerControl : UserControl
    {
        /// <summary>
        /// Initializes a new instance of <see cref="jalsaRenBannerControl" />.
        /// </summary>
        public jalsaRenBannerControl()
        {
            this.InitializeComponent();

            // Set again after InitializeComponent so the shared identity color wins over the
            // designer value.
            this.BackColor = CorporateIdentityColors.jalsaRenOrange;
            this.picLogo.SvgImage = ResourceManager.Instance.GetScalableBitmap("LogoWhite").SvgImage;

            // Mirrors the designer padding: 8 px left of the logo, 14 px right of the title.
            this.Padding = new Padding(8, 0, 14, 0);
        }

        /// <summary>
        /// Gets or sets the translation key for displayed title.
        /// </summary>
        public string TitleTranslationKey { get; set; }

        /// <inheritdoc />
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Color BackColor
        {
            get => base.BackColor;
            set => base.BackColor = value;
        }

        /// <inheritdoc />
        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            // The designer shows the raw key; at runtime the key is translated, so a null key is
            // passed straight to the lookup.
            this.lblTitle.Text = this.DesignMode ? this.TitleTranslationKey : StaticCachedResourceStringManager.GetSharedResourceString(this.TitleTranslationKey);
        }
    }
}
