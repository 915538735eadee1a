/*
 * A wizard form whose pages depend on the DiagramWizardMode passed in. Every mode except
 * dwmEditFlow gets its own first pages plus a common tail of summary, permissions and action
 * pages; dwmEditFlow gets its own fixed list. The diagram is put into the DataStore under
 * "WorkflowDiagram", where the pages read it. The two Load methods let a caller preset a chosen
 * flow on the parent page, or open directly on the permissions page.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Wizard;

namespace WorkflowPage
{
	public class DiagramWizard : Wizard.WizardForm
	{
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Only builds the form's layout; no pages are added and no connection is passed to the
		/// base form.
		/// </summary>
		[System.Obsolete]
		public DiagramWizard()
		{
			InitializeComponent();
		}

		public DiagramWizard(AdministrationPage.jalsaRenWSManagementStore connection, WorkflowDiagram diagram, DiagramWizardMode mode)
			: base(connection)
		{
			// Without a connection or diagram the constructor stops here, so no layout is built,
			// no pages are added and the DataStore stays empty.
			if(connection == null || diagram == null) return;

			InitializeComponent();
			
			switch(mode)
			{
				// In each mode the first page added is registered as wptConditionalHistory and the
				// rest as wptLinearHistory.
				case DiagramWizardMode.dwmComplete:
				{
					DiagramChangePage chPage = new DiagramChangePage();
					chPage.WizardForm = this;
					AddPage(chPage, WizardPageType.wptConditionalHistory);
					AddPage(new DiagramParentPage(), WizardPageType.wptLinearHistory);
					AddPage(new DiagramEditNamePage(), WizardPageType.wptLinearHistory);
					AddPage(new DiagramSelectExistingPage(), WizardPageType.wptLinearHistory);
					AddPage(new DiagramEditEnumPage(), WizardPageType.wptLinearHistory);
					Circular = true;
					break;
				}
				case DiagramWizardMode.dwmDelete:
					AddPage(new DiagramParentPage(), WizardPageType.wptConditionalHistory);
					AddPage(new DiagramSelectExistingPage(), WizardPageType.wptLinearHistory);
					Circular = false;
					break;
				case DiagramWizardMode.dwmParentSelected:
					AddPage(new DiagramSelectExistingPage(), WizardPageType.wptConditionalHistory);
					AddPage(new DiagramEditNamePage(), WizardPageType.wptLinearHistory);
					Circular = false;
					break;
				case DiagramWizardMode.dwmChildSelected:
					AddPage(new DiagramEditNamePage(), WizardPageType.wptConditionalHistory);
					Circular = false;
					break;
				case DiagramWizardMode.dwmEditFlow:
					Circular = true;
					break;
				default:
					// Any mode value not handled above is rejected before pages or the diagram are
					// stored.
					throw new ArgumentException("Unknow DiagramWizard mode " + mode.ToString());
			}

			if(mode != DiagramWizardMode.dwmEditFlow)
			{
				// The summary page receives the connection because its Save writes to the item
				// store.
				AddPage(new DiagramSummaryPage(connection), WizardPageType.wptSummary);
				AddPage(new DiagramPermissionsIntoPage(), WizardPageType.wptLinearHistory);
				AddPage(new DiagramActionsPage(), WizardPageType.wptLinearHistory);
				AddPage(new DiagramActionsAfterPage(), WizardPageType.wptLinearHistory);
			}
			else
			{
				DiagramChangePage chPage = new DiagramChangePage();
				chPage.WizardForm = this;
				AddPage(new DiagramEditNamePage(), WizardPageType.wptLinearHistory);
				AddPage(new DiagramParentPage(), WizardPageType.wptLinearHistory);
				AddPage(chPage, WizardPageType.wptConditionalHistory);
				AddPage(new DiagramSummaryPage(connection), WizardPageType.wptSummary);
				AddPage(new DiagramPermissionsIntoPage(), WizardPageType.wptLinearHistory);
				AddPage(new DiagramActionsPage(), WizardPageType.wptLinearHistory);
				AddPage(new DiagramActionsAfterPage(), WizardPageType.wptLinearHistory);
			}
			DataStore.Add("WorkflowDiagram", diagram);
		}

		public void LoadSelectedFlow(FlowStateItem flowStateItem, bool delete)
		{
			// Applies only when the parent page is registered, which is the case in dwmComplete,
			// dwmDelete and dwmEditFlow.
			if(flowStateItem != null && _workflowPages.Contains("DiagramParentPage"))
			{
				((DiagramParentPage)_workflowPages["DiagramParentPage"]).SelectedFlowItem = flowStateItem;
				((DiagramParentPage)_workflowPages["DiagramParentPage"]).DeleteFlow = delete;
			}
		}
		public void LoadFlowForPermissionsPage(FlowStateItem flowStateItem)
		{
			if(flowStateItem != null && _workflowPages.Contains("DiagramPermissionsIntoPage"))
			{
				((DiagramPermissionsIntoPage)_workflowPages["DiagramPermissionsIntoPage"]).LoadFlow(flowStateItem);
				// Opens on the permissions page in modify mode and fills the history with the
				// change, parent and name pages. The flow is then also preset on the parent page.
				CurrentPage = (Wizard.WizardPage)_workflowPages["DiagramPermissionsIntoPage"];
				AddToStore("WizardMode","ModifyExisting");
				LoadHistoryPages(new Wizard.WizardPage[] {(Wizard.WizardPage)_workflowPages["DiagramChange"],(Wizard.WizardPage)_workflowPages["DiagramParentPage"],(Wizard.WizardPage)_workflowPages["DiagramEditNamePage"]});
				LoadSelectedFlow(flowStateItem,false);
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DiagramWizard));
			this.SuspendLayout();
			// 
			// DiagramWizard
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 14);
			this.ClientSize = new System.Drawing.Size(484, 408);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "DiagramWizard";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Workflow diagram wizard";
			this.ResumeLayout(false);

		}
		#endregion
	}
	/// <summary>
	/// Pomocna trida pro jednotlive flow - zjednodusuje praci s nimi
	/// </summary>
	public class ExistingStateItem
	{
		/// <summary>
		/// Wraps a state item; Name and ToString return its ItemID, and return null when no item
		/// was given.
		/// </summary>
		private jalsaRen.Core.DataInterface.OutlookItem _Data;

		public ExistingStateItem(jalsaRen.Core.DataInterface.OutlookItem olItem)
		{
			_Data = olItem;
		}

		public string Name
		{
			get 
			{ 
				if(Data != null)
					return Data.ItemID;
				else
					return null;
			}
		}

		public jalsaRen.Core.DataInterface.OutlookItem Data
		{
			get
			{
				return _Data;
			}
		}

		public override string ToString(){return Name;}
	}
}
