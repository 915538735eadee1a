/*
 * Picks the grid class for a folder: CurrencyExchangeRates gets CurrencyExchangeRatesGrid, and any
 * other name gets the generic jalsaRenOutlookGrid. Null or empty names throw
 * ArgumentNullException.
 */
using System;

namespace jalsaRen.Core.GUI.Grid
{
    internal static class FolderGridsFactory
    {
        public static jalsaRenOutlookGrid CreateGrid(string folderName)
        {
            if (string.IsNullOrEmpty(folderName))
            {
                throw new ArgumentNullException("folderName");
            }

            switch (folderName)
            {
                case "CurrencyExchangeRates":
                    return new CurrencyExchangeRatesGrid();
                default:
                    return new jalsaRenOutlookGrid();
            }
        }
    }
}
