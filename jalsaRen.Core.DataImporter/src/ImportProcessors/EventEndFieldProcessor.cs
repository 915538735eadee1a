/*
 * Imports the event end date. An empty or missing cell sets the end to the current time instead of
 * leaving it unset, and any other value is parsed and copied by the base date-time processor.
 */
using System;
using jalsaRen.Core.DataImporter.Data;
using jalsaRen.Core.Interfaces.DataImport;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.DataImporter.ImportServices;
using System.Linq;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.DataImporter.ImportProcessors
{
    internal class EventEndFieldProcessor : CopyDateTimeFieldsData
    {
        public EventEndFieldProcessor(
            IUserLicenseLocalItemStore itemStore,
            JournalFieldsProvider journalFieldsProvider)
            : base(itemStore, journalFieldsProvider.GetEventEndField())
        {
        }
        
        protected override void ProcessField(ImportItemContainer itemContainer, ImportFieldDefinition dateTimeField, Action<ImportItemResults.ImportProcessFailedResultBase> onProcessOperationFailed)
        {
            // The current time is written to the first field definition this processor was built
            // with.
            if (string.IsNullOrEmpty(itemContainer.GetOriginalDataValue(dateTimeField)))
            {
                (itemContainer.Item as IDataItem).SetFieldValue(ImportFieldDefinitions.First().InternalName, typeof(DateTime), DateTime.Now);
                return;
            }

            // Only non-empty cells reach the base, so only they can produce a format failure.
            base.ProcessField(itemContainer, dateTimeField, onProcessOperationFailed);
        }
        
    }
}
