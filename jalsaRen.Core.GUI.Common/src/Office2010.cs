/*
 * Reads the stored theme number for the 2010 style and maps a scheme to the name of its skin. Any
 * scheme other than Black, Blue and Silver throws ArgumentException.
 */
using jalsaRen.Core.Enums;
using jalsaRen.Core.GUI.Common.Enums;
using System;

namespace jalsaRen.Core.GUI.Common
{
    /// <summary>
    /// Class representing Office 2010 theme.
    /// </summary>
    public class Office2010
    {
        /// <summary>
        /// Gets Office 2010 current theme.
        /// </summary>
        public static OfficeSchemes CurrentTheme
        {
            get
            {
                int? officeScheme = OfficeUtils.GetOfficeTheme(OfficeVersionType.Office2010);

                // When no theme is stored, the scheme defaults to Silver rather than Blue. A
                // stored number is cast to OfficeSchemes without checking that it names a member.
                if (officeScheme == null)
                {
                    return OfficeSchemes.Silver;
                }

                return (OfficeSchemes)officeScheme;
            }
        }

        /// <summary>
        /// Gets Office 2010 skin name.
        /// </summary>
        public static string GetOfficeSkinName(OfficeSchemes scheme)
        {
            // Each of the three schemes has its own skin name.
            switch (scheme)
            {
                case OfficeSchemes.Black:
                    return "jalsaRen-CRM Office 2010 Black";
                case OfficeSchemes.Blue:
                    return "jalsaRen-CRM Office 2010 Blue";
                case OfficeSchemes.Silver:
                    return "jalsaRen-CRM Office 2010 Silver";
                default:
                    throw new ArgumentException($"Office 2010 scheme {scheme} is not implemented.");
            }
        }
    }
}
