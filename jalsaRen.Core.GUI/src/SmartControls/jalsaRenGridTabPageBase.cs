/*
 * Provides a base tab page that hosts a grid of related records, which derived pages build through
 * CreateDataGrid. The grid is created only on the first DisplayData or IsDropDataSupported call
 * and is then docked to fill the page. After that, each DataGridDataUpdated event rewrites the
 * caption with the grid's row count. Until the grid has loaded data, the count comes from
 * GetRelatedRecordsCount, which runs on a background task under a static lock shared by all pages.
 * The page listens to RelationGridParent.AfterSaved to switch its icon between a colour and a grey
 * image, and it stops listening in Dispose.
 */
using DevExpress.XtraTab;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Licence;
using jalsaRen.Core.Licence.Restrictions;
using jalsaRen.Core.Threading;
using jalsaRen.Core.Xml.Base;
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using DevExpress.XtraGrid.Views.Grid;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Interfaces;
using DevExpress.XtraGrid.Columns;

namespace jalsaRen.Core.GUI.SmartControls
{
	/// <summary>
	/// class that all tab pages must inherit from - it implements some specific methods that will
	/// be called from tab page base class.
	/// </summary>
    public abstract class jalsaRenGridTabPageBase : XtraTabPage, IPrintableTabPage
    {
        private System.ComponentModel.Container components = null;
		
		/// <summary>
		/// Stays null until InitializeDataGrid runs. ActiveFilterString, HideCustomizationForm,
		/// SetColumnFilter, LoadData and OnDropData use it without a null check.
		/// </summary>
		protected IGridTabPageDataGrid dataGrid;
		/// <summary>
		/// Neither image is assigned in this class. SetTabIcon chooses between the two.
		/// </summary>
		protected Image originalImage;
		protected Image grayScaleImage;
        /// <summary>
        /// Null means no icon has been applied yet, so the first SetTabIcon call always sets the
        /// image.
        /// </summary>
        private bool? pageActive;

        /// <summary>
        /// Constructor
        /// </summary>
        public jalsaRenGridTabPageBase(IRelationGridParent relationGridParent, IUserLicenseLocalItemStore itemStore)
        {
            // Both arguments are checked before the AfterSaved handler is attached, so a rejected
            // construction leaves no subscription behind.
            if (relationGridParent == null)
            {
                throw new ArgumentNullException(nameof(relationGridParent));
            }
            if (itemStore == null)
            {
                throw new ArgumentNullException(nameof(itemStore));
            }

            RelationGridParent = relationGridParent;
            RelationGridParent.AfterSaved += outlookItemContainer_AfterSaved;
            ItemStore = itemStore;
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        public bool UseClassicStyle { get; set; }
        public abstract string UserSettingName { get; }

        #region Base method overrides
        /// <summary>
        /// Only sets up the icons. The grid is not built here.
        /// </summary>
        public virtual void InitializePage()
        {
            this.InitializeTabIcons();
        }
        #endregion Base method overrides

		#region Window Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
			this.Padding = new System.Windows.Forms.Padding(2);
		}
		#endregion

		#region protected generic methods
		protected abstract IGridTabPageDataGrid CreateDataGrid();
		protected abstract void InitializeTabIcons();
		protected abstract int GetRelatedRecordsCount();

        public abstract RelationItem Relation { get; }
        public abstract bool IsFunctionalityRestrictedByLicence { get; }

		protected void SetTabIcon(bool active)
		{
		    if (this.pageActive.HasValue && this.pageActive.Value == active)
		    {
		        return;
		    }

            // The assignment stores the new state and then chooses the image: true shows
            // originalImage and false shows grayScaleImage.
            this.Image = (pageActive = active) == true ? this.originalImage : this.grayScaleImage;
		}

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string ActiveFilterString
		{
            get { return this.dataGrid.ActiveFilterString; }
			set { this.dataGrid.ActiveFilterString = value; }
		}

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool ActiveFilterEnabled
        {
            get { return this.dataGrid.ActiveFilterEnabled; }
            set { this.dataGrid.ActiveFilterEnabled = value; }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool AutoRefresh
        {
            get { return this.dataGrid.AutoRefresh; }
            set { this.dataGrid.AutoRefresh = value; }
        }

        /// <summary>
        /// This reads dataGrid directly, so callers check IsGridCreated first, as UpdateData and
        /// SetPageCaption do.
        /// </summary>
        public bool IsGridDataLoaded => this.dataGrid.IsDataLoaded;
        public bool IsGridCreated => this.dataGrid != null;

        private void InitializeDataGrid()
        {
            this.dataGrid = this.CreateDataGrid();
            this.dataGrid.AutoRefresh = false;
            Control ctrl = (Control)this.dataGrid;
            ctrl.Dock = DockStyle.Fill;
            ctrl.TabStop = false;
            this.Controls.Add(ctrl);
            // From here on, the caption follows the grid's own row count.
            this.dataGrid.DataGridDataUpdated += this.OnGridDataUpdated;
        }

        public void HideCustomizationForm()
        {
            this.dataGrid.HideCustomizationForm();
        }

        public void RefreshRecordsCount()
        {
            this.SetPageCaptionAsync();
        }

        public void DisplayData(bool async)
        {
            if (!IsGridCreated)
            {
                InitializeDataGrid();
            }

            LoadData(async);
        }

        /// <summary>
        /// Reloads only a grid that already holds data. Otherwise it just refreshes the caption, so
        /// a page that has not been shown yet does not build its grid.
        /// </summary>
        public void UpdateData()
        {
            if (IsGridCreated && IsGridDataLoaded)
            {
                this.dataGrid.LoadDataAsync();
            }
            else
            {
                this.SetPageCaption();
            }
        }

        protected void LoadData(bool async)
        {
            if (async)
            {
                dataGrid.LoadDataAsync();
            }
            else
            {
                dataGrid.LoadData();
            }
        }

        protected void SetPageCaption()
        {
            if (this.IsGridCreated && this.IsGridDataLoaded)
            {
                SetPageCaptionFromGrid();
            }
            else
            {
                this.SetPageCaptionAsync();
            }
        }

        protected virtual void SetPageCaptionAsync()
        {
            // The first callback computes the count and the second receives the finished task,
            // which holds its status, exception and result.
            GuiBackgroundTask<int> task = new GuiBackgroundTask<int>(ItemStore);
            task.RunTaskInBackground(() =>
            {
                // While the parent's data item does not exist yet, the count is 0 and
                // GetRelatedRecordsCount is not called.
                if (!RelationGridParent.DataItemCreated)
                {
                    return 0;
                }

                // The lock object is static, so count queries from every page instance run one at
                // a time.
                lock (_getRelatedRecordsCountLockObject)
                {
                    return GetRelatedRecordsCount();
                }
            },
            (x) =>
            {
                // The page may be closed before the count arrives, so a disposed page is left
                // alone.
                if (IsDisposed)
                {
                    return;
                }
                // On failure the error is logged and the caption keeps its previous text.
                if (x.Status == TaskStatus.Faulted)
                {
                    Logger.LogError("There has been an error while getting records count", x.Exception);
                    return;
                }

                this.SetPageCaption(x.Result);
            });
        }

        private static object _getRelatedRecordsCountLockObject = new object();

        public string PageTitle { get; protected set; }
        public int RecordsCount { get; protected set; }

        protected virtual void SetPageCaptionFromGrid()
        {
            this.SetPageCaption(this.GetGridDataCount());
        }

        protected virtual void SetPageCaption(int count)
        {
            this.RecordsCount = count;
            // For a PageTitle of "Contacts", a count of 5 gives "Contacts (5)" and a count of -1
            // gives "Contacts (...)". RecordsCount stores -1 unchanged.
            this.Text = $"{PageTitle} ({(count < 0 ? "..." : count.ToString())})";
        }

        protected virtual int GetGridDataCount()
        {
            // Only a DataView source is counted. Any other source type gives -1, which the caption
            // shows as "...".
            DataView dataList = this.dataGrid.DataSource as DataView;
            if (dataList != null)
            {
                return dataList.Count;
            }

            return -1; // "No records present.";
        }

        private void OnGridDataUpdated(object sender, System.EventArgs e)
        {
            this.SetPageCaptionFromGrid();
        }
		#endregion protected generic methods

        public virtual void SetColumnFilter(string columnName, ColumnFilterInfo columnFilterInfo, bool clearCurrentFilterString)
        {
            this.dataGrid.SetColumnFilter(columnName, columnFilterInfo, clearCurrentFilterString);
        }

        #region IPrintableTabPage Members

        public string PrintLabel
        {
            get { return this.PageTitle; }
        }

        public Core.Interfaces.IPrintableGrid PrintableGrid
        {
            // The direct cast needs the grid to implement IPrintableGrid. Before the grid exists,
            // this returns null.
            get { return (Core.Interfaces.IPrintableGrid) this.dataGrid; }
        }

        #endregion

        internal virtual LicenseRestriction FunctionalityLicenceRestriction
        {
            // Returns null unless a derived page overrides it.
            get { return null; }
        }

        #region IRelationGridParent Members

        public IRelationGridParent RelationGridParent { get; private set; }

        #endregion

        #region IUserLocalItemStore Members

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IUserLicenseLocalItemStore ItemStore { get; private set; }

        #endregion

        internal bool IsDropDataSupported(DataObjectWrapper data)
        {
            // This can build the grid just to answer the drop check, but it loads no data.
            if (!IsGridCreated)
            {
                InitializeDataGrid();
            }

            return dataGrid.IsDropDataSupported(data);
        }

        internal void OnDropData(DataObjectWrapper data)
        {
            ((jalsaRenGridTabControl)Parent).SelectedTabPage = this;
            // The parent must be a jalsaRenGridTabControl, since the cast fails otherwise. The
            // grid must already exist, which IsDropDataSupported ensures.
            dataGrid.OnDropData(data);
        }
        
        #region IRelationGridParent Members

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (RelationGridParent != null)
                {
                    // Detaching the handler stops the parent from holding a reference to this
                    // disposed page.
                    RelationGridParent.AfterSaved -= outlookItemContainer_AfterSaved;
                }

                if (dataGrid != null)
                {
                    ((IDisposable)dataGrid).Dispose();
                }

                if (components != null)
                    components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        void outlookItemContainer_AfterSaved(object sender, FormEventArgs e)
        {
            // The icon shows the colour image once the parent's data item has been created, and
            // the grey image before that.
            this.SetTabIcon(RelationGridParent.DataItemCreated);
        }

        #endregion
    }
}
