/*
 * Reports that a field could not be imported because a license restriction applies. It keeps the
 * restriction for callers and takes its message from a resource key chosen by whoever creates it.
 */
using jalsaRen.Core.DataImporter.Data;
using jalsaRen.Core.Licence.Restrictions;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.DataImporter.ImportItemResults
{
    public class FunctionalityRestrictedResult : ImportProcessFailedResultBase
    {
        private readonly string errorDescriptionResourceKey;

        public FunctionalityRestrictedResult(ImportItemContainer importItemContainer, ImportFieldDefinition fieldDefinition, LicenseRestriction restriction, string errorDescriptionResourceKey)
            : base(importItemContainer, fieldDefinition)
        {
            if (restriction == null) throw new System.ArgumentNullException("restriction");
            // Both arguments are required, so a null restriction or an empty key fails at
            // construction rather than when the description is built.
            if (string.IsNullOrEmpty(errorDescriptionResourceKey)) throw new System.ArgumentException("'errorDescriptionResourceKey' cannot be null or empty.", "errorDescriptionResourceKey");
            LicenseRestriction = restriction;
            this.errorDescriptionResourceKey = errorDescriptionResourceKey;
        }


        public LicenseRestriction LicenseRestriction { get; }

        protected override string GetErrorDescription()
        {
            return this.GetResourceString(errorDescriptionResourceKey);
        }
    }
}
