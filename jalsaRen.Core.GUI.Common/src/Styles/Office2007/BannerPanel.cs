using System.Drawing;

namespace jalsaRen.Core.GUI.Common.Styles.Office2007
{
    /// <summary>
    /// Class for setting properties of Banner Panel.
    /// </summary>
    public static class BannerPanel
    {
        /// <summary>
        /// Blue, White, Silver
        /// </summary>
        private static readonly Color[] _backColor = new Color[]  
        {
            Color.White,
            Color.White,
            Color.White,
        };

        /// <summary>
        /// Gets Banner Panel Back Ground Color.
        /// </summary>
        public static Color BackGroundColor
        {
            // Every entry is white, but the index still throws when CurrentOfficeScheme is outside
            // 1 to 3.
            get
            {
                return _backColor[(int)LookAndFeel.CurrentOfficeScheme - 1];
            }
        }
    }
}
