/*
 * Lists team data for the parent item: a parent in Projects shows that project's team members, a
 * parent in Users shows that user's team memberships, and any other folder throws. Opening,
 * creating and editing entries all go through a modal EFTeamForm built with the constructor's
 * parent form. Deletion first rejects the whole selection if it includes the project manager. Each
 * item may then prompt about hours allocated to the member and notify the ProjectAssignments
 * module before the member is removed from the stored team.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using DevExpress.XtraEditors;

using EFTeam;

using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Grid;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Licence;
using jalsaRen.Core.Modules;
using jalsaRen.Resources;
using DataLoadEventArgs = jalsaRen.Core.GUI.Grid.DataLoadEventArgs;
using ResourceManager = jalsaRen.Resources.ResourceManager;

namespace EFTeam.Controls
{
    public class TeamRelationDataGrid : jalsaRenRelationDataGrid
    {
        /// <summary>
        /// Identifies the add-new menu entry, whose enabled state is set in
        /// SetMenuItemStateInternal.
        /// </summary>
        private const string CREATE_NEW_MENU_ITEM_TAG = "MENU_ITEM_ADD_NEW_RELATION";

        /// <summary>
        /// Passed to every EFTeamForm this grid opens.
        /// </summary>
        private readonly IDataItemDetailForm parentForm;

        /// <summary>
        /// Instantiates <see cref="TeamRelationDataGrid"/>.
        /// </summary>
        /// <param name="parentForm">Parent form.</param>
        /// <exception cref="ArgumentNullException"><paramref name="parentForm"/> is null.</exception>
        public TeamRelationDataGrid(IDataItemDetailForm parentForm)
        {
            if (parentForm == null)
                throw new ArgumentNullException(nameof(parentForm));

            this.parentForm = parentForm;
        }

        protected override object ProvideDataInternal(DataLoadEventArgs args)
        {
            // With no parent, or a folder other than Projects or Users, there is no data source
            // and NotSupportedException is thrown.
            if (RelationGridParent != null)
            {
                if (RelationGridParent.FolderName == "Projects")
                {
                    return GetTeam(RelationGridParent.ItemGuid, RelationGridParent.ItemStore);
                }
                else if (RelationGridParent.FolderName == "Users")
                {
                    return GetUserTeamsMembership(RelationGridParent.ItemGuid, RelationGridParent.ItemStore);
                }
            }

            throw new NotSupportedException();
        }

        protected override void OpenItems(ItemIdentificator[] itemIdentificators, bool forceOpenDetail, bool forceOpenAttachment)
        {
            // Nothing opens until the parent item has been created, for parents other than
            // projects, or when no items are given; otherwise the wizard opens with those item
            // GUIDs preselected.
            if (RelationGridParent.DataItemCreated == false ||
                RelationGridParent.FolderName != "Projects" ||
                itemIdentificators.IsEmpty())
                return;

            ShowEditTeamWizard(itemIdentificators.Select(x => x.ItemGuid).ToList());
        }

        protected override void DeleteSelectedItems(bool showProgress = true)
        {
            Guid[] guidsForDeleting = GetSelectedItemIdentifiers();

            // An empty selection or a parent outside Projects goes straight to the default delete
            // without the project-manager check.
            if (guidsForDeleting.IsEmpty() || RelationGridParent.FolderName != "Projects")
            {
                base.DeleteSelectedItems(showProgress);
                return;
            }

            // The team is loaded once for the whole selection. If any selected member is its
            // project manager, the user is told and nothing is deleted, not even the other
            // selected members.
            Team project = Team.LoadFromStore(RelationGridParent.ItemGuid, RelationGridParent.ItemStore);
            foreach (Guid guidForDeleting in guidsForDeleting)
            {
                if (project.Members[guidForDeleting].IsProjectManager)
                {
                    string message = jalsaRen.Core.Resources.StaticCachedResourceStringManager.GetResourceString(typeof(Team).Assembly, "WARN_PM_REMOVING_CANCEL");
                    message = string.Format(message, project.ProjectManager.UserName);
                    MessageBoxHelper.Inform(RelationGridParent, message);
                    return;
                }
            }

            // Reached only when no selected member is the project manager.
            base.DeleteSelectedItems(showProgress);
        }

        protected override bool DeleteItem(ILocalItemStore itemStore, string tableName, Guid itemGuid, ref List<Action> actionsOnAfterDeleteItem)
        {
            // Three outcomes: null means the user has no assignment in the project and no question
            // was asked; false means the user declined and the item is kept; true means the
            // assignments module is told to remove related items before the member is removed.
            bool? canPerformOperation = CanRemoveTeamMembers(ItemStore, RelationGridParent.ItemGuid, new List<Guid>() { itemGuid });
            if (canPerformOperation.HasValue)
            {
                if (!canPerformOperation.Value)
                    return false;
                
                var props = new System.Collections.Hashtable()
                {
                    {"ItemStore", itemStore},
                    {"ParentOutlookForm", RelationGridParent },
                    {"ItemId", RelationGridParent.ItemGuid },
                    {"RelatedItemId", itemGuid }
                };

                ModuleManager.GetSupportForFunctionality("ProjectAssignments", "RemoveRelatedItems", props);
            }

            List<Guid> members = new List<Guid>
            {
                itemGuid
            };
            // The member is removed only for a non-null parent in Projects; otherwise false is
            // returned. The team is reloaded from the parent's store, not from the itemStore
            // argument.
            return RelationGridParent is { } && RelationGridParent.FolderName == "Projects" &&
                   Team.LoadFromStore(RelationGridParent.ItemGuid, RelationGridParent.ItemStore).RemoveTeamMembers(RelationGridParent.ItemStore, members);
        }

        /// <summary>
        /// NewMenuItemClick handles this entry and opens the wizard with no preselection.
        /// </summary>
        public override DevExpress.Utils.Menu.DXMenuItem CreateNewMenuItem()
        {
            return new DevExpress.Utils.Menu.DXMenuItem()
            {
                Caption = this.GetResourceString("MENU_ITEM_OPEN"),
                Image = (System.Drawing.Image) ResourceManager.Instance.GetIconAsBitmap("TeamRoles", IconSizes.Size16)
            };
        }

        /// <summary>
        /// Users parents get no open entry (null); projects get one labelled with the TeamRoles
        /// module's change-roles string.
        /// </summary>
        public override DevExpress.Utils.Menu.DXMenuItem CreateOpenMenuItem()
        {
            if (RelationGridParent.FolderName == "Users")
            {
                return null;
            }
            return new DevExpress.Utils.Menu.DXMenuItem()
            {
                Caption = RelationGridParent.FormManager.GetModuleResourceString("TeamRoles", "MENU_ITEM_CHANGE_ROLES"),
                Image = (System.Drawing.Image) ResourceManager.Instance.GetIconAsBitmap("TeamRoles", IconSizes.Size16)
            };
        }

        protected override void SetMenuItemStateInternal(object sender, MenuItemEventArgs args)
        {
            base.SetMenuItemStateInternal(sender, args);

            DevExpress.Utils.Menu.DXMenuItem menuItem = args.MenuItem;

            // The add-new entry is enabled only when the parent item exists and is editable, and
            // the store's permissions allow editing its Users field.
            if ((string)menuItem.Tag == CREATE_NEW_MENU_ITEM_TAG)
            {
                menuItem.Enabled = RelationGridParent.DataItemCreated
                                   && RelationGridParent.IsEditable()
                                   && new ControlPermissions(ItemStore).IsFieldEditable(RelationGridParent.DataItem, "Users");
            }
        }

        protected override void OpenMenuItemClick(object sender, ItemIdentificatorsEventArgs e)
        {
            ShowEditTeamWizard(GetSelectedItemIdentifiers());
        }

        protected override void NewMenuItemClick(object sender, System.EventArgs e)
        {
            ShowEditTeamWizard();
        }

        private void ShowEditTeamWizard(IList<Guid> selectedItems = null)
        {
            EFTeamForm teamForm = new EFTeamForm(ItemStore, RelationGridParent.FormManager, parentForm, selectedItems);
            teamForm.ShowDialog();
        }

        /// <summary>
        /// Supplies the data source for a Users parent.
        /// </summary>
        private IndexedDataView GetUserTeamsMembership(Guid userGuid, ILocalItemStore itemStore)
        {
            return Team.GetUserTeamsMembership(userGuid, itemStore);
        }

        /// <summary>
        /// Supplies the data source for a Projects parent.
        /// </summary>
        private IndexedDataView GetTeam(Guid projectGuid, ILocalItemStore itemStore)
        {
            return Team.LoadFromStore(projectGuid, itemStore).MembersAsDataSource3;
        }

        /// <summary>
        /// Returns null when the first user has no assignment in the project; otherwise asks a
        /// yes/no question naming the user by FileAs and returns true only for Yes. The list must
        /// hold at least one GUID.
        /// </summary>
        private bool? CanRemoveTeamMembers(ILocalItemStore itemStore, Guid projectGuid, IList<Guid> userGuids)
        {
            // it is enough to check only the first one, because we want to remove only one member at the moment
            if (Team.HasUserAssignmentInProject(itemStore, projectGuid, userGuids[0]))
            {
                var userData = itemStore.LoadItem(userGuids[0], "Users");

                string question = string.Format(this.GetResourceString("WARN_TeamMember_AllocatedHoursExist"), userData.FileAs);

                return MessageBoxHelper.Ask(question, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes;
            }

            return null;
        }
    }
}
