/*
 * Copies phone number text fields through the base text copy, then keeps a normalized companion
 * column in step with each copied value. For each field the base copy runs first. Only if it
 * reports no failure is the stored value read back and normalized. The result is written to the
 * column whose name is derived from the field's internal name.
 */
using System;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.DataImporter.Data;
using jalsaRen.Core.DataImporter.ImportItemResults;
using jalsaRen.Core.DataImporter.ImportServices;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Interfaces.DataImport;

namespace jalsaRen.Core.DataImporter.ImportProcessors
{
    internal class PhoneNumberFieldsImportProcessor : CopyTextFieldsData
    {
        public PhoneNumberFieldsImportProcessor(IUserLicenseLocalItemStore itemStore, IImportFieldsProvider fieldsProvider)
            : base(itemStore, fieldsProvider.GetPhoneNumberFields())
        {
        }

        protected override void ProcessField(ImportItemContainer itemContainer, ImportFieldDefinition phoneField, Action<ImportProcessFailedResultBase> onProcessOperationFailed)
        {
            bool baseProcessOperationResult = true;

            // The wrapper records a base failure before forwarding it, so normalization is skipped
            // when the copy failed.
            base.ProcessField(itemContainer, phoneField, (result) =>
            {
                baseProcessOperationResult = false;
                onProcessOperationFailed(result);
            });

            if(!baseProcessOperationResult)
            {
                return;
            }

            var normalizedPhoneColumnName = PhoneNumberHelper.GetNormalizedPhoneNumberColumnName(phoneField.InternalName);
            var phoneNumber = itemContainer.Item.GetString(phoneField.InternalName);
            var normalizedPhoneNumber = PhoneNumberHelper.GetNormalizedPhoneNumber(phoneNumber);

            // A null or empty number clears the normalized column, so it does not keep the value
            // from before.
            if(string.IsNullOrEmpty(phoneNumber))
            {
                itemContainer.Item.SetString(normalizedPhoneColumnName, null);
                return;
            }

            itemContainer.Item.SetString(normalizedPhoneColumnName, normalizedPhoneNumber);
        }
    }
}
