/*
 * Carries a grid data controller in a settable property, so handlers can read it or put a
 * different controller in its place.
 */
using System;
using DevExpress.Data;

namespace jalsaRen.Core.GUI.EventArgs
{
	public class CreateGridViewDataControllerArgs : System.EventArgs
	{
		public CreateGridViewDataControllerArgs(BaseGridController gridDataController)
		{
			GridDataController = gridDataController;
		}

		public BaseGridController GridDataController { get; set; }
	}
}
