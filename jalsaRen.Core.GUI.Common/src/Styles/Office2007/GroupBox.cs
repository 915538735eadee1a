using System.Drawing;

namespace jalsaRen.Core.GUI.Common.Styles.Office2007
{
    /// <summary>
    /// Class for setting properties of Group Box.
    /// </summary>
    public static class GroupBox
    {
        #region Private fields
        /// <summary>
        /// Blue, Silver, Black
        /// </summary>
        private static readonly Color[] _border = new Color[]  
        {
            Color.FromArgb(101, 147, 207), 
            Color.FromArgb(111, 112, 116),
            Color.FromArgb(76 , 83 , 92 ),
        };

        /// <summary>
        /// Blue, Silver, Black
        /// </summary>
        private static readonly Color[] _backGround = new Color[]
        {
            Color.FromArgb(227, 239, 255),
            Color.FromArgb(240, 241, 242),
            Color.FromArgb(240, 241, 242)
        };

        /// <summary>
        /// Blue, Silver, Black
        /// </summary>
        private static readonly Color[] _font = new Color[]
        {
            Color.FromArgb(21 , 74 , 147),
            Color.FromArgb(0  , 0  , 0  ),
            Color.FromArgb(70 , 70 , 70 )
        };
        #endregion

        #region Public properties
        /// <summary>
        /// Gets Group Box Border Color.
        /// </summary>
        public static Color BorderColor
        {
            // The three tables share one index of CurrentOfficeScheme minus one, so all of them
            // must list entries in the same scheme order, and a scheme outside 1 to 3 throws
            // IndexOutOfRangeException.
            get
            {
                return _border[(int)LookAndFeel.CurrentOfficeScheme - 1];
            }
        }

        /// <summary>
        /// Gets Group Box Back Ground Color.
        /// </summary>
        public static Color BackGroundColor
        {
            get
            {
                return _backGround[(int)LookAndFeel.CurrentOfficeScheme - 1];
            }
        }

        /// <summary>
        /// Gets Group Box Font Color.
        /// </summary>
        public static Color FontColor
        {
            get
            {
                return _font[(int)LookAndFeel.CurrentOfficeScheme - 1];
            }
        }
        #endregion

    }
}
