using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using jalsaRen.Core.DataInterface;
using AdministrationPage;
using Wizard;

namespace WorkflowPage
{
	/// <summary>
	/// Summary description for DiagramEditEnumPage.
	/// </summary>
	public class DiagramEditEnumPage : Wizard.WizardPage
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public DiagramEditEnumPage()
		{
			InitializeComponent();
		}

		#region Overrides


		/// <summary>
		/// Gets page name (unique identification).
		/// </summary>
		public override string PageName
		{
			get{ return "DiagramEditEnumPage";}
		}


		/// <summary>
		/// Text to be displayed in the wizard form header.
		/// </summary>
		public override string HeaderText
		{
			get
			{
				return "Modify list of states";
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
		/// Loads data into the form prior to displaying it from the dataStore 
		/// </summary>
		public override void Load()
		{
			// With no diagram in the store the control is left empty.
			if(DataStore.Contains("WorkflowDiagram")==false)return;

			WorkflowDiagram diagram = (WorkflowDiagram)DataStore["WorkflowDiagram"];

			// The list of states is the diagram's enum; its ID and "EnumName" pick which enum the
			// control edits.
			OutlookItem enumItem = diagram.EnumItem;

			// The connection and enum identity must be set before LoadEnum, which uses them to
			// fetch the values.
			editEnumTypeUserControl1.Connection = this.Connection;
			editEnumTypeUserControl1.EnumTypeID = enumItem.ItemID;
			editEnumTypeUserControl1.EnumName = enumItem["EnumName"].ToString();
			editEnumTypeUserControl1.LoadEnum();
		}

		/// <summary>
		/// Saves data from the form into the database;
		/// </summary>
		public override void Save()
		{}


		/// <summary>
		/// Returns the page which should follow after this page.
		/// </summary>
		/// <returns>Null if this page is the last in the chain.</returns>
		public override string NextPage()
		{
			// After the list is edited the wizard returns to the change page, which clears the
			// store and checks the flows again.
			return "DiagramChange";
		}


		/// <summary>
		/// Checks validity of the page.
		/// </summary>
		public override bool Validate()
		{
			// Moving on is allowed only when the control's save succeeds, so a failed save keeps
			// the user on this page.
			return editEnumTypeUserControl1.SaveItems();
		}
		#endregion
		#region Component Designer generated code
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private AdministrationPage.EditEnumTypeUserControl editEnumTypeUserControl1;

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing ){
				if (components != null) {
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
			this.editEnumTypeUserControl1 = new AdministrationPage.EditEnumTypeUserControl();
			this.SuspendLayout();
			// 
			// editEnumTypeUserControl1
			// 
			this.editEnumTypeUserControl1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.editEnumTypeUserControl1.Connection = null;
			this.editEnumTypeUserControl1.EnumName = null;
			this.editEnumTypeUserControl1.EnumTypeID = null;
			this.editEnumTypeUserControl1.Location = new System.Drawing.Point(0, 3);
			this.editEnumTypeUserControl1.Name = "editEnumTypeUserControl1";
			this.editEnumTypeUserControl1.Size = new System.Drawing.Size(430, 285);
			this.editEnumTypeUserControl1.SystemEnum = false;
			this.editEnumTypeUserControl1.TabIndex = 0;
			// 
			// DiagramEditEnumPage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.editEnumTypeUserControl1);
			this.Name = "DiagramEditEnumPage";
			this.Size = new System.Drawing.Size(435, 298);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
