using System.Collections.Generic;

namespace jalsaRen.Core.Interfaces
{
    /// <summary>
    /// Interface for printable grid
    /// </summary>
    public interface IPrintableGrid : IPrintableControl
    {
        /// <summary>
        /// Gets data from grid and binds to given 
        /// </summary>
        /// <param name="visibleColumns">returns visible columns</param>
        /// <param name="rows">returns data</param>
        void GetDataForPrint(out List<KeyValuePair<string, string>> visibleColumns, out object[][] rows);
    }
}
