/*
 * Returns a new array with one element removed, leaving the input untouched. The copy is done in
 * up to two blocks around the removed slot; for length 5 and index 2, elements 0–1 are copied as
 * they are, then 5 − 2 − 1 = 2 elements from index 3 land at positions 2–3.
 */
using System;

namespace jalsaRen.Core.Extensions
{
    public static class ArrayExtensions
    {
        public static T[] ExcludingIndex<T>(this T[] input, int excludedIndex)
        {
            if (input == null)
            {
                throw new ArgumentNullException("input");
            }

            if ((excludedIndex < 0) || (excludedIndex >= input.Length))
            {
                throw new ArgumentOutOfRangeException("excludedIndex");
            }

            // A one-element array can only lose its sole element, so an empty array is returned
            // without copying.
            if (input.Length == 1)
            {
                return new T[0];
            }

            T[] newInput = new T[input.Length - 1];

            if (excludedIndex != 0)
            {
                Array.Copy(input, newInput, excludedIndex);
            }

            if (excludedIndex != (input.Length - 1))
            {
                Array.Copy(input, excludedIndex + 1, newInput, excludedIndex, input.Length - excludedIndex - 1);
            }

            return newInput;
        }
    }
}
