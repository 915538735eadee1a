/*
 * Hosts a marketing list grid that reloads its data on a background worker and shows the view's
 * loading panel while a load runs. InitializeDataGrid must hand over the item store before
 * ItemStore is read. LoadData shows the panel and starts the worker with the source, the current
 * view's columns and the options. The worker's DoWork calls the source's ReloadRealData, and its
 * completion hides the panel again. CancelLoadData aborts a running load and hides the panel at
 * once, while LoadDataCompleted passes subscribers straight to the worker's completion event.
 */
using System;
using System.ComponentModel;
using DevExpress.XtraGrid.Views.Grid;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Threading;
using VelreTra.Entities;
using VelreTra.Services;
using System.Windows.Forms;

namespace VelreTra.Controls
{
	public class MarketingListGridControlWithProgress : GridUserControl
	{
		readonly jalsaRen.Core.Threading.BackgroundWorker worker;

		IUserLicenseLocalItemStore itemStore;

		private System.ComponentModel.IContainer components;

		private MarketingListGridControl filteredItemsDataGrid;

		public override bool IsNewItemAllowed
		{
			get
			{
				throw new NotImplementedException();
			}
		}

		protected override void OnNewItemClicked()
		{
			throw new NotImplementedException();
		}

		protected VelreTraForm MarketingListForm
		{
			get { return ParentForm as VelreTraForm; }
		}

		public GridViewBase SelectedItemsGridView
		{
			get { return filteredItemsDataGrid.MainView as GridViewBase; }
			set { filteredItemsDataGrid.MainView = value; }
		}

		public DevExpress.XtraGrid.GridControl FilteredItemsGridControl
		{
			get { return filteredItemsDataGrid; }
		}

		public int RowCount
		{
			get { return SelectedItemsGridView?.RowCount ?? 0; }
		}

		/// <summary>
		/// Handlers are added to and removed from the worker's completion event itself, so they
		/// receive the worker's own completion arguments, including the Result set in
		/// worker_DoWork.
		/// </summary>
		public event RunWorkerCompletedEventHandler LoadDataCompleted
		{
			add
			{
				worker.RunWorkerCompleted += value;
			}
			remove
			{
				worker.RunWorkerCompleted -= value;
			}
		}

		public override bool IsUserViewsSupported
		{
			get
			{
				return false;
			}
		}

		protected override IUserLicenseLocalItemStore ItemStore
		{
			get
			{
				return itemStore;
			}
		}

		public override string LayoutStorageKey
		{
			get
			{
				return "MarketingListItems";
			}
		}

		public override string LayoutStorageSubKey
		{
			get
			{
				// Without a current source there is no per-source layout key. Assumes the parent
				// form is an VelreTraForm; otherwise MarketingListForm is null and this
				// throws.
				if (MarketingListForm.CurrentSource == null)
					return null;

				return MarketingListForm.CurrentSource.SourceGuid.ToString();
			}
		}

		public MarketingListGridControlWithProgress()
		{
			InitializeComponent();
			worker = new jalsaRen.Core.Threading.BackgroundWorker
			{
				WorkerReportsProgress = false,
				WorkerSupportsCancellation = true
			};
			worker.DoWork += this.worker_DoWork;
			worker.RunWorkerCompleted += this.worker_RunWorkerCompleted;
		}

		public void InitializeDataGrid(IUserLicenseLocalItemStore itemStore)
		{
			this.itemStore = itemStore;
		}

		internal void LoadData(bool makeFilterColumnsVisible, Source source, bool removeOptOuts)
		{
			// A call made while a load runs and no cancel is pending is ignored. Once a cancel is
			// pending, a new load may start.
			if (worker.IsBusy && !worker.CancellationPending)
				return;
			GoToLoadingDataState();
			// The column collection is read here on the calling thread and handed to the worker
			// inside ReloadDataDetails.
			worker.RunWorkerAsync(new ReloadDataDetails(source, SelectedItemsGridView.Columns, makeFilterColumnsVisible, removeOptOuts));
		}

		public void CancelLoadData()
		{
			// Does nothing when no load is running or a cancel is already pending.
			if (!worker.IsBusy || worker.CancellationPending)
				return;
			worker.Abort();
			// The loading panel is hidden directly after the abort instead of being left to the
			// completion handler.
			GoToDisplayDataState();
		}

		void worker_DoWork(object sender, DoWorkEventArgs e)
		{
			var arguments = e.Argument as ReloadDataDetails;
			arguments.DataSource.ReloadRealData(arguments.Columns, arguments.RemoveOptOuts);
			// The same arguments object becomes the result, so completion handlers can read which
			// source and options were loaded.
			e.Result = arguments;
		}

		void worker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			GoToDisplayDataState();
		}

		void GoToLoadingDataState()
		{
			((GridView)SelectedItemsGridView).ShowLoadingPanel();
		}

		void GoToDisplayDataState()
		{
			((GridView)SelectedItemsGridView).HideLoadingPanel();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
				worker.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.filteredItemsDataGrid = new MarketingListGridControl();
			((System.ComponentModel.ISupportInitialize)(this.filteredItemsDataGrid)).BeginInit();
			this.SuspendLayout();
			this.filteredItemsDataGrid.Dock = DockStyle.Fill;
			this.filteredItemsDataGrid.EmbeddedNavigator.Name = "";
			this.filteredItemsDataGrid.Location = new System.Drawing.Point(0, 0);
			this.filteredItemsDataGrid.Margin = new System.Windows.Forms.Padding(5);
			this.filteredItemsDataGrid.Name = "filteredItemsDataGrid";
			this.filteredItemsDataGrid.Size = new System.Drawing.Size(395, 218);
			this.filteredItemsDataGrid.TabIndex = 1;
			this.filteredItemsDataGrid.UseEmbeddedNavigator = true;
			this.filteredItemsDataGrid.EmbeddedNavigator.Buttons.CancelEdit.Visible = false;
			this.filteredItemsDataGrid.EmbeddedNavigator.Buttons.Edit.Visible = false;
			this.filteredItemsDataGrid.EmbeddedNavigator.Buttons.EndEdit.Visible = false;
			this.filteredItemsDataGrid.EmbeddedNavigator.Buttons.Remove.Visible = false;
			this.filteredItemsDataGrid.EmbeddedNavigator.Buttons.NextPage.Visible = false;
			this.filteredItemsDataGrid.EmbeddedNavigator.Buttons.PrevPage.Visible = false;
			this.filteredItemsDataGrid.EmbeddedNavigator.Buttons.Append.Visible = false;
			this.Appearance.BackColor = System.Drawing.Color.White;
			this.Appearance.Options.UseBackColor = true;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.Controls.Add(this.filteredItemsDataGrid);
			this.Name = "MarketingListGridControlWithProgress";
			((System.ComponentModel.ISupportInitialize)(this.filteredItemsDataGrid)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
