/*
 * Detects which Windows XP visual style is active and serves per-theme colors for XP-style
 * painting. CurrentTheme asks uxtheme whether theming is on, then reads the ThemeManager registry
 * key. It does this on every access, with no caching. GetEffectiveTheme turns System into the
 * detected theme and passes every other value through unchanged. Each GetXxxColor method routes
 * its argument through GetThemeIndex and reads a five-entry array where 0 is None, 1 Blue, 2
 * Silver, 3 Green and 4 Gray.
 */
namespace Office.Windows.Controls
{
    using System;
    using Microsoft.Win32;
    using System.Runtime.InteropServices;
    using System.Drawing;

    // Class for determine XP theme.
    public static class XPThemeColors
    {
        // Check if current theme is active theme
        [System.Runtime.InteropServices.DllImport("UxTheme", EntryPoint = "IsThemeActive")]
        static extern private bool IsThemeActive();

        /// <summary>
        /// Returns None in five cases: theming is off, the uxtheme library is missing, the key is
        /// absent, ThemeActive is not "1", or ColorName is missing or unrecognized. It never
        /// returns Gray or System.
        /// </summary>
        public static XpTheme CurrentTheme
        {
            get
            {
                try
                {
                    if (!IsThemeActive()) 
                    {
                        return XpTheme.None;
                    }
                }
                catch (System.DllNotFoundException) 
                {
                    // Only DllNotFoundException is caught here. Any other exception from the
                    // native call propagates to the caller.
                    return XpTheme.None;
                }

                // The key is read from the current user's hive, so the result reflects the
                // signed-in user's settings.
                RegistryKey key = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\ThemeManager");
                string colorName;
                // ThemeActive must be the string "1". A missing value is null and compares
                // unequal, so the result falls through to None.
                if (key != null && "1" == (string)key.GetValue("ThemeActive"))
                {
                    colorName = (string)key.GetValue("ColorName");
                    if (colorName != null)
                    {
                        // The third argument makes the comparison case-insensitive. NormalColor
                        // maps to Blue, Metallic to Silver and HomeStead to Green.
                        if (string.Compare(colorName, "NormalColor", true) == 0)
                        {
                            return XpTheme.Blue;
                        }
                        else if (string.Compare(colorName, "Metallic", true) == 0)
                        {
                            return XpTheme.Silver;
                        }
                        else if (string.Compare(colorName, "HomeStead", true) == 0)
                        {
                            return XpTheme.Green;
                        }
                     }
                }
                return XpTheme.None;
            }
        }

        /// <summary>
        /// Gets actual theme, if xpStyle is XpTheme.System. Otherwise xpStyle is returned.
        /// </summary>
        public static XpTheme GetEffectiveTheme(XpTheme xpStyle)
        {
            // Example: System with the Metallic scheme active returns Silver. Passing Blue returns
            // Blue whatever the OS is using.
            if (xpStyle == XpTheme.System)
            {
                return CurrentTheme;
            }
            else
            {
                return xpStyle;
            }
        }

        /// <summary>
        /// Each palette array has one entry per XpTheme from None (0) to Gray (4). Adding an
        /// XpTheme value requires adding an entry to every array.
        /// </summary>
        private static readonly Color[] Border = 
            {
                    Color.FromArgb(10, 36, 106),
                    Color.FromArgb(0, 0, 128),
                    Color.FromArgb(75, 75, 111),
                    Color.FromArgb(63, 93, 56),
                    Color.FromArgb(75, 75, 111)
            };

        private static readonly Color[] BackHoverLight = 
            {
                    Color.FromArgb(182, 189, 210),
                    Color.FromArgb(255, 244, 204),
                    Color.FromArgb(255, 244, 204),
                    Color.FromArgb(255, 244, 204),
                    Color.FromArgb(255, 244, 204)
            };

        private static readonly Color[] BackHoverDark = 
            {
                    Color.FromArgb(182, 189, 210),
                    Color.FromArgb(255, 208, 145),
                    Color.FromArgb(255, 208, 145),
                    Color.FromArgb(255, 208, 145),
                    Color.FromArgb(255, 208, 145)
            };
        
        /// <summary>
        /// All Font entries are black and all FontHover entries are the same gray, so the theme
        /// does not change these two colors.
        /// </summary>
        private static readonly Color[] Font = 
            {
                    Color.FromArgb(0, 0, 0),
                    Color.FromArgb(0, 0, 0),
                    Color.FromArgb(0, 0, 0),
                    Color.FromArgb(0, 0, 0),
                    Color.FromArgb(0, 0, 0)
            };
        
        private static readonly Color[] FontHover = 
            {
                    Color.FromArgb(141,141,141),
                    Color.FromArgb(141, 141, 141),
                    Color.FromArgb(141, 141, 141),
                    Color.FromArgb(141, 141, 141),
                    Color.FromArgb(141, 141, 141)
            };

        /// <summary>
        /// The Gray entry of both gradient arrays is the system control color rather than a fixed
        /// RGB value.
        /// </summary>
        private static readonly Color[] GradientLight = 
            {
                    Color.FromArgb(245, 245, 244),
                    Color.FromArgb(195, 218, 249),
                    Color.FromArgb(243, 243, 247),
                    Color.FromArgb(242, 240, 228),
                    SystemColors.Control
            };

        private static readonly Color[] GradientDark = 
            {
                    Color.FromArgb(212, 208, 200),
                    Color.FromArgb(158, 190, 245),
                    Color.FromArgb(215, 215, 229),
                    Color.FromArgb(217, 217, 167),
                    SystemColors.Control
            };

        private static readonly Color[] MenuBorder = 
            {
                    Color.FromArgb(102,102, 102),
                    Color.FromArgb(0, 45, 150),
                    Color.FromArgb(124, 124, 148),
                    Color.FromArgb(117, 141, 94),
                    Color.FromArgb(68, 68, 83)
            };

        private static readonly Color[] BackClickedLight = 
            {
                    Color.FromArgb(133, 146, 181),
                    Color.FromArgb(255, 211, 142),
                    Color.FromArgb(255, 211, 142),
                    Color.FromArgb(255, 211, 142),
                    Color.FromArgb(255, 211, 142)
            };

        private static readonly Color[] BackClickedDark = 
            {
                    Color.FromArgb(133, 146, 181),
                    Color.FromArgb(254, 145, 78),
                    Color.FromArgb(254, 145, 78),
                    Color.FromArgb(254, 145, 78),
                    Color.FromArgb(254, 145, 78)
            };

        /// <summary>
        /// Example: GetBorderColor(XpTheme.System) with the HomeStead scheme active resolves to
        /// Green, index 3, giving (63, 93, 56). With theming off it resolves to None, index 0,
        /// giving (10, 36, 106).
        /// </summary>
        private static int GetThemeIndex(
            XpTheme xpStyle)
        {
            return (int)GetEffectiveTheme(xpStyle);
        }

        /// <summary>
        /// Gets the GradientLightColor color.
        /// </summary>
        /// <param name="xpTheme">Theme for drawing</param>
        /// <returns>Wanted color</returns>
        public static Color GetGradientLightColor(
            XpTheme xpTheme)
        {
            return GradientLight[GetThemeIndex(xpTheme)];
        }

        /// <summary>
        /// Gets the GradientDarkColor color.
        /// </summary>
        /// <param name="xpTheme">Theme for drawing</param>
        /// <returns>Wanted color</returns>
        public static Color GetGradientDarkColor(
            XpTheme xpTheme)
        {
            return GradientDark[GetThemeIndex(xpTheme)];
        }



        /// <summary>
        /// Gets the BorderColor color.
        /// </summary>
        /// <param name="xpTheme">Theme for drawing</param>
        /// <returns>Wanted color</returns>
        public static Color GetBorderColor(
            XpTheme xpTheme)
        {
            return Border[GetThemeIndex(xpTheme)];
        }

        /// <summary>
        /// Gets the BackHoverLightColor color.
        /// </summary>
        /// <param name="xpTheme">Theme for drawing</param>
        /// <returns>Wanted color</returns>
        public static Color GetBackHoverLightColor(
            XpTheme xpTheme)
        {
            return BackHoverLight[GetThemeIndex(xpTheme)];
        }

        /// <summary>
        /// Gets the BackHoverDarkColor color.
        /// </summary>
        /// <param name="xpTheme">Theme for drawing</param>
        /// <returns>Wanted color</returns>
        public static Color GetBackHoverDarkColor(
            XpTheme xpTheme)
        {
            return BackHoverDark[GetThemeIndex(xpTheme)];
        }

        /// <summary>
        /// Gets the FontColor color.
        /// </summary>
        /// <param name="xpTheme">Theme for drawing</param>
        /// <returns>Wanted color</returns>
        public static Color GetFontColor(
            XpTheme xpTheme)
        {
            return Font[GetThemeIndex(xpTheme)];
        }

        /// <summary>
        /// Gets the FontHoverColor color.
        /// </summary>
        /// <param name="xpTheme">Theme for drawing</param>
        /// <returns>Wanted color</returns>
        public static Color GetFontHoverColor(
            XpTheme xpTheme)
        {
            return FontHover[GetThemeIndex(xpTheme)];
        }

        /// <summary>
        /// Gets the MenuBorderColor color.
        /// </summary>
        /// <param name="xpTheme">Theme for drawing</param>
        /// <returns>Wanted color</returns>
        public static Color GetMenuBorderColor(
            XpTheme xpTheme)
        {
            // Example: GetMenuBorderColor(XpTheme.Gray) reads index 4 and returns (68, 68, 83).
            return MenuBorder[GetThemeIndex(xpTheme)];
        }

        /// <summary>
        /// Gets the BackClickedLightColor color.
        /// </summary>
        /// <param name="xpTheme">Theme for drawing</param>
        /// <returns>Wanted color</returns>
        public static Color GetBackClickedLightColor(
            XpTheme xpTheme)
        {
            return BackClickedLight[GetThemeIndex(xpTheme)];
        }

        /// <summary>
        /// Gets the BackClickedDarkColor color.
        /// </summary>
        /// <param name="xpTheme">Theme for drawing</param>
        /// <returns>Wanted color</returns>
        public static Color GetBackClickedDarkColor(
            XpTheme xpTheme)
        {
            // Example: every theme other than None returns (254, 145, 78). None returns (133, 146,
            // 181).
            return BackClickedDark[GetThemeIndex(xpTheme)];
        }
    }
}
