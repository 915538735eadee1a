/*
 * Read-only grid control that shows a list of company registry records for the selection dialog.
 * InitializeGrid must run before use. It stores the item store, builds columns from the table
 * definition embedded as CompaniesSelection.xml, restores the saved layout under a fixed key, and
 * then binds the list. SelectedCompany maps the focused view row back to the bound list. A
 * double-click on a row closes the parent form with OK.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Data;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

namespace EFCompany.Controls
{
    public partial class CompaniesSelectionGrid : jalsaRen.Core.GUI.Base.GridUserControl
    {
        private IUserLicenseLocalItemStore itemStore;

        public CompaniesSelectionGrid()
        {
            InitializeComponent();
        }

        public override bool IsUserViewsSupported
        {
            get { return false; }
        }

        public override bool IsNewItemAllowed
        {
            get { return false; }
        }

        protected override IUserLicenseLocalItemStore ItemStore
        {
            get { return itemStore; }
        }

        public override string LayoutStorageKey
        {
            get { return "CompaniesSelectionGrid"; }
        }

        public override string LayoutStorageSubKey
        {
            get { return string.Empty; }
        }

        //Inicializacia
        public void InitializeGrid(IUserLicenseLocalItemStore itemStore, List<CompanyTaxRegisterInformation> companies)
        {
            // The store is needed both for creating columns and for the value formatter, so null
            // is rejected before any field is set.
            if (itemStore == null)
                throw new ArgumentNullException("itemStore");

            this.itemStore = itemStore;
            jalsaRen.Core.Xml.TableDefinition.TableDefinition tableDefinition = GetTableDefinition(itemStore);
            this.grwMain.CreateColumns(tableDefinition.DefaultView, itemStore, 0, null, false);
            this.grwMain.InitializeGridRegistryPath(this);
            // Columns are created first, so the layout restored from the registry has columns to
            // apply to; the data is bound last.
            this.grwMain.RestoreLayoutFromRegistry();
            grdCompaniesSelection.DataSource = companies;
        }

        protected List<CompanyTaxRegisterInformation> DataSource
        {
            get
            {
                return grdCompaniesSelection.DataSource as List<CompanyTaxRegisterInformation>;
            }
        }

        public CompanyTaxRegisterInformation SelectedCompany
        {
            get
            {
                // A row handle is a position in the view, which sorting or filtering can separate
                // from the list position, and GetDataSourceRowIndex converts it. For example,
                // handle 0 in a view sorted descending over three rows gives list index 2.
                var selectedRow = this.grdCompaniesSelection.MainView.FocusedRowHandle;
                var sourceIndex = this.grdCompaniesSelection.MainView.GetDataSourceRowIndex(selectedRow);
                return this.DataSource[sourceIndex];
            }
        }

        protected override void OnNewItemClicked()
        {
        }

        private jalsaRen.Core.Xml.TableDefinition.TableDefinition GetTableDefinition(ILocalItemStore itemStore)
        {
            Assembly currentAssembly = this.GetType().Assembly;
            return jalsaRen.Core.Xml.TableDefinition.TableDefinition.LoadTableDefinitionFromAssembly("CompaniesSelection.xml", currentAssembly, new jalsaRen.Core.Expressions.ExpressionValuesFormatterExtended(itemStore, currentAssembly));
        }

        public jalsaRen.Core.GUI.Base.GridViewBase GridView
        {
            get
            {
                return this.grwMain;
            }
        }
        private void grdCompaniesSelection_DoubleClick(object sender, EventArgs e)
        {
            // The event arguments are cast to MouseEventArgs to get the click point. Hit testing
            // keeps double-clicks on headers or empty space from closing the dialog.
            var hitInfo = this.grwMain.CalcHitInfo(((System.Windows.Forms.MouseEventArgs)e).Location);

            if (hitInfo.InRow || hitInfo.InRowCell)
            {
                ParentForm.DialogResult = System.Windows.Forms.DialogResult.OK;
                ParentForm.Close();
            }
        }
    }
}
