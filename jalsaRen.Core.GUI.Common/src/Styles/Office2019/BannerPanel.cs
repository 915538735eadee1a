using System.Drawing;
using jalsaRen.Core.GUI.Common.Enums;

namespace jalsaRen.Core.GUI.Common.Styles.Office2019
{
    /// <summary>
    /// Class for setting properties of Banner Panel.
    /// </summary>
    public static class BannerPanel
    {
        /// <summary>
        /// White, Medium Grey, Dark Grey
        /// </summary>
        private static readonly Color[] _backColor = new Color[]
        {
            Color.White,
            Color.FromArgb(178, 178, 178),
            Color.FromArgb(54 , 54 , 54 )
        };

        /// <summary>
        /// Gets Banner Panel Back Ground Color.
        /// </summary>
        public static Color BackGroundColor
        {
            // Follows the live Office 2016 theme from OfficeUtils, not
            // LookAndFeel.CurrentOffice2016Scheme.
            get
            {
                switch (jalsaRen.Core.GUI.Common.Office2016.CurrentTheme)
                {
                    case Office2016Schemes.Black:
                        return _backColor[2];
                    // Dark grey uses the medium entry at index 1; any unlisted or unknown theme
                    // gets white.
                    case Office2016Schemes.DarkGrey:
                        return _backColor[1];
                    case Office2016Schemes.Colorful:
                    case Office2016Schemes.White:
                    case Office2016Schemes.LightGrey:
                    default:
                        return _backColor[0];
                }
            }
        }

    }
}
