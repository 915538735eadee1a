/*
 * Edits the values of one enum type in a grid and writes them back. Set Connection and EnumTypeID,
 * then call LoadEnum: it queries "EnumValues" for that type, shows only the Rank column and one
 * column per installed language, and binds a view sorted by Rank. New rows get keys and the next
 * Rank in InitNewRow, and Up/Down reorder rows by exchanging Rank values. Deleting checks
 * references and removes the value on the server at once. SaveItems validates ranks and English
 * text, then sends the whole data set back.
 */
namespace AdministrationPage
{
	using System;
	using System.Data;
	using System.Text;
	using System.Data.Common;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Drawing;
    using System.Collections.Specialized;
	/// <summary>
	/// Summary description for EditEnumTypeUserControl.
	/// </summary>
	public class EditEnumTypeUserControl : DevExpress.XtraEditors.XtraUserControl
	{
		/// <summary>
		/// Null until LoadEnum gets a table; while null, SaveItems returns true without saving
		/// anything.
		/// </summary>
		private DataSet _dataSet;
        private System.Collections.ArrayList _removedRows;
        /// <summary>
        /// Set to one above the highest Rank LoadEnum finds.
        /// </summary>
        private byte _newRecordRank;
		private jalsaRenWSManagementStore _connection;

        /// <summary>
        /// Chosen when exactly one row is selected; the plural text below is for two or more.
        /// </summary>
        private const string DELETE_CONFIRM = "Do you want to delete this value?";
        private const string DELETES_CONFIRM = "Do you want to delete this values?";
        #region Public properties

		public jalsaRenWSManagementStore Connection
		{
			get { return _connection; }
			set { _connection = value; }
		}
		/// <summary>
		/// Used both as text in the load filter and parsed as a Guid for new rows, so it must be in
		/// GUID format before a row is added.
		/// </summary>
		private string _EnumTypeID;
		public string EnumTypeID
		{
			get { return _EnumTypeID; }
			set { _EnumTypeID = value; }
		}


		private string _EnumName;
		public string EnumName
		{
			get { return _EnumName; }
			set { _EnumName = value; }
		}


		private bool _SystemEnum;
		public bool SystemEnum
		{
			get { return _SystemEnum; }
			set { _SystemEnum = value; }
		}

		#endregion
		private System.Collections.Specialized.StringCollection scRemovedItems = new System.Collections.Specialized.StringCollection();
		private DevExpress.XtraEditors.SimpleButton btnDelete;
		private DevExpress.XtraEditors.SimpleButton btnDown;
		private DevExpress.XtraEditors.SimpleButton btnUp;
		private DevExpress.XtraGrid.GridControl grdEnums;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private System.Windows.Forms.BindingSource bindingEnums;
		private System.ComponentModel.IContainer components;

		public EditEnumTypeUserControl()
		{
			// This call is required by the Windows.Forms Form Designer.
			InitializeComponent();
		}

		private void grdEnums_Click(object sender, System.EventArgs e)
		{
		
		}

		/// <summary>
		/// Funkce pro load dat
		/// </summary>
		public void LoadEnum()
		{
			try
			{
                // Cleared first so a second load does not add the visible columns twice.
                gridView1.Columns.Clear();
                _newRecordRank = 0;
                // Single quotes are doubled so the ID cannot end the filter literal; a null ID
                // becomes an empty match.
                _dataSet = Connection.SearchItemsIntoDataSet("EnumType='" + (this.EnumTypeID ?? string.Empty).Replace("'", "''") + "'", "EnumValues");
				if (_dataSet == null || _dataSet.Tables == null || _dataSet.Tables.Count < 1)
					return;

                DataTable dt = _dataSet.Tables[0];
                // StringDictionary keys are case-insensitive, so "EN" and "en" both match a
                // language column.
                string[] installLang = Connection.LoadInstalledLanguages();
                StringDictionary sdL = new StringDictionary();
                // using a dictionary will be something faster
                foreach (string lang in installLang)
                    sdL.Add(lang, null);

                // set mapping for hidden columns
                foreach (DataColumn dc in dt.Columns)
                {
                    // Example: with languages "en" and "de" installed, columns Rank, en and de
                    // show and ItemGUID or EnumType are hidden.
                    if (dc.ColumnName != "Rank" && !sdL.ContainsKey(dc.ColumnName))
                    {
                        dc.ColumnMapping = System.Data.MappingType.Hidden;
                    }
                    else
                    {
                        DevExpress.XtraGrid.Columns.GridColumn gc = gridView1.Columns.Add();
                        gc.FieldName = dc.ColumnName;
                        gc.Visible = true;
                    }
                }



                // Rank is read as a byte; a highest rank of 255 wraps to 0 when one is added.
                byte maxRank = (byte)0;
                foreach (DataRow dr in dt.Rows)
                {
                    if (dr["Rank"] != DBNull.Value)
                        maxRank = Math.Max((byte)dr["Rank"], maxRank);
                }
                _newRecordRank = (byte)(maxRank + 1);

				DataView dv = new DataView(dt);

				// AllowNew lets the grid's new-item row add rows, and the Rank sort puts row
				// positions in rank order, which the Up/Down and delete index arithmetic rely on.
				dv.AllowNew = true;
				dv.Sort = "Rank ASC";
                // Rank cannot be typed; it changes only through Up/Down, delete renumbering and
                // InitNewRow.
                gridView1.Columns["Rank"].OptionsColumn.ReadOnly = true;
                gridView1.Columns["Rank"].VisibleIndex = 0;

				bindingEnums.DataSource = dv;
                _removedRows = new System.Collections.ArrayList();
			}

			catch (Exception)
			{
			}
		}


        /// <summary>
        /// Delete enum from datarows
        /// </summary>
		private void DeleteEnum()
		{
            DataView dv = (DataView)(bindingEnums.DataSource);
			DataTable dt = dv.Table;

            // Grid handles are used directly as view indexes, because sorting in the grid is
            // turned off and its order is the view's.
            int[] handles = this.gridView1.GetSelectedRows();
            if (handles.Length == 0)
                return;

            string message;
            if (handles.Length > 1)
                message = DELETES_CONFIRM;
            else
                message = DELETE_CONFIRM;

            if (MessageBox.Show(this, message, AdministrationPage.APPLICATION_TITLE, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
            {
                return;
            }

            // Each successful delete drops the row from the view and shifts later rows up by one;
            // with handles 2 and 5, after deleting index 2 the second row is found at 5 − 1 = 4.
            int iRemovedRows = 0;
            foreach (int iHandle in handles)
            {
               DataRow dr2 = dv[iHandle - iRemovedRows].Row;
               if (dr2.RowState != DataRowState.Deleted)
               {
                   bool ok = false;

                   try
                   {
                       // A thrown exception is reported as "value in use" and stops the loop; rows
                       // already deleted stay deleted.
                       ok = DeleteEnumValue(dr2["ItemGUID"].ToString());
                   }
                   catch (Exception)
                   {

                       MessageBox.Show("Cannot delete this value because it is contained in current items.", AdministrationPage.APPLICATION_TITLE, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                       break;
                   }
                   
                   if (ok)
                   {
                       // The server copy is already gone at this point; this removes the row from
                       // the view.
                       dv.Delete(iHandle - iRemovedRows);
                       iRemovedRows++;
                   }
               }

               // Renumbers ranks 1..Count in view order to close gaps, e.g. ranks 1,2,3 with 2
               // deleted become 1,2.
               for (int i = 0; i < dv.Count; i++)
               {
                   dv[i]["Rank"] = (byte)(i + 1);
               }
            }
		}

        /// <summary>
        /// Performs every check before deleting anything, so a refused value leaves the server
        /// unchanged. It returns false with a message if the value is referenced by workflow
        /// history, projects, documents or bonuses. Otherwise it deletes each flow referencing the
        /// value, after that flow's actions, and then deletes the enum value itself.
        /// </summary>
        private bool DeleteEnumValue(string itemID)
        {
            // The same filter is reused for the "FLOWS" search below.
            string filter = string.Format("ParentStatusGUID='{0}' or ChildStatusGUID='{0}'", itemID.Replace("'", "''"));
            var items = Connection.SearchItems(filter, "WORKFLOWHISTORY");
            if (items != null && items.Length > 0)
            {
                MessageBox.Show("Cannot delete enum values because it exists in workflow history", AdministrationPage.APPLICATION_TITLE, MessageBoxButtons.OK);
                return false;
            }

            string usedItems;
            if (CheckIfValueExistOnParent("PROJECTS", itemID, out usedItems))
            {
                MessageBox.Show(string.Format("This state is associated with these projects {0}, this state cannot be deleted", usedItems), AdministrationPage.APPLICATION_TITLE, MessageBoxButtons.OK);
                return false;
            }

            if (CheckIfValueExistOnParent("DOCUMENTS", itemID, out usedItems))
            {
                MessageBox.Show(string.Format("This state is associated with these documents {0}, this state cannot be deleted", usedItems), AdministrationPage.APPLICATION_TITLE, MessageBoxButtons.OK);
                return false;
            }

            if (CheckIfValueExistOnParent("BONUSES", itemID, out usedItems))
            {
                MessageBox.Show(string.Format("This state is associated with these bonuses {0}, this state cannot be deleted", usedItems), AdministrationPage.APPLICATION_TITLE, MessageBoxButtons.OK);
                return false;
            }

            //Smazat vsecky workflow ktera s nim souvisi
            var wfs = Connection.SearchItems(filter, "FLOWS");
            if (wfs != null && wfs.Length > 0)
            {
                foreach (var wf in wfs)
                {
                    var wfactions = Connection.GetRelatedItems(wf, "Actions", "WORKFLOWACTION");
                    if (wfactions != null && wfactions.Length > 0)
                    {
                        foreach (var wfstate in wfactions)
                            Connection.DeleteItem(wfstate.ItemID, "Actions");
                    }

                    Connection.DeleteItem(wf.ItemID, "FLOWS");
                }
            }

            // Runs immediately, independent of SaveItems.
            Connection.DeleteItem(itemID, "ENUMVALUES");

            return true;
        }

        /// <summary>
        /// Returns true and lists the matching items' FileAs values joined by commas, e.g.
        /// "Alpha,Beta", when any item of the given kind has this value in StateEn or PrevStateEn;
        /// otherwise it sets an empty string and returns false.
        /// </summary>
        private bool CheckIfValueExistOnParent(string parent, string enumID, out string usedItems)
        {
            string filter = string.Format("StateEn='{0}' or PrevStateEn='{0}'", enumID.Replace("'", "''"));

            string items = string.Empty;
            StringBuilder sb = new StringBuilder();
            var projects = Connection.SearchItems(filter, parent);
            if (projects != null && projects.Length > 0)
            {
                foreach (var project in projects)
                {
                    sb.Append(string.Format("{0},", project["FileAs"]));
                }

                // Strips the trailing comma left by the loop.
                if (sb.Length > 0)
                    sb.Remove(sb.Length - 1, 1);
                items = sb.ToString();

                usedItems = items;

                return true;
            }

            usedItems = string.Empty;
            return false;
        }


		public bool SaveItems()
		{
			try
			{
				/// Validate ranks
                if (this._dataSet == null)
                {
                    return true;
                }
                
                // Keys are parsed ranks, so a second row with the same number is rejected.
                Hashtable usedRanks = new Hashtable();
				int val = 0;
				string enStr = null;
				foreach (DataRow row in _dataSet.Tables[0].Rows)
				{
					// evaluate rank 
					try
					{
						// Only Modified rows get a higher ItemVersion; added rows got 1 in
						// InitNewRow.
						if (row.RowState == DataRowState.Modified)
						{
							row["ItemVersion"] = row["ItemVersion"] == DBNull.Value ? 1 : ((int)row["ItemVersion"] + 1);
						}

						// Deleted rows are skipped before any value is read, because reading a
						// deleted row's current value throws.
						if (row.RowState == DataRowState.Deleted)
							continue;
						// An empty or non-numeric Rank throws here and is reported as an invalid
						// rank.
						val = int.Parse(row["Rank"].ToString());
						if (usedRanks.ContainsKey(val))
						{
							MessageBox.Show(
								string.Format("Duplicite rank value {0}. Please enter valid value!", row["Rank"].ToString()),
								"jalsaRen Administration", MessageBoxButtons.OK, MessageBoxIcon.Warning);
							return false;
						}

						enStr = row["en"] as string;
						if (enStr == null || enStr.Length < 1)
						{
							MessageBox.Show(
								"Missing default english translation for some item(s). Please enter the translation!",
								"jalsaRen Administration", MessageBoxButtons.OK, MessageBoxIcon.Warning);
							return false;
						}

						usedRanks.Add(val, null);
					}

					catch (Exception)
					{
						MessageBox.Show(string.Format("Invalid rank value {0}. Please enter valid value!", row["Rank"].ToString()));
						return false;
					}
				}

				// Reached only after every remaining row passes, so nothing is sent when any check
				// fails.
				Connection.SaveDataSet("EnumValues", _dataSet);
			}

			catch (Exception ex)
			{
				MessageBox.Show(ex.Message, "jalsaRen Administration", MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
			finally
			{
				this.Cursor = Cursors.Default;
			}

			return true;
		}


		/// <summary>
		/// The row being added is the last in the view. It gets one above the highest rank
		/// currently in the view (ranks 1,2,5 give 6), a new ItemGUID, both timestamps set to now,
		/// this control's EnumType and version 1.
		/// </summary>
		private void gridView1_InitNewRow(object sender, DevExpress.XtraGrid.Views.Grid.InitNewRowEventArgs e)
		{
            DataView dv = (DataView)(bindingEnums.DataSource);
            int maxRank = 0;
            
            for (int i = 0; i < dv.Count; i++)
            {
                if (dv[i]["Rank"] != null && !string.IsNullOrEmpty(dv[i]["Rank"].ToString()) && int.Parse(dv[i]["Rank"].ToString()) > maxRank)
                    maxRank = int.Parse(dv[i]["Rank"].ToString());
            }

            DataRowView drv = dv[dv.Count - 1];
            drv["Rank"] = maxRank + 1;
			drv["ItemGUID"] = Guid.NewGuid();
			drv["ItemCreated"] = drv["ItemChanged"] = DateTime.Now;
			drv["EnumType"] = new Guid(this._EnumTypeID);
			drv["ItemVersion"] = 1;
		}

		private void btnUp_Click(object sender, System.EventArgs e)
		{
			int[] current = this.gridView1.GetSelectedRows();
			// The first data row counts as handle 1 when the new-item row sits at the top, else 0;
			// the designer puts it at the bottom.
			int firstRowHandle = (gridView1.OptionsView.NewItemRowPosition == DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Top) ? 1 : 0;

			if( current.Length == 0 )
				return;

			if( current[ 0 ] == firstRowHandle )
				return;

			// Selected handles run top-down, so a block of rows moves up together. Each row trades
			// Rank with the row above: 2 and 3 become 3 and 2. When both are equal, say 3, the
			// upper row gets 4 so the order still changes.
			for( int i = 0;i < current.Length;i++ )
			{
				DataRowView drv2 = ( DataRowView ) gridView1.GetRow( (int)current[ i ] );
				DataRowView drv1 = ( DataRowView ) gridView1.GetRow( (int)current[ i ]-1 );
				byte rank = ( byte ) drv2[ "Rank" ];
					
				if( (byte) drv2[ "Rank" ] == (byte) drv1[ "Rank" ]  )
					rank++;
				
				drv2[ "Rank" ] = ( byte ) drv1[ "Rank" ];
				drv1[ "Rank" ] = rank;
			}
			// Refreshing re-applies the Rank sort so rows move to their new positions.
			this.grdEnums.Refresh();
			this.gridView1.RefreshData();
			this.gridView1.Focus();
		}

		private void btnDown_Click(object sender, System.EventArgs e)
		{
			int[] current = this.gridView1.GetSelectedRows();

			if( current.Length == 0 )
				return;

			// The code treats RowCount as including the new-item row when it sits at the bottom,
			// so the last data row is one handle earlier.
			int lastRowHandle = (gridView1.OptionsView.NewItemRowPosition == DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom) ? gridView1.RowCount - 2 : gridView1.RowCount - 1;
			if( current[current.Length - 1] == lastRowHandle )
				return;

			// Runs bottom-up so a selected block moves down together. When ranks are equal, say 3
			// and 3, the moved row gets 4 and the lower row keeps 3.
			for( int i = current.Length - 1; i >= 0; i-- )   
			{  
				DataRowView drv2 = ( DataRowView ) gridView1.GetRow( (int)current[ i ] );
				DataRowView drv1 = ( DataRowView ) gridView1.GetRow( (int)current[ i ]+1 );
				byte rank = ( byte ) drv2[ "Rank" ];

				if( (byte) drv2[ "Rank" ] == (byte) drv1[ "Rank" ]  )
					drv2[ "Rank" ] = rank + 1;
				else
					drv2[ "Rank" ] = ( byte ) drv1[ "Rank" ] ;
				
				drv1[ "Rank" ] = rank;
			}
			this.grdEnums.Refresh();
			this.gridView1.RefreshData();
			this.gridView1.Focus();
		}

		private void EditEnumTypeUserControl_KeyDown(object sender, KeyEventArgs e)
		{
		}

		private void gridView1_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// The Delete key runs the same confirmed delete as the Delete button.
			if(e.KeyCode == Keys.Delete)
			{
				this.DeleteEnum();
			}
		}

		private void btnDelete_Click(object sender, System.EventArgs e)
		{
			this.DeleteEnum();
		}

		#region Component Designer generated code

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.btnDelete = new DevExpress.XtraEditors.SimpleButton();
            this.btnDown = new DevExpress.XtraEditors.SimpleButton();
            this.btnUp = new DevExpress.XtraEditors.SimpleButton();
            this.grdEnums = new DevExpress.XtraGrid.GridControl();
            this.bindingEnums = new System.Windows.Forms.BindingSource(this.components);
            this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
            ((System.ComponentModel.ISupportInitialize)(this.grdEnums)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingEnums)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // btnDelete
            // 
            this.btnDelete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDelete.Location = new System.Drawing.Point(13, 266);
            this.btnDelete.Name = "btnDelete";
            this.btnDelete.Size = new System.Drawing.Size(103, 23);
            this.btnDelete.TabIndex = 5;
            this.btnDelete.Text = "Delete";
            this.btnDelete.Click += new System.EventHandler(this.btnDelete_Click);
            // 
            // btnDown
            // 
            this.btnDown.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnDown.Location = new System.Drawing.Point(142, 266);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new System.Drawing.Size(75, 23);
            this.btnDown.TabIndex = 7;
            this.btnDown.Text = "Down";
            this.btnDown.Click += new System.EventHandler(this.btnDown_Click);
            // 
            // btnUp
            // 
            this.btnUp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.btnUp.Location = new System.Drawing.Point(223, 266);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new System.Drawing.Size(75, 23);
            this.btnUp.TabIndex = 6;
            this.btnUp.Text = "Up";
            this.btnUp.Click += new System.EventHandler(this.btnUp_Click);
            // 
            // grdEnums
            // 
            this.grdEnums.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.grdEnums.DataSource = this.bindingEnums;
            this.grdEnums.EmbeddedNavigator.Name = "";
            this.grdEnums.Location = new System.Drawing.Point(13, 14);
            this.grdEnums.MainView = this.gridView1;
            this.grdEnums.Name = "grdEnums";
            this.grdEnums.Size = new System.Drawing.Size(445, 237);
            this.grdEnums.TabIndex = 4;
            this.grdEnums.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
            this.grdEnums.Click += new System.EventHandler(this.grdEnums_Click);
            // 
            // bindingEnums
            // 
            this.bindingEnums.Sort = "Rank ASC";
            // 
            // gridView1
            // 
            this.gridView1.GridControl = this.grdEnums;
            this.gridView1.Name = "gridView1";
            this.gridView1.OptionsCustomization.AllowSort = false;
            this.gridView1.OptionsMenu.EnableColumnMenu = false;
            this.gridView1.OptionsMenu.EnableFooterMenu = false;
            this.gridView1.OptionsNavigation.UseTabKey = false;
            this.gridView1.OptionsView.NewItemRowPosition = DevExpress.XtraGrid.Views.Grid.NewItemRowPosition.Bottom;
            this.gridView1.OptionsView.ShowGroupPanel = false;
            this.gridView1.InitNewRow += new DevExpress.XtraGrid.Views.Grid.InitNewRowEventHandler(this.gridView1_InitNewRow);
            this.gridView1.KeyDown += new System.Windows.Forms.KeyEventHandler(this.gridView1_KeyDown);
            // 
            // EditEnumTypeUserControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnDelete);
            this.Controls.Add(this.btnDown);
            this.Controls.Add(this.btnUp);
            this.Controls.Add(this.grdEnums);
            this.Name = "EditEnumTypeUserControl";
            this.Size = new System.Drawing.Size(471, 304);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.EditEnumTypeUserControl_KeyDown);
            ((System.ComponentModel.ISupportInitialize)(this.grdEnums)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingEnums)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
            this.ResumeLayout(false);

		}
		#endregion

    }
}
