/*
 * Immutable set of four field counts (important, mandatory, unique and read-only), fixed at
 * construction through get-only properties.
 */
namespace jalsaRen.Core.Data.Permissions
{
    internal class SpecialFieldsCount
    {
        /// <summary>
        /// Counts are stored as given, with no range check.
        /// </summary>
        public SpecialFieldsCount(int importantFieldsCount, int mandatoryFieldsCount, int uniqueFieldsCount, int readOnlyFieldsCount)
        {
            this.ImportantFieldsCount = importantFieldsCount;
            this.MandatoryFieldsCount = mandatoryFieldsCount;
            this.UniqueFieldsCount = uniqueFieldsCount;
            this.ReadOnlyFieldsCount = readOnlyFieldsCount;
        }

        public int ImportantFieldsCount { get; }

        public int MandatoryFieldsCount { get; }

        public int UniqueFieldsCount { get; }

        public int ReadOnlyFieldsCount { get; }
    }
}
