/*
 * Maps application format codes to standard .NET numeric format strings. "Q" becomes "N2", "C"
 * takes its decimal count from global settings read through the item store, and any other code
 * passes through unchanged.
 */
using System;
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core
{
    public static class FormatHelper
    {
        public static bool IsStandard(string formatSpecification)
        {
            return formatSpecification != "Q";
        }

        public static string GetStandardFormatString(IItemStore itemStore, string format)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore");
            }

            if (string.IsNullOrEmpty(format))
            {
                return format;
            }
            
            switch (format)
            {
                case "Q":
                    return "N" + 2;

                case "C":
                    // A new settings manager is built on each call; with NumberOfDecimalPlaces 3
                    // the result is "N3".
                    return "N" + new GlobalSettingsManager(itemStore, null).NumberOfDecimalPlaces;

                default:
                    return format;
            }
        }
    }
}
