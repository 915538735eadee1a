/*
 * Sets up a wizard that either creates a workflow action or edits an existing one. A null action
 * gives create mode: a selection page, one page for each of eight action types, and a summary
 * page. An existing action is put in the shared store under "Action", and only the page matching
 * its type is added. That page and the selection page are preloaded, and the wizard moves past the
 * selection page. Both modes end with ActionSummaryPage as the finish page, and it reads the same
 * store entry.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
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
using AdministrationPage;

using Wizard;

using Action = jalsaRen.Core.Xml.Actions.Action;

namespace WorkflowPage
{
	public class ActionWizard : WizardForm
	{
		#region Private Members

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		#endregion

		#region Constructors

		/// <summary>
		/// Lays out the form only. It adds no pages and passes no connection to the base wizard.
		/// </summary>
		[Obsolete]
		public ActionWizard()
		{
			InitializeComponent();
		}

		public ActionWizard(jalsaRenWSManagementStore connection, 
				Action action)
			: base(connection)
		{
			// A null connection returns before InitializeComponent, so the form gets no pages, no
			// size and no designer title.
			if (connection == null)
				return;
			
			InitializeComponent();
			//
			// Add pages
			//
			bool bWizardMode = (action == null);

			WizardPage pageAction = new ActionSelectPage(bWizardMode);
			AddPage(pageAction, WizardPageType.Welcome);
			
			if (bWizardMode)
			{

				// General action wizard mode
				AddPage(new ActionJournalEntryPage(), WizardPageType.Regular);
				AddPage(new ActionRelationPage(), WizardPageType.Regular);
				AddPage(new ActionDbFieldPage(), WizardPageType.Regular);
				AddPage(new ActionSendMailPage(), WizardPageType.Regular);
				AddPage(new ActionAreEqualPage(), WizardPageType.Regular);
				AddPage(new ActionLockItemPage(), WizardPageType.Regular);
				AddPage(new ActionCreateTaskPage(), WizardPageType.Regular);
				AddPage(new ActionSetItemOwner(), WizardPageType.Regular);

			}
			else
			{
				// Edit action wizard mode
				AddToStore("Action", action);

				WizardPage pageSpecific = null;

				// An unmatched type leaves pageSpecific null, so the wizard holds only the
				// selection and summary pages.
				switch (action.Type)
				{
					case "WriteJournalEntry":
						pageSpecific = new ActionJournalEntryPage();
						break;

					case "CheckPresenceOfRelation":
						pageSpecific = new ActionRelationPage();
						break;

					case "DatabaseFieldIsNotEmpty":
						pageSpecific = new ActionDbFieldPage();
						break;

					case "SendEmail":
						pageSpecific = new ActionSendMailPage();
						break;

					case "AreEqual":
						pageSpecific = new ActionAreEqualPage();
						break;
					
					case "LockItem":
						pageSpecific = new ActionLockItemPage();
						break;
					
					case "SetItemOwner":
						pageSpecific = new ActionSetItemOwner();
						break;

					case "CreateTask":
						pageSpecific = new ActionCreateTaskPage();
						break;

				}

				if (pageSpecific != null)
				{
					// The title is captured here and put back after MoveNextPage, so any title
					// change from adding or moving pages does not last.
					string strTitle = this.Text;
					AddPage(pageSpecific, WizardPageType.Regular);
					pageSpecific.Init();
					pageSpecific.Load();
					pageAction.Load();
					// CurrentPage must be the selection page before MoveNextPage, so the move
					// starts there and lands on the type page just added.
					CurrentPage = pageAction;
					MoveNextPage();
					this.Text = strTitle;
				}
			}

			// Added last in both modes, so it follows every other page.
			AddPage(new ActionSummaryPage(), WizardPageType.Finish);
		}

		#endregion

		#region Dispose

		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ActionWizard));
			this.SuspendLayout();
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.ClientSize = new System.Drawing.Size(484, 408);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "ActionWizard";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Workflow action wizard";
			this.ResumeLayout(false);

		}
		#endregion
	}
}
