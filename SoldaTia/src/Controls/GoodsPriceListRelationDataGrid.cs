/*
 * Price-list relation grid for the goods view, differing only by its layout storage key.
 */
using DevExpress.Utils.Menu;
using jalsaRen.Core.Resources;

namespace SoldaTia.Controls
{
    internal class GoodsPriceListRelationDataGrid : PriceListRelationDataGrid
    {
        public override string LayoutStorageSubKey { get { return "GoodsPriceListGrid"; } }
	}
}
