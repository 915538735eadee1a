/*
 * Contract for a step handed a whole DataTable; it returns nothing.
 */
using System.Data;

namespace jalsaRen.Core.DataImporter.Interfaces
{
    public interface IPreprocessor
    {
        void Process(DataTable data);
    }
}
