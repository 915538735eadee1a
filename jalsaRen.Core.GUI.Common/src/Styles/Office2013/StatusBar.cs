using jalsaRen.Core.GUI.Common.Enums;
using System.Drawing;
namespace jalsaRen.Core.GUI.Common.Styles.Office2013
{
    /// <summary>
    /// Class for setting properties of Status Bar.
    /// </summary>
    public static class StatusBar
    {
        /// <summary>
        /// Blue, White, Silver
        /// </summary>
        private static readonly Color[] _statusBar = new Color[]
        {
            Color.FromArgb(0, 114, 197),
            Color.FromArgb(0, 103, 176),
            Color.FromArgb(51, 51, 51)
        };

        /// <summary>
        /// Gets Status Bar Back Color.
        /// </summary>
        public static Color BackColor
        {
            // Indexed by the enum's integer value, so only values 0 to 2 are valid and the entries
            // must follow the enum's order.
            get
            {
                return _statusBar[(int)LookAndFeel.CurrentOffice2013Scheme];
            }
        }

        /// <summary>
        /// Gets Status Bar Font Color.
        /// </summary>
        public static Color Font
        {
            // The font is white for every scheme.
            get
            {
                return Color.White;
            }
        }
    }
}
