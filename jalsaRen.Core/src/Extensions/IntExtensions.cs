namespace jalsaRen.Core.Extensions
{
    /// <summary>
    /// Extension methods that add common use case scenarios for ints.
    /// </summary>
    public static class IntExtensions
    {
        /// <summary>
        /// Ensures that value is within min and max bounds.
        /// If value is lower than minimum it will return minimum.
        /// If value is greater than maximum it will return maximum.
        /// Else it returns value.
        /// </summary>
        /// <param name="value">Value to clamp.</param>
        /// <param name="min">Minimum accepted value.</param>
        /// <param name="max">Maximum accepted value.</param>
        /// <returns>Clamped value.</returns>
        public static int Clamp(this int value, int min, int max)
        {
            // min is checked first, so if min is greater than max, values below min return min and
            // all others return max. Example: Clamp(15, 0, 10) returns 10.
            if (value < min)
            {
                return min;
            }

            if (value > max)
            {
                return max;
            }

            return value;
        }
    }
}
