/*
 * Describes the workflow administration module: an AdministrationModule whose icon name is
 * Administration_Workflow and whose page type is WorkflowDiagrams.
 */
using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.GUI;
using System.Windows.Forms;

namespace jalsaRen.Core.Administration.Pages.WorkflowPage
{
    public class WorkflowModule : AdministrationModule
    {
        public override string ModuleIconName
        {
            get { return "Administration_Workflow"; }
        }

        public override PageTypes PageType
        {
            get { return PageTypes.WorkflowDiagrams; }
        }
    }
}
