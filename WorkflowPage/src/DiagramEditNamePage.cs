/*
 * A wizard page that edits the per-language names of a child state and, on save, prepares a flow
 * item linking a parent state to it. Load reuses the "ChildState" from the DataStore, or creates a
 * new enum value for the stored diagram's enum type, then fills a grid with one row per installed
 * language. Validate requires a non-empty English ("en") value. Save copies non-empty grid values
 * back into the item and, when a diagram and a ParentState are stored and no FlowItem exists yet,
 * creates and stores one.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using Wizard;
using jalsaRen.Core.DataInterface;

namespace WorkflowPage
{
	/// <summary>
	/// Summary description for DiagramEditNamePage.
	/// </summary>
	public class DiagramEditNamePage : Wizard.WizardPage
	{
		private DevExpress.XtraEditors.LabelControl label2;
		private DevExpress.XtraEditors.LabelControl label1;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private DevExpress.XtraGrid.GridControl gridControl1;
		private DevExpress.XtraGrid.Views.Grid.GridView gridView1;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn1;
		private DevExpress.XtraGrid.Columns.GridColumn gridColumn2;

		/// <summary>
		/// Constructor.
		/// </summary>
		public DiagramEditNamePage()
		{
			// Required for designer support.
			InitializeComponent();
		}



		#region Overrides


		/// <summary>
		/// Gets page name (unique identification).
		/// </summary>
		public override string PageName
		{
			get{ return "DiagramEditNamePage";}
		}


		/// <summary>
		/// Text to be displayed in the wizard form header.
		/// </summary>
		public override string HeaderText
		{
			get
			{
				return "Please specify name of the child state";
			}
		}


		/// <summary>
		/// Returns title to be shown in wizard header title.
		/// </summary>
		public override string WizardTitleText
		{
			get
			{
				if(DataStore.Contains("WorkflowDiagram")==false)return null;

				WorkflowDiagram diagram = (WorkflowDiagram)DataStore["WorkflowDiagram"];
				return diagram.Name;
			}
		}




		/// <summary>
		/// Returns the page which should follow after this page.
		/// </summary>
		/// <returns>Null if this page is the last in the chain.</returns>
		public override string NextPage()
		{
			return "DiagramPermissionsIntoPage";
		}


		/// <summary>
		/// Checks validity of the page.
		/// </summary>
		public override bool Validate()
		{
			// Relies on Load having bound a DataView to the grid.
			DataView dv = (DataView)gridControl1.DataSource;

			string txt = null;
			foreach(DataRow dr in dv.Table.Rows)
			{
				// Only the "en" row decides validity; for example, an empty "en" with a filled
				// "de" returns false.
				if((dr["Language"] as string == "en") == false)continue;

				txt = dr["Value"].ToString();
				if(txt != null && txt.Length>0)
				{
					return true;
				}
			}
			return false;		
		}

	

		/// <summary>
		/// Loads data into the form prior to displaying it from the dataStore 
		/// </summary>
		public override void Load()
		{
			OutlookItem enumItem = null;
			// A new child item is built only on the first visit; otherwise the stored ChildState
			// is reused, so coming back to this page keeps names entered earlier.
			if(!DataStore.ContainsKey("ChildState") && DataStore.ContainsKey("WorkflowDiagram"))
			{
				enumItem = new OutlookItem();
			
				enumItem.ParentID = "EnumValues";

				enumItem["ItemVersion"] = 0;

				WorkflowDiagram diagram = (WorkflowDiagram)DataStore["WorkflowDiagram"];
				// Links the new value to the diagram's enum item, the same item
				// DiagramEditEnumPage edits.
				enumItem["EnumType"] = diagram.EnumItem.ItemID;

				this.AddToStore("ChildState", enumItem);
			}
			else
			{
				enumItem = DataStore["ChildState"] as OutlookItem;
			}


			// One row per installed language, each prefilled from the item's entry keyed by that
			// language code.
			string[] languages = base.Connection.LoadInstalledLanguages();

			DataTable table = new DataTable();
			table.Columns.Add("Language");
			table.Columns.Add("Value");


			DataRow dr;
			foreach(string language in languages)
			{
				dr = table.NewRow();
				dr["Language"] = language;
				dr["Value"] = enumItem[language];
				table.Rows.Add(dr);
			}

			DataView dv = new DataView(table);

			// Stops the grid from adding rows, so the table holds only installed languages.
			dv.AllowNew = false;

			this.gridControl1.DataSource = dv;
		}



		/// <summary>
		/// Saves data from the form into the database;
		/// </summary>
		public override void Save()
		{
			if(!DataStore.ContainsKey("ChildState"))return;

			OutlookItem enumItem = DataStore["ChildState"] as OutlookItem;

			DataView dv = (DataView)gridControl1.DataSource;

			string txt = null;
			// Empty cells are skipped, so clearing a cell leaves any earlier stored name for that
			// language in place.
			foreach(DataRow dr in dv.Table.Rows)
			{
				txt = dr["Value"].ToString();
				if(txt != null && txt.Length>0)
				{
					enumItem[dr["Language"].ToString()] = dr["Value"].ToString();
				}
			}

			enumItem["Rank"] = 0;

			// Names are written to the child item even when no diagram or parent is stored; the
			// flow is built only when both keys are present.
			if(!DataStore.ContainsKey("WorkflowDiagram"))return;
			if(!DataStore.ContainsKey("ParentState"))return;

			WorkflowDiagram diagram = DataStore["WorkflowDiagram"] as WorkflowDiagram;
			OutlookItem flowItem = null;
			if(DataStore.ContainsKey("FlowItem"))
				flowItem = DataStore["FlowItem"] as OutlookItem;

			OutlookItem parentState = DataStore["ParentState"] as OutlookItem;

			// Only the first Save creates the flow; later saves leave an existing FlowItem as it
			// is.
			if(flowItem == null)
			{
				flowItem = new OutlookItem();
				flowItem.ParentID = "Flows";
				flowItem["ItemVersion"] = 0;

				flowItem["ModelGUID"] = diagram.ModelItem.ItemID;
				// A ParentState key holding null gives a null parent GUID.
				flowItem["ParentStatusGUID"] = parentState == null ? null : parentState.ItemID;
				flowItem["ChildStatusGUID"] = enumItem.ItemID;

				this.AddToStore("FlowItem", flowItem);

			}

		}


		#endregion

		#region Component Designer generated code
		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		protected void InitializeComponent()
		{
			this.label2 = new DevExpress.XtraEditors.LabelControl();
			this.label1 = new DevExpress.XtraEditors.LabelControl();
			this.gridControl1 = new DevExpress.XtraGrid.GridControl();
			this.gridView1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.gridColumn1 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.gridColumn2 = new DevExpress.XtraGrid.Columns.GridColumn();
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).BeginInit();
			this.SuspendLayout();
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(25, 20);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(62, 13);
			this.label2.TabIndex = 1;
			this.label2.Text = "Visible name:";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(25, 36);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(156, 13);
			this.label1.TabIndex = 4;
			this.label1.Text = "(english translation is obligatory)";
			// 
			// gridControl1
			// 
			this.gridControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.gridControl1.EmbeddedNavigator.Name = "";
			this.gridControl1.Location = new System.Drawing.Point(202, 20);
			this.gridControl1.MainView = this.gridView1;
			this.gridControl1.Name = "gridControl1";
			this.gridControl1.Size = new System.Drawing.Size(339, 337);
			this.gridControl1.TabIndex = 5;
			this.gridControl1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridView1});
			// 
			// gridView1
			// 
			this.gridView1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gridColumn1,
            this.gridColumn2});
			this.gridView1.GridControl = this.gridControl1;
			this.gridView1.Name = "gridView1";
			this.gridView1.OptionsMenu.EnableColumnMenu = false;
			this.gridView1.OptionsMenu.EnableFooterMenu = false;
			this.gridView1.OptionsMenu.EnableGroupPanelMenu = false;
			this.gridView1.OptionsView.ShowColumnHeaders = false;
			this.gridView1.OptionsView.ShowGroupPanel = false;
			this.gridView1.OptionsView.ShowIndicator = false;
			// 
			// gridColumn1
			// 
			this.gridColumn1.Caption = "gridColumn1";
			this.gridColumn1.FieldName = "Language";
			this.gridColumn1.Name = "gridColumn1";
			this.gridColumn1.OptionsColumn.AllowEdit = false;
			this.gridColumn1.Visible = true;
			this.gridColumn1.VisibleIndex = 0;
			this.gridColumn1.Width = 40;
			// 
			// gridColumn2
			// 
			this.gridColumn2.Caption = "gridColumn2";
			this.gridColumn2.FieldName = "Value";
			this.gridColumn2.Name = "gridColumn2";
			this.gridColumn2.Visible = true;
			this.gridColumn2.VisibleIndex = 1;
			// 
			// DiagramEditNamePage
			// 
			this.Controls.Add(this.gridControl1);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label2);
			this.Name = "DiagramEditNamePage";
			this.Size = new System.Drawing.Size(560, 392);
			((System.ComponentModel.ISupportInitialize)(this.gridControl1)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridView1)).EndInit();
			this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
