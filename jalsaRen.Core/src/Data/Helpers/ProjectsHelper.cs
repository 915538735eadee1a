using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using log4net;

namespace jalsaRen.Core.Data.Helpers
{
    /// <summary>
    /// Implements common <see cref="Project"/> related functionalities.
    /// </summary>
    public class ProjectsHelper : ItemWithSuperiorItemRelationsHelperBase
    {
        /// <summary>
        /// Implements common <see cref="Project"/> related functionalities.
        /// </summary>
        /// <param name="itemStore"></param>
        public ProjectsHelper(IItemStore itemStore)
            : base(itemStore, "Projects")
        {
        }

        /// <summary>
        /// Determines whether any users are assigned to this project
        /// </summary>
        /// <param name="projectGuid"></param>
        /// <returns></returns>
        public bool IsTeamDefined(Guid projectGuid)
        {
            // A project counts as having a team once at least one TEAM relation exists, whatever
            // role its members hold.
            return new RelationsManager(itemStore).GetCountRelatedItems(projectGuid, "TEAM") > 0;
        }

        /// <summary>
        /// Creates default team role(es) for the <paramref name="projectGuid"/>.
        /// </summary>
        /// <param name="projectGuid"></param>
        /// <param name="permissionsManager"></param>
        /// <param name="userGuid">If null is passed, the <see cref="IItemStore.UserGuid"/> value will be used.</param>
        /// <param name="currentUserGuid">UserGuid, who will be saved as creator. If null is passed, <paramref name="userGuid"/> will be used.</param>
        public void CreateDefaultTeam(Guid projectGuid, PermissionsManager permissionsManager, Guid? userGuid = null, Guid? currentUserGuid = null, bool throwExceptionWhenProjectManagerRoleIsMissing = true)
        {
            if (permissionsManager == null) throw new ArgumentNullException("permissionsManager");
            // Existing teams are left untouched, so calling this again never adds a second project
            // manager.
            if (IsTeamDefined(projectGuid)) return;
            // The user who becomes manager defaults to the store's current user; the recorded
            // creator defaults further down in AddUserToTeam.
            SetUserAsProjectManager(itemStore, permissionsManager, userGuid ?? itemStore.UserGuid, projectGuid, currentUserGuid, throwExceptionWhenProjectManagerRoleIsMissing);
        }

        /// <summary>
        /// Returns User GUID of the user who is assigned the PM role in the given project.
        /// </summary>
        /// <param name="projectGuid"></param>
        /// <returns></returns>
        public Guid? GetProjectManagerGuid(Guid projectGuid)
        {
            var rm = new RelationsManager(itemStore);
            var teamRelations = rm.GetRelationItems(projectGuid, "TEAM");
            // A project with no team members has no manager, so null is returned before the role
            // lookup can throw.
            if (teamRelations.IsEmpty()) { return null; }
            var projectManagerRoleGuid = new GroupsHelper(itemStore).GetProjectManagerGroup()?.ItemGuid;
            // Unlike SetUserAsProjectManager, a missing Project Manager role is always an error
            // here.
            if (!projectManagerRoleGuid.HasValue) { throw new InvalidOperationException("Project Manager role not found"); }

            // Builds one IN list over the team relations so all manager roles are fetched in a
            // single search; deleted role rows are excluded.
            var inClause = "ItemState <> " + (int)ItemState.isRemoved + " AND GroupGUID = @ProjectManagerGroupGUID AND RelationDataGUID IN (";
            var parameters =
                new List<DbQueryParameter> { new DbQueryParameter("@ProjectManagerGroupGUID", projectManagerRoleGuid) };
            foreach (var relationGuid in teamRelations.Select(x => x.GetGuid("RelationDataGUID")).Distinct())
            {
                // Parameter names follow the list size, so the first GUID becomes @Parameter1
                // because the group parameter already holds slot zero.
                var parameterName = "@Parameter" + parameters.Count;
                // A comma is needed only after the first GUID, which is when the list already
                // holds two parameters.
                inClause += (parameters.Count > 1 ? ", " : "") + parameterName;
                parameters.Add(new DbQueryParameter(parameterName, relationGuid.Value));
            }
            inClause += ")";
            var teamRoles = itemStore.SearchItems(inClause, "TeamRoles", parameters);
            if (teamRoles.IsEmpty()) { return null; }
            // A project may hold at most one manager role; more than one is treated as
            // inconsistent data rather than picking one.
            if (teamRoles.Length > 1)
            {
                throw new InvalidOperationException(string.Format("There is more than one project manager role assigned to project '{0}'", projectGuid));
            }
            // Maps the single manager role back to its team relation and returns the user on the
            // far side of it.
            var projectManager = teamRelations.FirstOrDefault(x =>
                    x.GetGuid("ItemGUID1") == projectGuid
                    && x.GetGuid("RelationDataGUID") == teamRoles.First().GetGuid("RelationDataGUID"));
            return projectManager.GetGuid("ItemGUID2");
        }

        /// <summary>
        /// Sets the given user as project manager.
        /// </summary>
        public void SetUserAsProjectManager(IItemStore itemStore, PermissionsManager permissionsManager, Guid userGuid, Guid projectGuid, Guid? currentUserGuid = null, bool throwExceptionWhenProjectManagerRoleIsMissing = false)
        {
            var projectManagerRoleGuid = new GroupsHelper(itemStore).GetProjectManagerGroup();
            // With the flag off and no role defined, the user still joins the team but gets no
            // role.
            if (projectManagerRoleGuid == null && throwExceptionWhenProjectManagerRoleIsMissing)
            {
                throw new InvalidOperationException("Project Manager role not found");
            }
            AddUserToTeam(projectGuid, userGuid, permissionsManager, projectManagerRoleGuid?.ItemGuid, currentUserGuid ?? itemStore.UserGuid);
        }

        private void AddUserToTeam(Guid projectGuid, Guid userGuid, PermissionsManager permissionsManager, Guid? roleGuid = null, Guid? currentUserGuid = null)
        {
            // With no explicit creator the added user is recorded as creator of their own
            // relation.
            if (currentUserGuid == null) currentUserGuid = userGuid;
            var relation = new UniqueRelation(projectGuid, userGuid, "Projects", "Users", currentUserGuid.Value, "TEAM");
            // The TEAM relation is saved first because the role row refers to its
            // RelationDataGuid.
            relation.SaveRelation(itemStore);
            if (!roleGuid.HasValue) return;
            // Without access to the TeamRoles module neither the role nor the SUPERVISOR relation
            // is written, leaving a plain team member.
            if (!permissionsManager.IsModuleAccessible("TeamRoles")) return;
            var workItem = new OutlookItem("TeamRoles");
            workItem["RelationDataGUID"] = relation.RelationDataGuid;
            workItem["GroupGUID"] = roleGuid.Value;
            itemStore.SaveItem(workItem);
            // Holding the manager role also makes the user a SUPERVISOR of the project.
            new UniqueRelation(projectGuid, userGuid, "Projects", "Users", currentUserGuid.Value, "SUPERVISOR").SaveRelation(itemStore);
        }

        /// <summary>
        /// Returns the GUID of the Company associated with this Project.
        /// </summary>
        /// <param name="projectGuid"></param>
        /// <returns></returns>
        public Guid? GetCustomerGuid(Guid projectGuid)
        {
            return new RelationsManager(itemStore).GetSingleRelatedItemGuid(projectGuid, "CUSTOMER", "Companies");
        }

        /// <summary>
        /// Returns the GUID of the Contact associated with this Project.
        /// </summary>
        /// <param name="projectGuid"></param>
        /// <returns></returns>
        public Guid? GetContactPersonGuid(Guid projectGuid)
        {
            return new RelationsManager(itemStore).GetSingleRelatedItemGuid(projectGuid, "CONTACTPERSON", "Contacts");
        }

        /// <summary>
        /// Determines the email address of the contact person associated with the Project whose GUID is passed in, and returns it.
        /// If the contact person could not be found/determined, it returns null instead.
        /// </summary>
        /// <param name="projectGuid"></param>
        /// <returns></returns>
        public string GetContactEmail(Guid projectGuid)
        {
            var contactPersonGuid = GetContactPersonGuid(projectGuid);
            if (!contactPersonGuid.HasValue) { return null; }
            var contact = itemStore.LoadItem(contactPersonGuid.Value, "Contacts");
            // A contact GUID can point to an item that no longer loads; that case yields null as
            // well.
            if (contact == null) { return null; }
            return ContactsHelper.GetContactEmail(contact);
        }
    }
}
