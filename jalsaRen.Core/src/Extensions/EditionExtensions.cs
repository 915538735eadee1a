/*
 * Ranks license editions so they can be compared: GetEditionValue maps each known edition to a
 * number and IsHigherEditionThan compares those numbers.
 */
using System;
using jalsaRen.Core.jalsaRenWS;

namespace jalsaRen.Core.Extensions
{
    public static class EditionExtensions
    {
        public static bool IsHigherEditionThan(this Edition a, Edition b)
        {
            return a.GetEditionValue() > b.GetEditionValue();
        }

        public static int GetEditionValue(this Edition edition)
        {
            // The order is Free 0, Basic 1, Professional 2, Enterprise 3; any other value throws,
            // so IsHigherEditionThan throws too when either side is unknown.
            switch (edition)
            {
                case Edition.Free: return 0;
                case Edition.Basic: return 1;
                case Edition.Professional: return 2;
                case Edition.Enterprise: return 3;
                default: throw new ArgumentOutOfRangeException("edition", string.Format("Unsupported edition '{0}'.", edition));
            }
        }
    }
}
