/*
 * Wraps an Action for display in a list box: ToString shows the action's Name, or its Type when
 * the name is null or empty.
 */
using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Common.RepositoryItems;
using jalsaRen.Core.Xml.Actions;
using System.Windows.Forms;

namespace jalsaRen.Core.Administration.Pages.WorkflowPage.Controls
{
    public class ActionsListBoxItem{

        public Action Action { get; private set; }

        public ActionsListBoxItem(Action action) 
        {
            this.Action = action;
        }

        public override string ToString()
        {
            if (!string.IsNullOrEmpty(Action.Name)) return Action.Name;
            return Action.Type;
        }
    }
}
