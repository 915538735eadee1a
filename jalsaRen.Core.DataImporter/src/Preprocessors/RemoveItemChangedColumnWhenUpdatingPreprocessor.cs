/*
 * For update imports, removes the ItemChanged column from the table, identified by its caption in
 * the folder's default view. The column is removed only when it is present, an item-identifier
 * column is mapped and present, and at least one row has a non-null identifier.
 */
using System;
using System.Data;
using System.Linq;
using jalsaRen.Core.DataImporter.Interfaces;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Interfaces.DataImport;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Xml.TableDefinition;
using static jalsaRen.Core.Extensions.IEnumerableExtensions;

namespace jalsaRen.Core.DataImporter.Preprocessors
{
    public class RemoveItemChangedColumnWhenUpdatingPreprocessor : IPreprocessor
    {
        private readonly IUserLicenseLocalItemStore itemStore;
        private readonly IImportFieldsProvider importFieldsProvider;
        /// <summary>
        /// Taken from the fields provider in the constructor and used later to look up the folder's
        /// table definition.
        /// </summary>
        private readonly String folderName;

        public RemoveItemChangedColumnWhenUpdatingPreprocessor(IUserLicenseLocalItemStore itemStore, IImportFieldsProvider importFieldsProvider)
        {
            if (itemStore == null) throw new ArgumentNullException("itemStore");
            if (importFieldsProvider == null) throw new ArgumentNullException("importFieldsProvider");

            this.itemStore = itemStore;
            this.importFieldsProvider = importFieldsProvider;

            this.folderName = importFieldsProvider.FolderName;
        }

        public void Process(DataTable data)
        {
            // The definition lookup comes before the early returns, so a folder whose default view
            // has no ItemChanged column throws even on create imports.
            TableColumn itemChangedColumnDefinition = ModuleManager.GetTableDefinition(itemStore, this.folderName).DefaultView.GetColumn("ItemChanged");
            if (itemChangedColumnDefinition == null)
                throw new InvalidOperationException("Unable to find ItemChanged column in table definition");

            String itemIdentificatorExcelColumnName = importFieldsProvider.GetItemIdentificatorField()?.MappedExcelField;
            if (itemIdentificatorExcelColumnName == null)
                return; // It is create calling

            if (!data.Columns.Contains(itemChangedColumnDefinition.Caption) ||
                !data.Columns.Contains(itemIdentificatorExcelColumnName))
                return; // There is no ItemChanged field mapped, or no Item link is mapped
            // The identifier column name is bracketed so that names with spaces or special
            // characters still parse in the filter expression.
            if (data.Select("[" + itemIdentificatorExcelColumnName + "] IS NOT NULL").IsEmpty())
                return; // There is no Item link specified

            // The caption, not the internal column name, is used, because the table's columns
            // carry the Excel-facing captions.
            data.Columns.Remove(itemChangedColumnDefinition.Caption);
        }
    }
}
