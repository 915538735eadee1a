using System.Drawing;

namespace jalsaRen.Core.GUI.Common.Styles.Office2016
{
    /// <summary>
    /// Class for setting properties of Group Box.
    /// </summary>
    public static class GroupBox
    {
        /// <summary>
        /// White, White smoke, gainsboro
        /// </summary>
        private static readonly Color[] _backGroundColor = new Color[]  
        {
             Color.White,
             Color.FromArgb(241, 241, 241),
             Color.FromArgb(222, 222, 222),
             Color.FromArgb(106, 106, 106),
             Color.FromArgb(33, 36, 33),
             Color.White
        };

        /// <summary>
        /// Gets Group Box Back Ground Color.
        /// </summary>
        public static Color BackGroundColor
        {
            // Indexed directly by the enum's integer value, so the six entries must stay in the
            // enum's order; a value of 6 or more throws IndexOutOfRangeException.
            get
            {
                return _backGroundColor[(int)LookAndFeel.CurrentOffice2016Scheme];
            }
        }
    }
}
