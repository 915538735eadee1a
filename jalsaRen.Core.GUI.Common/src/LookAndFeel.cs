using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.XtraEditors;
using jalsaRen.Core.Enums;
using System;
using System.Drawing;
using System.ComponentModel;
using System.Linq;

namespace jalsaRen.Core.GUI.Common
{
    /// <summary>
    /// Class for getting simple settings for controls depending on current theme.
    /// </summary>
    public static class LookAndFeel
    {
        #region Contructor
        /// <summary>
        /// Contructor
        /// </summary>
        static LookAndFeel()
        {
            // Blue is the starting scheme until a caller sets one; the Office 2013 and 2016
            // schemes keep their enum default of 0.
            CurrentOfficeScheme = Enums.OfficeSchemes.Blue;
        }
        #endregion

        /// <summary>
        /// Gets or sets current Office scheme.
        /// </summary>
        [Description("Gets or sets current Office scheme.")]
        public static Enums.OfficeSchemes CurrentOfficeScheme { get; set; }

        /// <summary>
        /// Gets or sets current Office 2013 scheme.
        /// </summary>
        [Description("Gets or sets current Office 2013 scheme.")]
        public static Enums.Office2013Schemes CurrentOffice2013Scheme { get; set; }

        /// <summary>
        /// Gets or sets current Office 2016 scheme.
        /// </summary>
        [Description("Gets or sets current Office 2016 scheme.")]
        public static Enums.Office2016Schemes CurrentOffice2016Scheme { get; set; }

        /// <summary>
        /// Gets or sets current zoom in touch mode 
        /// </summary>
        public static float TouchScaleFactor { get; set; } = 1;
                
        #region Methods

        /// <summary>
        /// Gets the color of the background banner (take the color from different themes).
        /// </summary>
        public static Color GetBannerBackColor()
        {
            // Each getter switches on OfficeUtils.CurrentOfficeSkinVersion; a skin version with no
            // case throws NotImplementedException, so a new version must be added to all three
            // getters.
            switch (OfficeUtils.CurrentOfficeSkinVersion)
            {
                case OfficeSkinVersion.Office2003:
                    return Color.White;
                case OfficeSkinVersion.Office2007:
                    return Styles.Office2007.BannerPanel.BackGroundColor;
                case OfficeSkinVersion.Office2010:
                // Office 2013 and 2016 reuse the Office 2010 banner colour, which depends on
                // CurrentOfficeScheme rather than on the newer scheme properties.
                case OfficeSkinVersion.Office2013:
                case OfficeSkinVersion.Office2016:
                    return Styles.Office2010.BannerPanel.BackGroundColor;
                case OfficeSkinVersion.Office2019:
                    return Styles.Office2019.BannerPanel.BackGroundColor;
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Gets the color of the panel (take the color from different themes).
        /// </summary>
        public static Color GetPanelBackColor()
        {
            // Only Office 2007 uses a fixed table; every other version asks the active DevExpress
            // skin.
            switch (OfficeUtils.CurrentOfficeSkinVersion)
            {
                case OfficeSkinVersion.Office2007:
                    return Styles.Office2007.GroupBox.BackGroundColor;
                case OfficeSkinVersion.Office2003:
                case OfficeSkinVersion.Office2010:
                case OfficeSkinVersion.Office2013:
                case OfficeSkinVersion.Office2016:
                case OfficeSkinVersion.Office2019:
                    return GetCurrentSkinControlBackColor();
                default:
                    throw new NotImplementedException();
            }
        }

        /// <summary>
        /// Gets the color of the font (take the color from different themes).
        /// </summary>
        public static Color GetFontColor()
        {
            switch (OfficeUtils.CurrentOfficeSkinVersion)
            {
                case OfficeSkinVersion.Office2007:
                    return Styles.Office2007.GroupBox.FontColor;
                case OfficeSkinVersion.Office2003:
                case OfficeSkinVersion.Office2010:
                case OfficeSkinVersion.Office2013:
                case OfficeSkinVersion.Office2016:
                case OfficeSkinVersion.Office2019:
                    return GetCurrentSkinControlTextColor();
                default:
                    throw new NotImplementedException();
            }
        }

        private static Color GetCurrentSkinControlBackColor()
        {
            // Translates the system control colour through the skin of the default look-and-feel,
            // so the result follows whichever skin is currently applied.
            return CommonSkins.GetSkin(DevExpress.LookAndFeel.UserLookAndFeel.Default).TranslateColor(SystemColors.Control);
        }

        private static Color GetCurrentSkinControlTextColor()
        {
            return CommonSkins.GetSkin(DevExpress.LookAndFeel.UserLookAndFeel.Default).TranslateColor(SystemColors.ControlText);
        }

        #endregion
    }
}
