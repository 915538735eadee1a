/*
 * Imports the event start date. A missing or empty cell makes the start the current time, while
 * any other value goes through the base date-time copy, with its parsing and failure reporting.
 */
using System;
using jalsaRen.Core.DataImporter.Data;
using jalsaRen.Core.Interfaces.DataImport;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.DataImporter.ImportServices;

namespace jalsaRen.Core.DataImporter.ImportProcessors
{
    internal class EventStartFieldProcessor : CopyDateTimeFieldsData
    {
        public EventStartFieldProcessor(
            IUserLicenseLocalItemStore itemStore,
            JournalFieldsProvider journalFieldsProvider)
            : base(itemStore, journalFieldsProvider.GetEventStartField())
        {
        }
        
        protected override void ProcessField(ImportItemContainer itemContainer, ImportFieldDefinition dateTimeField, Action<ImportItemResults.ImportProcessFailedResultBase> onProcessOperationFailed)
        {
            // An empty cell is not passed to the base, so it never produces a format failure here.
            if (string.IsNullOrEmpty(itemContainer.GetOriginalDataValue(dateTimeField)))
            {
                (itemContainer.Item as IDataItem).SetFieldValue(dateTimeField.InternalName, typeof(DateTime), DateTime.Now);
                return;
            }

            base.ProcessField(itemContainer, dateTimeField, onProcessOperationFailed);
        }
    }
}
