/*
 * Runs the base worker's DoWork handling and then closes the item store's active connection. The
 * close sits in a finally block, so it also runs when the handler throws. The constructor rejects
 * a null store.
 */
using System;
using System.ComponentModel;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Threading
{
	public class AutoCloseConnectionBackgroundWorker : BackgroundWorker
	{
		private readonly ILocalItemStore itemStore;

		public AutoCloseConnectionBackgroundWorker(ILocalItemStore itemStore)
			: base()
		{
			if (itemStore == null)
			{
				throw new ArgumentNullException("itemStore");
			}

			this.itemStore = itemStore;
		}

		protected override void OnDoWork(DoWorkEventArgs e)
		{
			try
			{
				base.OnDoWork(e);
			}
			finally
			{
				itemStore.CloseActiveConnection();
			}
		}
	}
}
