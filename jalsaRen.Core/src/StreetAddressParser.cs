/*
 * Splits a one-line address such as "Main 12 Springfield 12345" into street, city and postal code
 * with two regex splits: first after the house number, then before the postal digits.
 */
using System.Linq;
using System.Text.RegularExpressions;

namespace jalsaRen.Core
{
    public static class StreetAddressParser
    {
        public static bool TryParseAddress(string address, out string addressStreet, out string city, out string postalCode)
        {
            addressStreet = city = postalCode = string.Empty;

            var adr1Parts = Regex.Split(address, @"(?<=[0-9])(?=[' '][\p{L}])|(?<=[0-9/][\p{L}])(?=[' '][\p{L}])");
            if (adr1Parts.Count() != 2)
            {
                return false;
            }

            var adr2Parts = Regex.Split(adr1Parts[1], @"(?<=[\p{L}][' '])(?=[0-9])");
            if (adr2Parts.Count() != 2)
            {
                return false;
            }

            addressStreet = adr1Parts[0];
            city = adr2Parts[0];
            postalCode = adr2Parts[1];

            // Zero-width splits keep the spaces, so city arrives as " Springfield " and is
            // trimmed; street and postal code are not.
            city = city.Trim();

            return true;
        }
    }
}
