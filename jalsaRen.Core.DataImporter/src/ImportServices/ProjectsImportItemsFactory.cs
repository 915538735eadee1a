/*
 * Resolves which existing project an imported row updates. The base factory's identification comes
 * first, then a search of the Projects store for the row's HID. The HID is read only when its
 * field is defined, mapped and present in the row's table, and it must parse as an integer.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Interfaces.DataImport;
using jalsaRen.Core.Interfaces.DataImport.Interfaces;
using System;
using System.Data;
using System.Linq;

namespace jalsaRen.Core.DataImporter.ImportServices
{
    internal class ProjectsImportItemsFactory: ImportItemsFactory
    {
        private readonly ProjectsFieldsProvider fieldsProvider;

        public ProjectsImportItemsFactory(IUserLicenseLocalItemStore itemStore, ProjectsFieldsProvider fieldsProvider, IImportBusinessObjectFactory importBusinessObjectFactory)
            : base(itemStore, "Projects", importBusinessObjectFactory)
        {
            this.fieldsProvider = fieldsProvider;
        }

        /// <summary>
        /// The HID search runs only when the base lookup returns null; null comes back when neither
        /// lookup finds a project.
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
        /// False with a null identifier means there is no usable HID or no match; two or more
        /// projects sharing the HID throw InvalidOperationException instead of one being picked.
        /// </summary>
        private bool GetItemIdentificatorByHid(DataRow dataRow, out Guid? projectIdentificator)
        {
            projectIdentificator = null;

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

            // The HID is passed as the parameter named in the filter text.
            var dbQueryParameters = new[] { new DbQueryParameter("@HID", hid) };

            var itemVersions = this.itemStore.SearchItemsIdentifiers("HID = @HID", "Projects", dbQueryParameters);

            if (itemVersions.IsEmpty())
            {
                return false;
            }

            if (itemVersions.Length > 1)
            {
                throw new InvalidOperationException(string.Format("There should be only one company with the same HID '{0}'", hid));
            }

            // Exactly one match remains at this point, so First takes it.
            projectIdentificator = itemVersions.First().ItemGuid;
            return true;
        }

        /// <summary>
        /// E.g. " 7 " trims to "7" and yields 7; an empty cell returns false early, and text such
        /// as "7a" fails the parse and leaves hid at 0.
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
