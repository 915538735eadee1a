/*
 * Maps a 2016 scheme value to the matching 2019 skin name, so the same scheme enum selects a skin
 * for either style. The mapping is grouped differently from the 2016 one.
 */
using jalsaRen.Core.Enums;
using jalsaRen.Core.GUI.Common.Enums;
using System;

namespace jalsaRen.Core.GUI.Common
{
    /// <summary>
    /// Class representing Office 2019 schemes.
    /// </summary>
    public class Office2019
    {
        public static string BLACK_THEME_NAME = "jalsaRen-CRM Office 2019 Black";
        public static string DARK_GREY_THEME_NAME = "jalsaRen-CRM Office 2019 Dark Gray";
        public static string COLORFUL_THEME_NAME = "jalsaRen-CRM Office 2019 Colorful";
        public static string WHITE_THEME_NAME = "jalsaRen-CRM Office 2019 White";

        /// <summary>
        /// Gets Office 2019 skin name.
        /// </summary>
        public static string GetOfficeSkinName(Office2016Schemes scheme)
        {
            // MediumGrey shares the dark gray skin with DarkGrey, and LightGrey shares the white
            // skin with White, so six schemes resolve to four names. Black alone gets the black
            // skin, and an undefined value throws ArgumentException.
            switch (scheme)
            {
                case Office2016Schemes.Black:
                    return "jalsaRen-CRM Office 2019 Black";
                case Office2016Schemes.MediumGrey:
                case Office2016Schemes.DarkGrey:
                    return "jalsaRen-CRM Office 2019 Dark Gray";
                case Office2016Schemes.Colorful:
                    return "jalsaRen-CRM Office 2019 Colorful";
                case Office2016Schemes.LightGrey:
                case Office2016Schemes.White:
                    return "jalsaRen-CRM Office 2019 White";
                default:
                    throw new ArgumentException($"Office 2019 scheme {scheme} is not implemented.");
            }
        }
    }
}
