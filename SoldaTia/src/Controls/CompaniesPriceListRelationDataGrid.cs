/*
 * Price-list relation grid used for the companies view. It inherits all behaviour and only
 * supplies its own layout storage key, so its column layout is saved apart from the goods grid.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Grid;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.Extensions;
using jalsaRen.Resources;
using jalsaRen.Core.Data.Permissions;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.Utils.Menu;

namespace SoldaTia.Controls
{
	internal class CompaniesPriceListRelationDataGrid : PriceListRelationDataGrid
    {
		public override string LayoutStorageSubKey { get { return "CompaniesPriceListGrid"; } }
	}
}
