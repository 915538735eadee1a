/*
 * Workflow diagram wizard form that assembles its page set from a DiagramWizardMode. It places the
 * diagram in the shared DataStore that all its pages read and write. Modes that fall through the
 * switch get the summary page as last page, plus the permissions and actions pages. The properties
 * and states modes return with a single page. The helper methods hand a chosen flow to already
 * registered pages by name. The form also relays the diagram-name change raised by the
 * additional-properties page.
 */
using System;
using System.ComponentModel;
using jalsaRen.Core.Administration.AdministrationPage;
using System.Windows.Forms;
using jalsaRen.Core.Administration.Pages.WorkflowPage.Enums;
using jalsaRen.Core.Administration.Wizard;
using jalsaRen.Core.Administration.Wizard.Models;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.WebService;

namespace jalsaRen.Core.Administration.Pages.WorkflowPage
{
	/// <summary>
	/// Summary description for DiagramWizard.
	/// </summary>
	public class DiagramWizard : WizardForm
	{
		#region Control and Declarations

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		#endregion

        #region Constructors

		[Obsolete]
        public DiagramWizard()
        {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
        }

        /// <summary>
        /// If ItemStore or the diagram is null, the constructor returns before InitializeComponent
        /// and before any page is added.
        /// </summary>
        public DiagramWizard(IAdministrationInterface administrationInterface, WorkflowDiagram diagram, DiagramWizardMode mode, bool sizableWizardForm = false)
            : base(administrationInterface)
        {
            if (administrationInterface.ItemStore == null || diagram == null)
            {
                return;
            }

            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            Icon = administrationInterface.GetCurrentModuleIcon();

            DataStore.WorkflowDiagram = diagram;

            // Only the delete, properties, states and new-flow modes set WizardMode here. The
            // others keep whatever the DataStore already holds.
            switch (mode)
            {
                case DiagramWizardMode.dwmComplete:
                    // A single status-list page, with the form widened to 690.
                    AddPage(new DiagramEditEnumPage("CreateListOfStatuses"), WizardPageType.TheOnlyPage);
                    Width = 690;
                    break;
                case DiagramWizardMode.dwmDelete:
                    DataStore.WizardMode = ChangePageActionEnum.DeleteExisting;
                    AddPage(new DiagramParentPage(), WizardPageType.FirstPage);
                    AddPage(new DiagramSelectExistingPage(), WizardPageType.NormalPage);
                    break;
                case DiagramWizardMode.dwmParentSelected:
                    AddPage(new DiagramSelectExistingPage(), WizardPageType.FirstPage);
                    AddPage(new DiagramEditNamePage(), WizardPageType.NormalPage);
                    break;
                case DiagramWizardMode.dwmChildSelected:
                    AddPage(new DiagramEditNamePage(), WizardPageType.FirstPage);
                    break;
				// Three pages are added, and here the status-list page is given the LastPage type.
				case DiagramWizardMode.dwmEditFlow:
					AddPage(new DiagramEditNamePage(), WizardPageType.NormalPage);
					AddPage(new DiagramParentPage(), WizardPageType.FirstPage);
					AddPage(new DiagramEditEnumPage("DiagramModifyListOfStatusesHeaderText"), WizardPageType.LastPage);
					break;
                case DiagramWizardMode.dwmDiagramProperties:
                    DataStore.WizardMode = ChangePageActionEnum.ModifyAdditionalProperties;
                    AddPage(GetNewDiagramModifyAdditionalPropertiesPage(), WizardPageType.TheOnlyPage);
                    // This return, like the one in dwmDiagramStates, skips the summary,
                    // permissions and action pages added after the switch.
                    return;
                case DiagramWizardMode.dwmDiagramStates:
                    DataStore.WizardMode = ChangePageActionEnum.ModifyList;
                    AddPage(new DiagramEditEnumPage("DiagramModifyListOfStatusesHeaderText"), WizardPageType.TheOnlyPage);
                    FormBorderStyle = FormBorderStyle.Sizable;
                    Width = 690;
                    return;
                case DiagramWizardMode.dwmNewFlow:
                    DataStore.WizardMode = ChangePageActionEnum.CreateNewFlow;
                    AddPage(new DiagramParentPage(), WizardPageType.FirstPage);
                    AddPage(new DiagramEditNamePage(), WizardPageType.NormalPage);
                    break;
                default:
                    // An unhandled mode throws ArgumentException.
                    throw new ArgumentException("Unknown DiagramWizard mode " + mode);
            }

            // The summary page gets the item store as the connection it commits through.
            DiagramSummaryPage finalPage = new DiagramSummaryPage(administrationInterface.ItemStore);
            AddPage(finalPage, WizardPageType.LastPage);

            // These three pages are added in every mode that reaches this point, after the summary
            // page.
            AddPage(new DiagramPermissionsIntoPage(), WizardPageType.NormalPage);
            AddPage(new DiagramActionsPage(), WizardPageType.NormalPage);
            AddPage(new DiagramActionsAfterPage(), WizardPageType.NormalPage);
        }
        #endregion

		#region Helper Methods

        /// <summary>
        /// Forwards the flow only when one is given and a parent page was registered. Modes without
        /// DiagramParentPage ignore the call.
        /// </summary>
        public void LoadSelectedFlow(FlowItem flowStateItem, bool delete)
        {
            if (flowStateItem != null)
            {
                if (workflowPages.ContainsKey("DiagramParentPage"))
                {
                    ((DiagramParentPage)workflowPages["DiagramParentPage"]).LoadSelectedFlow(flowStateItem, delete);
                }
            }
        }

        /// <summary>
        /// Loads the flow into the permissions page and makes that page current. It then switches
        /// to ModifyExisting and hands the same flow to the parent page, with delete set to false.
        /// </summary>
        public void LoadFlowForPermissionsPage(FlowItem flowStateItem)
        {
            if (flowStateItem != null)
            {
                if (workflowPages.ContainsKey("DiagramPermissionsIntoPage"))
                {
                    ((DiagramPermissionsIntoPage)workflowPages["DiagramPermissionsIntoPage"]).LoadFlow(flowStateItem);
                    CurrentPage = workflowPages["DiagramPermissionsIntoPage"];
                    DataStore.WizardMode = ChangePageActionEnum.ModifyExisting;
                    LoadSelectedFlow(flowStateItem, false);
                }
            }
        }
		#endregion

		#region Event Handling

        /// <summary>
        /// Raised with the new name when the additional-properties page reports that the diagram
        /// name changed.
        /// </summary>
        internal delegate void DiagramNameChangedEventHandler(string newName);
        internal event DiagramNameChangedEventHandler DiagramNameChanged;

		private DiagramModifyAdditionalProperties GetNewDiagramModifyAdditionalPropertiesPage()
		{
			DiagramModifyAdditionalProperties danp = new DiagramModifyAdditionalProperties();
			// The event is wired here, at creation, so every properties page built through this
			// method relays name changes.
			danp.DiagramNameChanged += diagramModifyAdditionalPropertiesPage_DiagramNameChanged;

			return danp;
		}
      
        private void diagramModifyAdditionalPropertiesPage_DiagramNameChanged(string newName)
        {
            // The null check skips the call when nobody subscribed.
            if (DiagramNameChanged != null)
			{
				DiagramNameChanged(newName);
			}
		}
		
		#endregion
		#region Dispose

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

		#endregion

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
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.ClientSize = new System.Drawing.Size(484, 415);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(496, 447);
            this.Name = "DiagramWizard";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "DiagramWizard";
            this.Translate = "DiagramWizard";
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
