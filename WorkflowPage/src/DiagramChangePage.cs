/*
 * A wizard page that lets the user choose what to do with the workflow diagram kept in the
 * wizard's shared DataStore: create a flow with a new or an existing state, modify or delete a
 * flow, or edit the list of states. Each button handler records its choice in changePageAction and
 * asks the wizard form to move on. NextPage then turns that choice into a "WizardMode" store entry
 * and names the following page. Load first reduces the store to the diagram alone.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Wizard;
using jalsaRen.Core;
using jalsaRen.Core.DataInterface;
using jalsaRen.Core.GUI;
using jalsaRen.Core.WSDataInterface;
using AdministrationPage;

namespace WorkflowPage
{
	/// <summary>
	/// Summary description for DiagramChangePage.
	/// </summary>
	public class DiagramChangePage : Wizard.WizardPage
	{
		/// <summary>
		/// The choice made by the last button click, read by NextPage to pick the mode and the next
		/// page.
		/// </summary>
		private ChangePageActionEnum changePageAction;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.RadioButton radioButton1;
		private System.Windows.Forms.RadioButton radioButton2;
		private System.Windows.Forms.RadioButton radioButton3;
		private System.Windows.Forms.RadioButton radioButton4;
		private System.Windows.Forms.RadioButton radioButton5;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private DevExpress.XtraEditors.SimpleButton btnCreateNewUsingNew;
		private DevExpress.XtraEditors.SimpleButton btnCreateNewUsingExisting;
		private DevExpress.XtraEditors.SimpleButton btnModifyExisting;
		private DevExpress.XtraEditors.SimpleButton btnDeleteExisting;
		private DevExpress.XtraEditors.SimpleButton btnFinishEditing;

		/// <summary>
		/// Constructor.
		/// </summary>
		public DiagramChangePage()
		{
			// Required for designer support.
			InitializeComponent();

			// Default choice, so NextPage yields "UsingNew" and DiagramParentPage if it runs
			// before any button is clicked.
			changePageAction = ChangePageActionEnum.CreateNewUsingNew;
		}

		#region Overrides


		/// <summary>
		/// Gets page name (unique identification).
		/// </summary>
		public override string PageName
		{
			get{ return "DiagramChange";}
		}


		/// <summary>
		/// Text to be displayed in the wizard form header.
		/// </summary>
		public override string HeaderText
		{
			get
			{
				return "Workflow change";
			}
		}



		/// <summary>
		/// Returns title to be shown in wizard header title.
		/// </summary>
		public override string WizardTitleText
		{
			get
			{
				// With no diagram stored, the header shows no title.
				if(DataStore.Contains("WorkflowDiagram")==false)return null;

				WorkflowDiagram diagram = (WorkflowDiagram)DataStore["WorkflowDiagram"];
				return diagram.Name;
			}
		}


		/// <summary>
		/// Checks validity of the page.
		/// </summary>
		public override bool Validate()
		{return true;}



		/// <summary>
		/// Initializes page.
		/// </summary>
		public override void Init()
		{
		}

		/// <summary>
		/// Loads data into the form prior to displaying it from the dataStore 
		/// </summary>
		public override void Load()
		{
			if(DataStore.Contains("WorkflowDiagram")==false)return;
			WorkflowDiagram diagram = (WorkflowDiagram)DataStore["WorkflowDiagram"];

			GetFromStore("WizardMode");

			// The diagram is read before Clear because Clear removes it too; re-adding it leaves
			// the store holding only the diagram, dropping whatever earlier passes through the
			// wizard stored.
			DataStore.Clear();
			AddToStore("WorkflowDiagram", diagram);

			OutlookItem[] preStates = diagram.StateItems;
			OutlookItem[] branches = null;
			bool diag = false;
			// Stops at the first state that has at least one resulting state, so diag ends up true
			// when the diagram has any transition out of a listed state.
			foreach(OutlookItem preState in preStates)
			{
				branches = diagram.GetResultingStates(preState.ItemID);
				if(branches!=null && branches.Length>=1)
				{
					diag = true;
					break;
				}
			}


			// Transitions leaving the "<initial>" entry also count, so a diagram whose only
			// transition starts there still sets diag.
			branches = diagram.GetResultingStates("<initial>");

			if(branches!=null && branches.Length>0)
			{
				diag = true;
			}


			// These radio buttons are created hidden, so this changes only their Enabled state,
			// not what the user sees.
			radioButton4.Enabled=radioButton5.Enabled=diag;
		}

		/// <summary>
		/// Saves data from the form into the database;
		/// </summary>
		public override void Save()
		{
		}


		/// <summary>
		/// Returns the page which should follow after this page.
		/// </summary>
		/// <returns>Null if this page is the last in the chain.</returns>
		public override string NextPage()
		{
			// Editing the state list returns early, so this call stores no WizardMode.
			if(changePageAction == ChangePageActionEnum.ModifyList)
			{
				return "DiagramEditEnumPage";
			}

			if(changePageAction == ChangePageActionEnum.CreateNewUsingNew)
			{
				AddToStore("WizardMode", "UsingNew"); 
			}

			if(changePageAction == ChangePageActionEnum.CreateNewUsingExisting)
			{
				AddToStore("WizardMode", "UsingExisting"); 
			}

			if(changePageAction == ChangePageActionEnum.ModifyExisting)
			{
				AddToStore("WizardMode", "ModifyExisting"); 
			}

			if(changePageAction == ChangePageActionEnum.DeleteExisting)
			{
				AddToStore("WizardMode", "DeleteExisting"); 
			}

			// Every other choice goes to DiagramParentPage, which receives the mode through the
			// store; for example, the delete button stores "DeleteExisting".
			return "DiagramParentPage";
		}

		#endregion

		private void btnCreateNewUsingNew_Click(object sender, System.EventArgs e)
		{
			// The choice is set before moving on so that NextPage, which reads it, reflects this
			// click.
			changePageAction = ChangePageActionEnum.CreateNewUsingNew;
			WizardForm.MoveNextPage();
		}

		private void btnCreateNewUsingExisting_Click(object sender, System.EventArgs e)
		{
			changePageAction = ChangePageActionEnum.CreateNewUsingExisting;
			WizardForm.MoveNextPage();
		}

		private void btnModifyExisting_Click(object sender, System.EventArgs e)
		{
			// Without a stored diagram the click does nothing and the page stays put.
			if(!DataStore.Contains("WorkflowDiagram"))return;
			WorkflowDiagram diagram = (WorkflowDiagram)DataStore["WorkflowDiagram"];

			// The check counts state items, not transitions; an empty or null list shows a message
			// and keeps the user on this page.
			if(diagram.StateItems == null || diagram.StateItems.Length == 0)
			{
				MessageBox.Show("There are no flows to modify.", AdministrationPage.AdministrationPage.APPLICATION_TITLE, MessageBoxButtons.OK);
				return;
			}
			changePageAction = ChangePageActionEnum.ModifyExisting;
			WizardForm.MoveNextPage();
		}

		private void btnDeleteExisting_Click(object sender, System.EventArgs e)
		{
			changePageAction = ChangePageActionEnum.DeleteExisting;
			WizardForm.MoveNextPage();
		}

		private void btnFinishEditing_Click(object sender, System.EventArgs e)
		{
			changePageAction = ChangePageActionEnum.ModifyList;
			WizardForm.MoveNextPage();
		}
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
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DiagramChangePage));
			this.label2 = new System.Windows.Forms.Label();
			this.radioButton1 = new System.Windows.Forms.RadioButton();
			this.radioButton2 = new System.Windows.Forms.RadioButton();
			this.radioButton3 = new System.Windows.Forms.RadioButton();
			this.radioButton4 = new System.Windows.Forms.RadioButton();
			this.radioButton5 = new System.Windows.Forms.RadioButton();
			this.btnFinishEditing = new DevExpress.XtraEditors.SimpleButton();
			this.btnDeleteExisting = new DevExpress.XtraEditors.SimpleButton();
			this.btnModifyExisting = new DevExpress.XtraEditors.SimpleButton();
			this.btnCreateNewUsingExisting = new DevExpress.XtraEditors.SimpleButton();
			this.btnCreateNewUsingNew = new DevExpress.XtraEditors.SimpleButton();
			this.SuspendLayout();
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(25, 20);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(304, 23);
			this.label2.TabIndex = 0;
			this.label2.Text = "What would you like to do?";
			// 
			// radioButton1
			// 
			this.radioButton1.Checked = true;
			this.radioButton1.Location = new System.Drawing.Point(89, 52);
			this.radioButton1.Name = "radioButton1";
			this.radioButton1.Size = new System.Drawing.Size(312, 24);
			this.radioButton1.TabIndex = 1;
			this.radioButton1.TabStop = true;
			this.radioButton1.Text = "Create new flow using NEW state";
			this.radioButton1.Visible = false;
			// 
			// radioButton2
			// 
			this.radioButton2.Location = new System.Drawing.Point(89, 84);
			this.radioButton2.Name = "radioButton2";
			this.radioButton2.Size = new System.Drawing.Size(320, 24);
			this.radioButton2.TabIndex = 2;
			this.radioButton2.Text = "Create new flow using EXISTING state";
			this.radioButton2.Visible = false;
			// 
			// radioButton3
			// 
			this.radioButton3.Location = new System.Drawing.Point(89, 180);
			this.radioButton3.Name = "radioButton3";
			this.radioButton3.Size = new System.Drawing.Size(280, 24);
			this.radioButton3.TabIndex = 4;
			this.radioButton3.Text = "Finish editing";
			this.radioButton3.Visible = false;
			// 
			// radioButton4
			// 
			this.radioButton4.Location = new System.Drawing.Point(89, 116);
			this.radioButton4.Name = "radioButton4";
			this.radioButton4.Size = new System.Drawing.Size(320, 24);
			this.radioButton4.TabIndex = 3;
			this.radioButton4.Text = "Modify existing flow";
			this.radioButton4.Visible = false;
			// 
			// radioButton5
			// 
			this.radioButton5.Location = new System.Drawing.Point(89, 148);
			this.radioButton5.Name = "radioButton5";
			this.radioButton5.Size = new System.Drawing.Size(280, 24);
			this.radioButton5.TabIndex = 5;
			this.radioButton5.Text = "Delete existing flow";
			this.radioButton5.Visible = false;
			// 
			// btnFinishEditing
			// 
			this.btnFinishEditing.Image = global::WorkflowPage.Properties.Resources._10527_edit_list;
			this.btnFinishEditing.Location = new System.Drawing.Point(89, 192);
			this.btnFinishEditing.Name = "btnFinishEditing";
			this.btnFinishEditing.Size = new System.Drawing.Size(271, 23);
			this.btnFinishEditing.TabIndex = 10;
			this.btnFinishEditing.Text = "Modify list of states";
			this.btnFinishEditing.Click += new System.EventHandler(this.btnFinishEditing_Click);
			// 
			// btnDeleteExisting
			// 
			this.btnDeleteExisting.Image = global::WorkflowPage.Properties.Resources._10527_delete;
			this.btnDeleteExisting.Location = new System.Drawing.Point(89, 142);
			this.btnDeleteExisting.Name = "btnDeleteExisting";
			this.btnDeleteExisting.Size = new System.Drawing.Size(271, 23);
			this.btnDeleteExisting.TabIndex = 9;
			this.btnDeleteExisting.Text = "Delete existing flow";
			this.btnDeleteExisting.Click += new System.EventHandler(this.btnDeleteExisting_Click);
			// 
			// btnModifyExisting
			// 
			this.btnModifyExisting.Image = global::WorkflowPage.Properties.Resources._10527_edit;
			this.btnModifyExisting.Location = new System.Drawing.Point(89, 113);
			this.btnModifyExisting.Name = "btnModifyExisting";
			this.btnModifyExisting.Size = new System.Drawing.Size(271, 23);
			this.btnModifyExisting.TabIndex = 8;
			this.btnModifyExisting.Text = "Modify existing flow";
			this.btnModifyExisting.Click += new System.EventHandler(this.btnModifyExisting_Click);
			// 
			// btnCreateNewUsingExisting
			// 
			this.btnCreateNewUsingExisting.Image = global::WorkflowPage.Properties.Resources._10527_new_using_existing;
			this.btnCreateNewUsingExisting.Location = new System.Drawing.Point(89, 84);
			this.btnCreateNewUsingExisting.Name = "btnCreateNewUsingExisting";
			this.btnCreateNewUsingExisting.Size = new System.Drawing.Size(271, 23);
			this.btnCreateNewUsingExisting.TabIndex = 7;
			this.btnCreateNewUsingExisting.Text = "Create new flow using EXISTING state";
			this.btnCreateNewUsingExisting.Click += new System.EventHandler(this.btnCreateNewUsingExisting_Click);
			// 
			// btnCreateNewUsingNew
			// 
			this.btnCreateNewUsingNew.Image = ((System.Drawing.Image)(resources.GetObject("btnCreateNewUsingNew.Image")));
			this.btnCreateNewUsingNew.Location = new System.Drawing.Point(89, 55);
			this.btnCreateNewUsingNew.Name = "btnCreateNewUsingNew";
			this.btnCreateNewUsingNew.Size = new System.Drawing.Size(271, 23);
			this.btnCreateNewUsingNew.TabIndex = 6;
			this.btnCreateNewUsingNew.Text = "Create new flow using NEW state";
			this.btnCreateNewUsingNew.Click += new System.EventHandler(this.btnCreateNewUsingNew_Click);
			// 
			// DiagramChangePage
			// 
			this.Controls.Add(this.btnFinishEditing);
			this.Controls.Add(this.btnDeleteExisting);
			this.Controls.Add(this.btnModifyExisting);
			this.Controls.Add(this.btnCreateNewUsingExisting);
			this.Controls.Add(this.btnCreateNewUsingNew);
			this.Controls.Add(this.radioButton5);
			this.Controls.Add(this.radioButton4);
			this.Controls.Add(this.radioButton3);
			this.Controls.Add(this.radioButton2);
			this.Controls.Add(this.radioButton1);
			this.Controls.Add(this.label2);
			this.Name = "DiagramChangePage";
			this.Size = new System.Drawing.Size(576, 384);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
