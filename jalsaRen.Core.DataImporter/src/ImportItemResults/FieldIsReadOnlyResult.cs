/*
 * Reports a field that cannot be written during import; its Skip flag is not editable and its
 * message comes from a fixed resource key.
 */
using jalsaRen.Core.DataImporter.Data;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.DataImporter.ImportItemResults
{
    public class FieldIsReadOnlyResult : ImportProcessFailedResultBase
    {
        public FieldIsReadOnlyResult(ImportItemContainer importItemContainer, ImportFieldDefinition fieldDefinition)
            : base(importItemContainer, fieldDefinition)
        {
        }

        /// <summary>
        /// Fixed to true, replacing the base rule based on new items and mandatory fields.
        /// </summary>
        public override bool IsSkipValueReadOnly
        {
            get { return true; }
        }

        protected override string GetErrorDescription()
        {
            return this.GetResourceString("Reasons_FieldIsReadOnly");
        }
    }
}
