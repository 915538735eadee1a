/*
 * Shows a modal dialog that lets the user assign imported contacts to category groups.
 * ShowCategorizeDialog checks settings and the guid list before building the form, and the
 * constructor reads the semicolon-separated default category names. On Load a background worker
 * queries the contacts and category groups into a DataTable: four fixed contact columns, then one
 * boolean column per category, pre-ticked for default categories. When the load finishes, the
 * table is bound to the grid and OK is enabled. OK saves a relation for every ticked cell, and
 * closing without saving asks for confirmation.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Threading;
using DataStorage = jalsaRen.Core.Data.DataStorage;

namespace jalsaRen.Core.GUI.Dialogs
{
	[ToolboxItem(false)]
	public class CategorizeContacts : OutlookDialog
	{
		#region Fields

		/// <summary>
		/// Number of fixed leading columns (ContactId, ContactName, CompanyName, Email); category
		/// columns start at this index in both the table and the grid.
		/// </summary>
		private const int CONTACT_ROW_COUNT = 4;
		private readonly Guid[] contactGuids;
		private readonly List<string> defaultCategories;
		/// <summary>
		/// Set only by btnOK_Click, so FormClosing skips its confirmation after a save.
		/// </summary>
		private bool saved;
		private jalsaRen.Core.Threading.BackgroundWorker dataLoader = new jalsaRen.Core.Threading.BackgroundWorker();


		#endregion

		#region Public Methods and Operators

		public static void ShowCategorizeDialog(IUserLicenseLocalItemStore itemStore, Guid[] importedGuids, bool isFromOutlook)
		{
			if(isFromOutlook && !ApplicationSettings.CategorizeContactsFromOutlook)
				return;

			GlobalSettingsManager gsm = new GlobalSettingsManager(itemStore);

			if(!gsm.CategorizationDialogEnabled)
				return;

			// The constructor is private, so this guard is the only way in; an empty list would
			// make CreateQueryCondition call Substring(0, -2) and throw.
			if(importedGuids.IsEmpty())
				return;

			using(CategorizeContacts d = new CategorizeContacts(importedGuids, itemStore))
			{
				d.ShowDialog();
			}
		}

		#endregion

		#region Methods - construction and destruction

		private CategorizeContacts(Guid[] contactGuids, IUserLicenseLocalItemStore itemStore)
			: base(true, itemStore)
		{
			InitializeComponent();

			this.contactGuids = contactGuids;

			var categories = new GlobalSettingsManager(ItemStore).CategorizationDialogDefaultCategories;
			// For example "Family;;Work" gives ["Family", "Work"]; AddValues compares these names
			// exactly with each category column's Caption.
			defaultCategories = new List<string>(categories.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries));
		}

		#endregion

		#region Event Handling

		private void CategorizeContacts_Load(object sender, System.EventArgs e)
		{
			this.Text = ResourceManager.GetResourceString("CATEGORIZE_CONTACTS_DIALOG_TEXT");

			contactsGridView.ShowLoadingPanel();

			dataLoader.DoWork += dataLoader_DoWork;
			dataLoader.RunWorkerCompleted += new RunWorkerCompletedEventHandler(dataLoader_RunWorkerCompleted);

			dataLoader.RunWorkerAsync();
		}


		private void dataLoader_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			using(new LayoutSuspender(this))
			{
				// On an error, a cancellation or a non-DataTable result, the grid stays unbound.
				DataTable result = e.Error == null && !e.Cancelled ? e.Result as DataTable : null;
				if(result != null)
				{
					dtgContactCategories.DataSource = result;
					SetContactsGridDesign(result);
				}
				// OK stays disabled in the designer and is enabled only when the load gave a table,
				// so btnOK_Click never runs before DataSource is set.
				btnOK.Enabled = result != null;
				contactsGridView.HideLoadingPanel();
			}
		}

		/// <summary>
		/// Runs on the worker thread and touches no controls; it reads only the readonly fields set
		/// in the constructor.
		/// </summary>
		private void dataLoader_DoWork(object sender, DoWorkEventArgs e)
		{
			e.Result = LoadData();
		}
		#endregion

		#region Methods

		private DataTable LoadData()
		{
			// Opens its own local item store rather than the dialog's ItemStore, and disposes it
			// once both queries have run.
			using(ILocalItemStore itemStore = DataStorage.CreateLocalItemStore())
			{
				// COALESCE takes the first non-null of the three e-mail addresses; rows come back
				// ordered by name, so the grid lists contacts alphabetically.
				string contactCategorySql = "SELECT " +
					"con.ItemId AS ContactId, " +
					"con.FileAs AS ContactName," +
					"dbo.GetContactCompaniesList(con.ItemID, 0) AS CompanyName," +
					"COALESCE(con.Email1Address,con.Email2Address,con.Email3Address) AS Email " +
					"FROM Contacts con " +
                    $"WHERE con.ItemId IN ({CreateQueryCondition()}) " +
					"ORDER BY ContactName;";

				DataSet dsContacts = itemStore.SearchItemsIntoDataSet(contactCategorySql);

				string groupsSql = "SELECT ItemID, FileAs FROM Groups WHERE IsCategory = 1 ORDER BY FileAs ASC";
				DataSet dsCategories = itemStore.SearchItemsIntoDataSet(groupsSql);

				// Columns must exist before AddValues, which reads each category's Caption from
				// the result columns by index.
				DataTable result = CreateColumns(dsCategories);


                AddValues(dsContacts, dsCategories, result);

				return result;
			}
		}

		private void SetContactsGridDesign(DataTable result)
		{
			contactsGridView.BeginUpdate();

			try
			{
				#region Desing for Contact Categories grid

				// Hides ContactId and makes the three contact columns read-only, so only category
				// checkboxes can be edited.
				contactsGridView.Columns[0].Visible = false;

				for(int i = 1; i < CONTACT_ROW_COUNT; i++)
				{
					contactsGridView.Columns[i].OptionsColumn.AllowEdit = false;
				}
				contactsGridView.Columns[1].Caption = ResourceManager.GetResourceString("COLUMN_CONTACT_NAME");
				contactsGridView.Columns[2].Caption = ResourceManager.GetResourceString("COLUMN_CONTACT_COMPANY");
				contactsGridView.Columns[3].Caption = ResourceManager.GetResourceString("COLUMN_CONTACT_EMAIL");

				foreach(GridColumn col in contactsGridView.Columns)
				{
					// Where a grid column caption equals a table column name, as an ItemID-named
					// category column may, it is replaced with that column's Caption, the group's
					// FileAs.
					if(result.Columns.Contains(col.Caption))
					{
						col.Caption = result.Columns[col.Caption].Caption;
					}

					col.BestFit();
				}

				#endregion
			}
			finally
			{
				contactsGridView.EndUpdate();
			}
		}

		private void AddValues(DataSet contacts, DataSet groups, DataTable result)
		{
			Int32 categoriesCount = groups.Tables[0].Rows.Count;

			// Adds no rows when either query returned no columns.
			if(contacts.Tables[0].Columns.Count > 0 && groups.Tables[0].Columns.Count > 0)
			{
				foreach(DataRow row1 in contacts.Tables[0].Rows)
				{
					// With three categories the array has seven slots: id, name, company, email,
					// then three booleans.
					object[] newRow = new object[categoriesCount + CONTACT_ROW_COUNT];
					newRow[0] = row1["ContactId"];
					newRow[1] = row1["ContactName"];
					newRow[2] = row1["CompanyName"];
					newRow[3] = row1["Email"];

					for (int i = 0; i < categoriesCount; i++)
					{
						newRow[i + CONTACT_ROW_COUNT] = defaultCategories.Contains(result.Columns[i + CONTACT_ROW_COUNT].Caption);
					}

					result.Rows.Add(newRow);
				}
			}
		}

		private static DataTable CreateColumns(DataSet groups)
		{
			DataTable result = new DataTable();
			// Typed as Guid so btnOK_Click can cast r["ContactId"] directly; the other contact
			// columns are strings.
			result.Columns.Add("ContactId", typeof(Guid));
			result.Columns.Add("ContactName");
			result.Columns.Add("CompanyName");
			result.Columns.Add("Email");

			foreach (DataRow row2 in groups.Tables[0].Rows)
			{
                string itemId = row2["ItemID"].ToString();

                if (!string.IsNullOrEmpty(itemId))
                {
                    // The group ItemID becomes the column name, which btnOK_Click parses back into
                    // the category Guid; Caption carries the display name.
                    DataColumn col2 = new DataColumn(itemId, typeof(Boolean))
                    {
                        Caption = row2["FileAs"].ToString()
                    };

                    result.Columns.Add(col2);
                }
			}

			return result;
		}

	    private string CreateQueryCondition()
	    {
		    string result = string.Empty;

		    // For guids a and b this builds "'a', 'b', ", and the Substring below trims the
		    // trailing ", " to give "'a', 'b'".
		    foreach(var guid in contactGuids)
		    {
			    result += $"'{guid}', ";
		    }

		    result = result.Substring(0, result.Length - 2);

		    return result;
	    }

		#endregion
		#region Event Handling

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			DataTable data = (DataTable)dtgContactCategories.DataSource;

			foreach (DataRow r in data.Rows)
			{
				foreach (DataColumn c in data.Columns)
				{
					// Only true boolean cells qualify; the contact columns hold a Guid or strings,
					// so only ticked category cells save a relation.
					if (r[c] is bool && (bool)r[c] == true)
					{
						Guid categoryGuid = new Guid(c.ColumnName);
						Guid contactGuid = (Guid)r["ContactId"];

						Guid userGuid = PermissionsManager.Create(ItemStore).UserGuid;
						Relation relation = new Relation(contactGuid, categoryGuid, "Contacts", "Groups", userGuid, "GROUP");
						relation.SaveRelation(ItemStore);
					}
				}
			}

			// Set before DialogResult, because assigning DialogResult closes the form and raises
			// FormClosing, which must then skip the prompt.
			saved = true;
			DialogResult = DialogResult.OK;
		}

		private void CategorizeContacts_FormClosing(object sender, FormClosingEventArgs e)
		{
			if(!saved)
			{
				var dr = MessageBoxHelper.Ask(this, ResourceManager.GetResourceString("CATEGORIZE_CONTACTS_CONFIRM_CLOSE"), MessageBoxIcon.Question);
				// Any answer other than Yes keeps the dialog open, whether closing came from
				// Cancel, Escape or the window's close box.
				e.Cancel = dr != DialogResult.Yes;
			}
		}
		#endregion

		protected override void Dispose(bool disposing)
		{
			if(disposing)
			{
                if (dataLoader != null)
				{
                    // Before disposal the loader is aborted and both handlers are detached, so the
                    // completed handler, which writes to the grid and the OK button, is no longer
                    // tied to this form.
                    dataLoader.Abort();

                    dataLoader.DoWork -= dataLoader_DoWork;
                    dataLoader.RunWorkerCompleted -= dataLoader_RunWorkerCompleted;

					dataLoader.Dispose();
				}

				if(components != null)
				{
					components.Dispose();
				}
			}

			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private System.ComponentModel.IContainer components;

		private void InitializeComponent()
		{
			this.btnOK = new jalsaRen.Core.GUI.Lang.PrintableLangButton();
			this.btnCancel = new jalsaRen.Core.GUI.Lang.PrintableLangButton();
			this.dtgContactCategories = new DevExpress.XtraGrid.GridControl();
			this.contactsGridView = new DevExpress.XtraGrid.Views.Grid.GridView();
			((System.ComponentModel.ISupportInitialize)(this.dtgContactCategories)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.contactsGridView)).BeginInit();
			this.SuspendLayout();
			// 
			// btnOK
			// 
			this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnOK.Enabled = false;
			this.btnOK.Location = new System.Drawing.Point(426, 340);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(75, 23);
			this.btnOK.TabIndex = 0;
			this.btnOK.Text = "OK";
			this.btnOK.Translate = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(507, 340);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(75, 23);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Translate = "Cancel";
			// 
			// dtgContactCategories
			// 
			this.dtgContactCategories.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom
            | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
			this.dtgContactCategories.Location = new System.Drawing.Point(0, 0);
			this.dtgContactCategories.MainView = this.contactsGridView;
			this.dtgContactCategories.Name = "dtgContactCategories";
			this.dtgContactCategories.ShowOnlyPredefinedDetails = true;
			this.dtgContactCategories.Size = new System.Drawing.Size(595, 334);
			this.dtgContactCategories.TabIndex = 2;
			this.dtgContactCategories.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.contactsGridView});
			// 
			// contactsGridView
			// 
			this.contactsGridView.GridControl = this.dtgContactCategories;
			this.contactsGridView.Name = "contactsGridView";
			this.contactsGridView.OptionsCustomization.AllowColumnMoving = false;
			this.contactsGridView.OptionsCustomization.AllowGroup = false;
			this.contactsGridView.OptionsCustomization.AllowRowSizing = true;
			this.contactsGridView.OptionsDetail.AllowExpandEmptyDetails = true;
			this.contactsGridView.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.contactsGridView.OptionsSelection.EnableAppearanceFocusedRow = false;
			this.contactsGridView.OptionsView.ColumnAutoWidth = false;
			this.contactsGridView.OptionsView.RowAutoHeight = true;
			this.contactsGridView.OptionsView.ShowGroupPanel = false;
			this.contactsGridView.OptionsView.ShowIndicator = false;
			// 
			// CategorizeContacts
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(594, 375);
			this.Controls.Add(this.dtgContactCategories);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(600, 400);
			this.Name = "CategorizeContacts";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CategorizeContacts_FormClosing);
			this.Load += new System.EventHandler(this.CategorizeContacts_Load);
			((System.ComponentModel.ISupportInitialize)(this.dtgContactCategories)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.contactsGridView)).EndInit();
			this.ResumeLayout(false);

		}

		private Lang.PrintableLangButton btnOK;
		private Lang.PrintableLangButton btnCancel;
		private DevExpress.XtraGrid.GridControl dtgContactCategories;
		private DevExpress.XtraGrid.Views.Grid.GridView contactsGridView;
	}
	#endregion
}
