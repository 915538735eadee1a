/*
 * Shows a read-only text summary of the workflow action stored under the "Action" key of the
 * wizard's shared data store. Load writes the action's type, then appends the per-type parameter
 * lines that PrintActionInfo builds. Save stores nothing, so the page only displays.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using System.Text;
using System.Security.Principal;
using jalsaRen;
using jalsaRen.Core;
using jalsaRen.Profile;
using jalsaRen.Core.GUI;
using jalsaRen.Core.Xml.Workflows;
using jalsaRen.Core.Xml.Schema;
using jalsaRen.Core.Xml.Actions;
using jalsaRen.Core.Xml.Diagram;

using DevExpress.XtraGrid.Columns;
using DevExpress.XtraNavBar;
using DevExpress.XtraEditors;

using AdministrationPage;
using Wizard;

using Action = jalsaRen.Core.Xml.Actions.Action;

namespace WorkflowPage
{
	public class ActionSummaryPage : WizardPage
	{
		#region Private Members

		private MemoEdit txtSummary;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#endregion

		#region Constructors

		public ActionSummaryPage()
		{
			InitializeComponent();
		}

		#endregion

		#region Public Properties

		public override string PageName
		{
			get { return "ActionSummaryPage"; }
		}

		public override string HeaderText
		{
			get { return "Summary"; }
		}

		public override string WizardTitleText
		{
			get { return null; }
		}

		#endregion

		#region Public Methods

		/// <summary>
		/// Builds one " - label: value" line per parameter for four action types, and the last line
		/// of each gets an extra blank line. Any other type, such as "AreEqual" or "LockItem",
		/// falls through the switch and returns an empty string.
		/// </summary>
		public static string PrintActionInfo(Action action)
		{
			StringBuilder strSummary = new StringBuilder();

			switch (action.Type)
			{
				case "WriteJournalEntry":

					strSummary.AppendFormat(" - Journal entry title: {0}\r\n", action.JournalEntrySubject);

					// Stays null when JournalEntryType is not a key of
					// ActionJournalEntryPage.JournalTypes. AppendFormat then prints nothing after
					// the colon.
					string strJournalTypeName = null;
					if (ActionJournalEntryPage.JournalTypes.ContainsKey(action.JournalEntryType))
						strJournalTypeName = ActionJournalEntryPage.JournalTypes[action.JournalEntryType] as string;

					strSummary.AppendFormat(" - Journal entry type: {0}\r\n\r\n", strJournalTypeName);

					break;

				case "CheckPresenceOfRelation":
					
					strSummary.AppendFormat(" - Related table: {0}\r\n", action.RelatedTable);
					strSummary.AppendFormat(" - Field to be checked: {0}\r\n", action.RelatedField);
					strSummary.AppendFormat(" - Relation type: {0}\r\n", action.RelationType);
					strSummary.AppendFormat(" - Expected value: {0}\r\n\r\n", action.RelatedFieldValue);
					break;

				case "DatabaseFieldIsNotEmpty":
					
					strSummary.AppendFormat(" - Database field name: {0}\r\n\r\n", action.FieldName);
					break;

				case "SendEmail":

					strSummary.AppendFormat(" - Email template name: {0}\r\n\r\n", action.EmailBody);

					break;
			}

			return strSummary.ToString();
		}

		public override void Load()
		{
			StringBuilder strSummary = new StringBuilder();

			// Without an "Action" entry, the memo keeps its current text, which is empty from the
			// designer on first load.
			if (!DataStore.ContainsKey("Action"))
				return;
			
			Action action = (Action)DataStore["Action"];

			// For a "SendEmail" action, the result is "Action name:", " - SendEmail", a blank
			// line, "Action parameters:" and then the template line from PrintActionInfo.
			strSummary.AppendFormat("Action name: \r\n - {0}\r\n\r\n", action.Type);

			strSummary.Append("Action parameters: \r\n");
			strSummary.Append(PrintActionInfo(action));

			this.txtSummary.Text = strSummary.ToString();
		}

		/// <summary>
		/// Left empty because this page only displays data and has nothing to write back to the
		/// store.
		/// </summary>
		public override void Save()
		{
		}

		#endregion

		#region Dispose

		/// <summary>
		/// Releases designer components only on an explicit dispose, then always passes the call to
		/// the base page.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#endregion

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.txtSummary = new DevExpress.XtraEditors.MemoEdit();
			this.SuspendLayout();
			// 
			// txtSummary
			// 
			this.txtSummary.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtSummary.Location = new System.Drawing.Point(8, 8);
			this.txtSummary.Name = "txtSummary";
			this.txtSummary.Properties.ReadOnly = true;
			this.txtSummary.Properties.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtSummary.Size = new System.Drawing.Size(520, 360);
			this.txtSummary.TabIndex = 0;
			this.txtSummary.Text = "";
			// 
			// DiagramSummaryPage
			// 
			this.Controls.Add(this.txtSummary);
			this.Name = "DiagramSummaryPage";
			this.Size = new System.Drawing.Size(544, 376);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
