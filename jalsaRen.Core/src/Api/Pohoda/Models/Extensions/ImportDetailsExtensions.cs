/*
 * Treats an ImportDetails as empty when the object is null or its Details array is null or has no
 * elements.
 */
using jalsaRen.Core.Api.Pohoda.Models.Responses;

namespace jalsaRen.Core.Api.Pohoda.Models.Extensions
{
    public static class ImportDetailsExtensions
    {
        public static bool IsEmpty(this ImportDetails instance)
        {
            if (instance == null)
            {
                return true;
            }

            if (instance.Details == null || instance.Details.Length == 0)
            {
                return true;
            }

            return false;
        }
    }
}
