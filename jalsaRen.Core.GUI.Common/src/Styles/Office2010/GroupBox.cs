using System.Drawing;
using DevExpress.XtraEditors;

namespace jalsaRen.Core.GUI.Common.Styles.Office2010
{
    /// <summary>
    /// Class for setting properties of Group Box.
    /// </summary>
    public static class GroupBox
    {
        /// <summary>
        /// Blue, Silver, Black
        /// </summary>
        private static readonly Color[] _border = new Color[]
        {
            Color.FromArgb(113, 134, 161), 
            Color.FromArgb(139, 144, 148),
            Color.FromArgb(44, 44, 44)
        };

        /// <summary>
        /// Gets Group Box Border Color.
        /// </summary>
        public static Color BorderColor 
        { 
            // Subtracts one, so CurrentOfficeScheme must be 1 to 3; any other value throws
            // IndexOutOfRangeException.
            get
            {
                return _border[(int)LookAndFeel.CurrentOfficeScheme - 1];
            }
        }
    }
}
