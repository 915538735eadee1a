/*
 * Failure outcome that stores one item Guid and inserts it into the Import_InvalidItemId resource
 * format.
 */
using jalsaRen.Core.DataImporter.ImportResults.Base;
using jalsaRen.Core.Extensions;
using System;

namespace jalsaRen.Core.DataImporter.ImportResults
{
    public sealed class InvalidItemIdImportResult : InvalidImportResultBase
    {
        private readonly Guid invalidItemGuid;

        public InvalidItemIdImportResult(Guid invalidItemGuid)
        {
            this.invalidItemGuid = invalidItemGuid;
        }

        public override string GetResultMessage()
        {
            // The Guid fills {0} in its default ToString form: hex digits grouped by hyphens.
            return string.Format(this.GetResourceString("Import_InvalidItemId"), invalidItemGuid);
        }
    }
}
