/*
 * Resolves which existing lead an imported row updates. The base factory's identification is tried
 * first, then a search of the Leads store by the row's HID value.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.DataImporter.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Interfaces.DataImport;
using jalsaRen.Core.Interfaces.DataImport.Interfaces;
using System;
using System.Data;

namespace jalsaRen.Core.DataImporter.ImportServices
{
    public class LeadsImportItemsFactory : ImportItemsFactory
    {
        private readonly LeadFieldsProvider fieldsProvider;

        public LeadsImportItemsFactory(IUserLicenseLocalItemStore itemStore, LeadFieldsProvider fieldsProvider, IImportBusinessObjectFactory importBusinessObjectFactory)
            : base(itemStore, "Leads", importBusinessObjectFactory)
        {
            this.fieldsProvider = fieldsProvider;
        }

        /// <summary>
        /// A Guid from the base lookup wins; the HID search runs only when that lookup yields null,
        /// and null is returned when both fail.
        /// </summary>
        protected override Guid? GetExistingItemIdentificator(DataRow dataRow, IImportFieldsProvider importFieldsProvider)
        {
            var guid = base.GetExistingItemIdentificator(dataRow, importFieldsProvider);
            if (guid != null)
            {
                return guid;
            }

            if (GetItemIdentificatorByHid(dataRow, out guid))
            {
                return guid;
            }

            return null;
        }

        /// <summary>
        /// Returns false with a null identifier when the HID field is undefined, unmapped, missing
        /// from the row's table, empty or not an integer, or when no lead has that HID; more than
        /// one match throws InvalidOperationException.
        /// </summary>
        private bool GetItemIdentificatorByHid(DataRow dataRow, out Guid? leadIdentificator)
        {
            leadIdentificator = null;

            var hidField = fieldsProvider.GetHidField();
            if (hidField == null || hidField.MappedExcelField == null || !dataRow.Table.Columns.Contains(hidField.MappedExcelField))
            {
                return false;
            }

            int hid;

            if (!this.TryGetHid(hidField, dataRow, out hid))
            {
                return false;
            }

            // The HID is passed as a query parameter rather than written into the filter text.
            var dbQueryParameters = new[] { new DbQueryParameter("@HID", hid) };

            var itemVersions = this.itemStore.SearchItemsIdentifiers("HID = @HID", "Leads", dbQueryParameters);

            if (itemVersions.IsEmpty())
            {
                return false;
            }

            if (itemVersions.Length > 1)
            {
                throw new InvalidOperationException(string.Format("There should be only one company with the same HID '{0}'", hid));
            }

            leadIdentificator = itemVersions[0].ItemGuid;
            return true;
        }

        /// <summary>
        /// Trims the cell text first; e.g. " 42 " gives 42 and true, while an empty cell or "4.2"
        /// gives false, and a failed parse leaves hid at 0, not -1.
        /// </summary>
        private bool TryGetHid(IImportFieldDefinition definition, DataRow dataRow, out int hid)
        {
            hid = -1;

            var hidStr = (Convert.ToString(dataRow[definition.MappedExcelField]) ?? String.Empty).Trim();

            if (string.IsNullOrEmpty(hidStr))
            {
                return false;
            }

            return int.TryParse(hidStr, out hid);
        }
    }
}
