/*
 * Format specifier strings for .NET numeric formatting. Integer is F0, fixed point with zero
 * decimals, so 3.7 formatted with it prints as 4, while FixedPoint's plain F uses the culture's
 * default decimal count.
 */
namespace jalsaRen.Core.Constants
{
    public static class Formats
    {
        public const string Currency = "C";
        public const string Integer = "F0";
        public const string Decimal = "D";
        public const string Exponential = "E";
        public const string FixedPoint = "F";
        public const string General = "G";
        public const string Number = "N";
        public const string Percent = "P";
        public const string Roundtrip = "R";
        public const string Hexadecimal = "X";
        public const string Quantity = "Q";
    }
}
