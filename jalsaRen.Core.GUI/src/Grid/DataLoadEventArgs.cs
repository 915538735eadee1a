/*
 * Event data whose untyped data source handlers may read or replace.
 */
using System;
using System.Windows.Forms;

namespace jalsaRen.Core.GUI.Grid
{
	public class DataLoadEventArgs : System.EventArgs
	{
		private object dataSource;

		public object DataSource
		{
			get { return dataSource; }
			set { dataSource = value; }
		}

		public DataLoadEventArgs()
		{}
	}
}
