using System.Drawing;

namespace jalsaRen.Core.GUI.Common.Styles.Office2010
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
             Color.FromArgb(128, 128, 128),
        };

        /// <summary>
        /// Gets Banner Panel Back Ground Color.
        /// </summary>
        public static Color BackGroundColor 
        { 
            // Subtracts one, so CurrentOfficeScheme must be 1 to 3; a value of 0 gives index -1
            // and throws IndexOutOfRangeException.
            get
            {
                return _backColor[(int)LookAndFeel.CurrentOfficeScheme - 1];
            }
        }
    }
}
