/*
 * Holds the state that wizard pages share: the mode, diagram, flow, parent and child states,
 * action item, parsed action, and the group lists to add and remove. Clear resets the mode to
 * Unknown and everything else to null, and the constructor calls it so a new store starts empty.
 */
using jalsaRen.Core.Administration.AdministrationPage;

namespace jalsaRen.Core.Administration.Wizard.Models
{
    public class DataStore
    {

        public ChangePageActionEnum WizardMode { get; set; }
        public WorkflowDiagram WorkflowDiagram { get; set; }
        public FlowItem FlowItem { get; set; }
        public StateItem ParentState { get; set; }
        public StateItem ChildState { get; set; }
        public ActionItem Actions { get; set; }
        public Xml.Actions.Action Action { get; set; }
        public GroupItem[] ToStateGroups { get; set; }
        public GroupItem[] ToStateGroupsRemove { get; set; }

        public DataStore()
        {
            Clear();
        }

        public void Clear()
        {
            WizardMode = ChangePageActionEnum.Unknown;
            WorkflowDiagram = null;
            ParentState = null;
            ChildState = null;
            FlowItem = null;
            Actions = null;
            Action = null;
            ToStateGroups = null;
            ToStateGroupsRemove = null;
        }
    }
}
