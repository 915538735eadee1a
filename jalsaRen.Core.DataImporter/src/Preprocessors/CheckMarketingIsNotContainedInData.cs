/*
 * Preprocessor that rejects a table with a column named after the marketing field's display name,
 * throwing DataShouldNotContainsMarketingColumnException instead of altering the data.
 */
using System.Data;
using jalsaRen.Core.DataImporter.Exceptions;
using jalsaRen.Core.DataImporter.Interfaces;
using jalsaRen.Core.DataImporter.ImportServices;
using jalsaRen.Core.Interfaces.DataImport;

namespace jalsaRen.Core.DataImporter.Preprocessors
{
    class CheckMarketingIsNotContainedInData : IPreprocessor
    {
        private readonly IImportFieldDefinition marketingFieldDefinition;

        /// <summary>
        /// The marketing field definition is resolved once here, and every later Process call
        /// reuses it.
        /// </summary>
        public CheckMarketingIsNotContainedInData(JournalFieldsProvider journalFieldsProvider)
        {
            marketingFieldDefinition = journalFieldsProvider.GetMarketingField();
        }

        public void Process(DataTable data)
        {
            if (data.Columns.Contains(marketingFieldDefinition.DisplayName))
                throw new DataShouldNotContainsMarketingColumnException();
        }
    }
}
