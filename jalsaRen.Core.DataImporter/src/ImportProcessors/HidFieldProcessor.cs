/*
 * Registers the HID field with the import but never processes it. Process reports no failures and
 * changes nothing. The field and parse hooks throw NotSupportedException, and the overridden
 * Process does not call ProcessField.
 */
using System;
using jalsaRen.Core.Data;
using jalsaRen.Core.DataImporter;
using jalsaRen.Core.DataImporter.Data;
using jalsaRen.Core.DataImporter.Interfaces;
using jalsaRen.Core.DataImporter.ImportItemResults;
using jalsaRen.Core.Interfaces.DataImport;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Constants;

namespace jalsaRen.Core.DataImporter.ImportProcessors
{
    class HidFieldProcessor : ImportProcessorBase<long>
    {
        public HidFieldProcessor(
            IUserLicenseLocalItemStore itemStore,
            IHIDFieldsProvider fieldsProvider)
            : base(itemStore, fieldsProvider.GetHidField())
        {
        }

        public override void Process(ImportItemContainer itemContainer, out ImportProcessFailedResultBase[] failedProcessorResults)
        {
            // An empty array is returned rather than null, and the item is not modified.
            failedProcessorResults = new ImportProcessFailedResultBase[0];
            //Hid processor never fails, because it is used only over exported Excel file -> not expecting any changes.
        }

        protected override void ProcessField(ImportItemContainer itemContainer, ImportFieldDefinition fieldDefinition, Action<ImportProcessFailedResultBase> onProcessOperationFailed)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Parsing a HID value is not supported; no cell value is read for this field.
        /// </summary>
        public override bool TryParseValue(string value, ImportFieldDefinition fieldDefinition, out long formatedValue)
        {
            throw new NotSupportedException();
        }
    }
}
