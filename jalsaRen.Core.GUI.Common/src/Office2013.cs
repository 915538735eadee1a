/*
 * Reads the stored 2013 theme number and maps the three 2013 schemes to skin names. Where a value
 * of the older three-scheme enum is needed, it always reports Silver.
 */
using jalsaRen.Core.Enums;
using jalsaRen.Core.GUI.Common.Enums;
using System;

namespace jalsaRen.Core.GUI.Common
{
    /// <summary>
    /// Class representing Office 2013 theme.
    /// </summary>
    public class Office2013
    {
        /// <summary>
        /// Gets Office 2013 current theme.
        /// </summary>
        public static Office2013Schemes CurrentTheme
        {
            get
            {
                int? officeScheme = OfficeUtils.GetOfficeTheme(OfficeVersionType.Office2013);

                // A missing stored value becomes 0, and the number is cast to Office2013Schemes
                // without checking that it names a member.
                return (Office2013Schemes)officeScheme.GetValueOrDefault();
            }
        }

        /// <summary>
        /// Returns Silver whatever the current 2013 scheme is.
        /// </summary>
        public static OfficeSchemes GetThemeForCompatibility()
        {
            return OfficeSchemes.Silver;
        }

        /// <summary>
        /// Gets Office 2013 skin name.
        /// </summary>
        public static string GetOfficeSkinName(Office2013Schemes scheme)
        {
            switch (scheme)
            {
                case Office2013Schemes.DarkGrey:
                    return "jalsaRen-CRM Office 2013 Dark Gray";
                case Office2013Schemes.LightGrey:
                    return "jalsaRen-CRM Office 2013 Light Gray";
                // White uses the plain 2013 skin name, with no color suffix.
                case Office2013Schemes.White:
                    return "jalsaRen-CRM Office 2013";
                default:
                    throw new ArgumentException($"Office 2013 scheme {scheme} is not implemented.");
            }
        }
    }
}
