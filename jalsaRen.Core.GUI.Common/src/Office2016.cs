/*
 * Reads the stored 2016 theme, falling back to Colorful for unknown values. It maps each 2016
 * scheme either to an older OfficeSchemes value or to a skin name, and several schemes share one
 * skin.
 */
using jalsaRen.Core.Enums;
using jalsaRen.Core.GUI.Common.Enums;
using System;

namespace jalsaRen.Core.GUI.Common
{
    /// <summary>
    /// Class representing Office 2016 schemes.
    /// </summary>
    public class Office2016
    {
        /// <summary>
        /// Gets Office 2016 current theme.
        /// </summary>
        public static Office2016Schemes CurrentTheme
        {
            get
            {
                // A missing stored value becomes 0 before the check below.
                Office2016Schemes theme = (Office2016Schemes)OfficeUtils.GetOfficeTheme(OfficeVersionType.Office2016).GetValueOrDefault();
                // Any stored number that matches no defined member is replaced by Colorful, so
                // this property never returns an undefined scheme.
                if (!Enum.IsDefined(typeof(Office2016Schemes), theme))
                {
                    theme = Office2016Schemes.Colorful;
                }
                return theme;
            }
        }

        /// <summary>
        /// Light schemes map to Silver and dark ones to Black. Any other value, Colorful included,
        /// falls through to Silver.
        /// </summary>
        public static OfficeSchemes GetThemeForCompatibility(Office2016Schemes theme)
        {
            switch (theme)
            {
                case Office2016Schemes.White:
                case Office2016Schemes.LightGrey:
                case Office2016Schemes.MediumGrey:
                    return OfficeSchemes.Silver;
                case Office2016Schemes.DarkGrey:
                case Office2016Schemes.Black:
                    return OfficeSchemes.Black;
            }

            return OfficeSchemes.Silver;
        }

        /// <summary>
        /// Gets Office 2016 skin name.
        /// </summary>
        public static string GetOfficeSkinName(Office2016Schemes scheme)
        {
            switch (scheme)
            {
                // MediumGrey, DarkGrey and Black share the dark skin, while LightGrey and White
                // reuse the 2013 skin name. An undefined value throws ArgumentException.
                case Office2016Schemes.MediumGrey:
                case Office2016Schemes.DarkGrey:
                case Office2016Schemes.Black:
                    return "jalsaRen-CRM Office 2016 Dark";
                case Office2016Schemes.Colorful:
                    return "jalsaRen-CRM Office 2016 Colorful";
                case Office2016Schemes.LightGrey:
                case Office2016Schemes.White:
                    return "jalsaRen-CRM Office 2013";
                default:
                    throw new ArgumentException($"Office 2016 scheme {scheme} is not implemented.");
            }
        }
    }
}
