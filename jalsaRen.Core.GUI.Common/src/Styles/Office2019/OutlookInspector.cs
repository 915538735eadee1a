/*
 * Gives the inspector background color for the current 2016 theme: fixed dark colors for Black and
 * DarkGrey, white otherwise.
 */
using System.Drawing;
using jalsaRen.Core.GUI.Common.Enums;

namespace jalsaRen.Core.GUI.Common.Styles.Office2019
{
    /// <summary>
    /// Class for setting properties of Outlook Inspector.
    /// </summary>
    public static class OutlookInspector
    {
        /// <summary>
        /// Gets Outlook Inspector Back Ground Color.
        /// </summary>
        public static Color BackGroundColor
        {
            get
            {
                // Office2016.CurrentTheme already replaces undefined stored values with Colorful.
                // MediumGrey is not listed, so it gets white through the default branch.
                switch (jalsaRen.Core.GUI.Common.Office2016.CurrentTheme)
                {
                    case Office2016Schemes.Black:
                        return Color.FromArgb(38, 38, 38);
                    case Office2016Schemes.DarkGrey:
                        return Color.FromArgb(102, 102, 102);
                    case Office2016Schemes.Colorful:
                    case Office2016Schemes.White:
                    case Office2016Schemes.LightGrey:
                    default:
                        return Color.White;
                }
            }
        }
    }
}
