using jalsaRen.Core.DataImporter.Data;
using jalsaRen.Core.Resources;

namespace jalsaRen.Core.DataImporter.ImportItemResults
{
    /// <summary>
    /// Represents result of the field processing
    /// that failed simply due to the fact that value that was about to be imported could not be converted to value acceptable by field.
    /// </summary>
    public class ValueInvalidFormatResult : ImportProcessFailedResultBase
    {
        /// <summary>
        /// A supplied message takes precedence; the generic conversion text is only used when none
        /// is given.
        /// </summary>
        public ValueInvalidFormatResult(ImportItemContainer importItemContainer, ImportFieldDefinition fieldDefinition, string conversionFailedMessage = null)
            : base(importItemContainer, fieldDefinition, conversionFailedMessage)
        {
        }

        protected override string GetErrorDescription()
        {
            var keyName = "Reasons_ConversionFailed";
            return StaticCachedResourceStringManager.GetResourceString(typeof(Interfaces.IImportItemProcessor).Assembly, keyName);
        }
    }
}
