/*
 * Records one rejected import value. The row index is taken once from the item container at
 * construction, while the column name, original text and reason are filled in by the caller
 * afterwards.
 */
using jalsaRen.Core.DataImporter.Data;
using jalsaRen.Core.DataImporter.Preprocessors;

namespace jalsaRen.Core.DataImporter
{
    public class InvalidDataDescriptor
    {
        public InvalidDataDescriptor(ImportItemContainer container)
        {
            RowIndex = PreprocessorHelper.GetImportItemIndex(container);
        }
        
        public int RowIndex { get; private set; }

        public string ColumnName { get; set; }

        public string OriginalValue { get; set; }

        public string Reason { get; set; }
    }   
}
