/*
 * Event data that hands a goods-in-cart grid to handlers; the private setter fixes the grid at
 * construction.
 */
using System;

namespace jalsaRen.Core.GUI.EventArgs
{
	public class GoodsInCartGridCreatedEventArgs : System.EventArgs
	{
		public GoodsInCartGridCreatedEventArgs(ZalteVel.Controls.GoodsInCartGrid dataGrid) => this.dataGrid = dataGrid;

		public ZalteVel.Controls.GoodsInCartGrid dataGrid { get; private set; }
	}
}
