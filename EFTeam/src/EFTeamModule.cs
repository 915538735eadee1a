namespace EFTeam
{
    using EFTeam.Controls;
    using jalsaRen.Core.Data;
    using jalsaRen.Core.Extensions;
    using jalsaRen.Core.GUI.Base;
    using jalsaRen.Core.GUI.Enums;
    using jalsaRen.Core.GUI.Forms;
    using jalsaRen.Core.GUI.Grid;
    using jalsaRen.Core.GUI.Interfaces;
    using jalsaRen.Core.GUI.Modules;
    using jalsaRen.Core.Interfaces;
    using jalsaRen.Core.Modules;
    using jalsaRen.Core.Modules.Interfaces;
    using jalsaRen.Core.Xml.Base;
    using jalsaRen.Core.Xml.TableDefinition;
    using System;
    using System.Collections;
    using System.Linq;
    using RelationItem = jalsaRen.Core.Xml.Base.RelationItem;

    /// <summary>
    /// Represents Core module for teams.
    /// </summary>
    public class EFTeamModule : FormModuleBase, IFormModule
    {
        /// <summary>
        /// Get <see cref="ItemDetailContainerBase"/> for classic layout. Not supported by this module.
        /// </summary>
        protected override ItemDetailContainerBase ClassicItemDetailLayoutLayer => throw new NotImplementedException();

        /// <summary>
        /// Get <see cref="ItemDetailContainerBase"/> for modern layout. Not supported by this module.
        /// </summary>
        protected override ItemDetailContainerBase ModernItemDetailLayoutLayer => throw new NotImplementedException();

        /// <summary>
        /// Create and return instance of <see cref="ModuleInformation"/>
        /// </summary>
        /// <returns>Return instance of <see cref="ModuleInformation"/></returns>
        protected override ModuleInformation CreateModuleInformation()
        {
            return new ModuleInformation()
            {
                Folder = "TeamRoles",
                Name = "EFTeam",
                TableDefinitionFileName = "TeamRoles.xml",
            };
        }

        /// <summary>
        /// This method must be implemented BECAUSE OF IFormModule interface
        /// </summary>
        /// <exception cref="NotImplementedException"></exception>
        public OutlookForm CreateForm(IUserLicenseLocalItemStore itemStore, IFormManager formManager, Hashtable parameters = null, Guid? itemGuid = null, bool isPrintOnly = false)
        {
            // Creation of TeamCreateMemberWizard is in the custom relation data grid -> TeamRelationDataGrid
            throw new NotImplementedException("Create team module form should be handled in custom relation data grid.");
        }


        /// <summary>
        /// Return an object that should be used as support for functionality call of requested name.
        /// </summary>
        /// <param name="name">Name of requested functionality.</param>
        /// <param name="parameters">Optional parameters.</param>
        /// <returns>Object that provides functionality.</returns>
        public object GetSupportForFunctionality(string name, Hashtable parameters)
        {
            // Unknown functionality names return null rather than throwing, so callers must handle
            // a null result.
            switch (name)
            {
                case "ShowEditTeamWizard":
                    return this.ShowEditTeamWizard(parameters);

                case "RemoveRelatedItems":
                    return this.RemoveRelatedItems(parameters);

                case "CopyTeamMemberRoles":
                    return this.CopyTeamMemberRoles(parameters);

                case "GetRelatedRecordsCount":
                    return this.GetRelatedRecordsCount(parameters);

                // Team records are never copied as ordinary records; member roles are copied
                // through CopyTeamMemberRoles instead.
                case "CanCopyRecord":
                    return false;
            }

            return null;
        }

        /// <summary>
        /// Executes requested functionality.
        /// </summary>
        /// <param name="name">Name of requested functionality.</param>
        /// <param name="parameters">Optional parameters.</param>
        /// <returns>Bool value if functionality was executed.</returns>
        public bool ExecuteFunctionality(string name, Hashtable parameters) => false;

        /// <summary>
        /// Every relation grid of this module is the team grid, whatever relation item or table
        /// view is passed.
        /// </summary>
        protected override jalsaRenRelationDataGrid CreateRelationGridInternal(IDataItemDetailForm parentForm, RelationItem relationItem, TableView tableView) => new TeamRelationDataGrid(parentForm);

        /// <summary>
        /// Copy Project Roles for team members from Originals Team to New Team
        /// </summary>
        /// <param name="parameters">Action with Original and New guid</param>
        private bool CopyTeamMemberRoles(Hashtable parameters)
        {
            if (parameters == null)
            {
                throw new ArgumentNullException(nameof(parameters));
            }
            if (!parameters.Contains("ItemStore"))
            {
                throw new ArgumentException("ItemStore not specified", nameof(parameters));
            }
            if (!parameters.Contains("OriginalItemId"))
            {
                throw new ArgumentException("OriginalItemId not specified", nameof(parameters));
            }
            if (!parameters.Contains("NewItemId"))
            {
                throw new ArgumentException("NewItemId not specified", nameof(parameters));
            }
            // Both ids must be boxed Guid values; any other type makes the cast throw
            // InvalidCastException.
            Guid originalGuid = (Guid)parameters["OriginalItemId"];
            Guid newGuid = (Guid)parameters["NewItemId"];

            // A store of the wrong type becomes null here and fails later inside RelationsManager
            // or LoadFromStore.
            IUserLicenseLocalItemStore itemStore = parameters["ItemStore"] as IUserLicenseLocalItemStore;
            ItemVersion[] usersTeams = new RelationsManager(itemStore).GetRelatedItemVersions(originalGuid, "Users", "TEAM");
            // False means the original team has no related users, so nothing was copied.
            if (usersTeams.IsEmpty())
            {
                return false;
            }
            foreach (var versionData in usersTeams)
            {
                // Both teams are reloaded per member, so each iteration sees roles saved by the
                // previous UpdateStore.
                Guid teamMemberGuid = versionData.ItemGuid;
                Team copyTeam = Team.LoadFromStore(originalGuid, itemStore);
                Team newTeam = Team.LoadFromStore(newGuid, itemStore);
                // Check that user has role

                bool containsMember = copyTeam.Members.ContainsKey(teamMemberGuid);
                // Roles are copied only for users who already belong to the new team and hold at
                // least one role in the original; other members are skipped.
                if (containsMember && copyTeam.Members[teamMemberGuid].Roles.Count > 0 && newTeam.Members.ContainsKey(teamMemberGuid))
                {
                    Team.TeamMember member = copyTeam.Members[teamMemberGuid];
                    Team.TeamMember function = newTeam.Members[teamMemberGuid];
                    foreach (var item in member.Roles.Values)
                    {
                        // Passing true for each copied role; saving happens once per member after
                        // all roles are added.
                        function.AddRole(item.RoleGuid, true);
                    }
                    newTeam.UpdateStore(itemStore);
                }
            }
            // True is returned whenever the original had related users, even if no member
            // qualified for copying.
            return true;
        }

        /// <summary>
        /// Get count of records which has a join to another table
        /// </summary>
        /// <param name="parameters">Parameters of data</param>
        /// <returns>Count of joined records</returns>
        private int GetRelatedRecordsCount(Hashtable parameters)
        {
            // A missing or wrong-typed ParentOutlookForm gives null here and a
            // NullReferenceException on the next line.
            IRelationGridParent parent = parameters["ParentOutlookForm"] as IRelationGridParent;

            // Counts depend on which side the grid sits on: teams of a project, or team
            // memberships of a user.
            return parent.FolderName switch
            {
                "Projects" => Team.GetTeamCount(parent.ItemGuid, parent.ItemStore),
                "Users" => Team.GetUserTeamsMembershipCount(parent.ItemGuid, parent.ItemStore),
                _ => throw new InvalidOperationException("'" + parent.FolderName + " is unsupported folder name'"),
            };
        }

        /// <summary>
        /// Removes Related configuration items 
        /// </summary>
        /// <param name="parameters">Item store, folder name and guid of the item to be deleted.</param>
        /// <returns>True if action was successful</returns>
        private bool RemoveRelatedItems(Hashtable parameters)
        {
            var itemStore = (IUserLicenseLocalItemStore)parameters["ItemStore"];
            var folderName = (string)parameters["FolderName"];
            // ItemId must be present and a Guid; a missing key makes this unboxing throw.
            var itemGuid = (Guid)parameters["ItemId"];
            // Only project deletions remove a team; any other folder is ignored and reported as
            // false.
            if (folderName == null || !folderName.Equals("Projects"))
            {
                return false;
            }

            Team.DeleteFromStore(itemGuid, itemStore);
            return true;
        }

        /// <summary>
        /// Create a new instance of <see cref="EFTeamForm"/>
        /// </summary>
        /// <param name="parameters">Parameters for creation of <see cref="EFTeamForm"/></param>
        /// <returns>New instance of <see cref="EFTeamForm"/></returns>
        /// <exception cref="ArgumentNullException">Parameters are null</exception>
        /// <exception cref="ArgumentException">Doesn't contain required parameter</exception>
        /// <exception cref="InvalidOperationException">Value has wrong type</exception>
        private EFTeamForm ShowEditTeamWizard(Hashtable parameters)
        {
            if (parameters == null)
            {
                throw new ArgumentNullException(nameof(parameters));
            }
            // Hashtable.ContainsKey behaves the same as Contains used in CopyTeamMemberRoles.
            if (!parameters.ContainsKey("ParentOutlookForm"))
            {
                throw new ArgumentException("ParentOutlookForm not specified", nameof(parameters));
            }

            IDataItemDetailForm container = parameters["ParentOutlookForm"] as IDataItemDetailForm;
            if (container is null)
            {
                throw new InvalidOperationException($"ParentOutlookForm should implement {nameof(IDataItemDetailForm)} interface");
            }

            // No user filter is passed, so the wizard opens with all three steps.
            return new EFTeamForm(container.ItemStore, container.FormManager, container);
        }

        ItemDetailContainerBase IFormModule.GetItemDetailContainer(LayoutTypes layoutType)
        {
            return base.GetItemDetailContainer(layoutType);
        }

        ModuleInformation IModule.ModuleInformation { get => base.ModuleInformation; }
    }
}
