/*
 * Draws integers from one shared Random, returning values from minValue up to but excluding
 * maxValue.
 */
using System;

namespace jalsaRen.Core
{
    public static class StaticRandom
    {
        public static int Next(int minValue, int maxValue)
        {
            return _random.Next(minValue, maxValue);
        }

        #region Private static fields

        private static readonly Random _random = new Random();

        #endregion
    }
}
