/*
 * Imports a project's supervisor by user name and turns it into a team membership, a project
 * manager team role and a SUPERVISOR relation. ProcessField first refuses the value when the
 * TeamRoles module is license-restricted, disabled or not accessible. It then requires a non-empty
 * name, looks the user up by FileAs and hands the user's Guid to TrySetValue. SetValue loads the
 * item's existing TEAM relations once and shares them with two helpers. One adds a team relation
 * if the supervisor is not yet a member. The other replaces a project manager role held through a
 * different team relation.
 */
using jalsaRen.Core.Constants;
using System;
using System.Collections.Generic;
using System.Linq;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.DataImporter.Data;
using jalsaRen.Core.DataImporter.ImportItemResults;
using jalsaRen.Core.DataImporter.ImportServices;
using jalsaRen.Core.DataImporter.Interfaces;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Licence.Restrictions;
using jalsaRen.Core.Modules;
using IItemIdentificator = jalsaRen.Core.Interfaces.IItemIdentificator;

namespace jalsaRen.Core.DataImporter.ImportProcessors
{
    internal class SupervisorFieldProcessor : ImportProcessorBase<Guid?>
    {
        private readonly jalsaRen.Core.Data.RelationsManager relationsManager;
        /// <summary>
        /// Resolved once in the constructor and used as GroupGUID in the role query and in each new
        /// TeamRole.
        /// </summary>
        private readonly Guid projectManagerGroupGuid;

        public SupervisorFieldProcessor(IUserLicenseLocalItemStore itemStore, ProjectsFieldsProvider projectsFieldsProvider) : base(itemStore, projectsFieldsProvider.GetSupervisorField())
        {
            relationsManager = new jalsaRen.Core.Data.RelationsManager(itemStore);
            projectManagerGroupGuid = new GroupsHelper(this.itemStore).GetProjectManagerGroup().ItemGuid;
        }

        protected override void ProcessField(ImportItemContainer itemContainer, ImportFieldDefinition fieldDefinition, Action<ImportProcessFailedResultBase> onProcessOperationFailed)
        {
            string supervisorFullName = itemContainer.GetOriginalDataValue(fieldDefinition);

            // The checks run in this order, so a license restriction is reported before a missing
            // permission or a missing value.
            if(itemStore.UserLicenseHelper.IsModuleRestrictedByLoadedLicense(Tables.TeamRoles, out LicenseRestriction appliedRestriction))
            {
                onProcessOperationFailed(new FunctionalityRestrictedResult(itemContainer, fieldDefinition, appliedRestriction, "Reasons_TeamRolesRestricted"));
                return;
            }

            if(!ModulesSettings.Instance.IsEnabled(Tables.TeamRoles) || !PermissionsManager.Create(itemStore).IsModuleAccessible(Tables.TeamRoles))
            {
                onProcessOperationFailed(CreateInsufficientPermissionsResult(itemContainer, fieldDefinition));
                return;
            }

            if(string.IsNullOrEmpty(supervisorFullName))
            {
                onProcessOperationFailed(new RequiredValueIsMissingResult(itemContainer, fieldDefinition, null));
                return;
            }

            // Lookup is by exact FileAs match; when several users share the name, the first
            // returned is used.
            Guid? supervisorItemIdentificator = SearchUserItemIdentificator(supervisorFullName);

            if(!supervisorItemIdentificator.HasValue)
            {
                onProcessOperationFailed(new ValueNotFoundInTheModuleResult(itemContainer, fieldDefinition, supervisorFullName, Tables.Users));
                return;
            }

            // A Guid? with a value boxes to a plain Guid, so it reaches the Guid case of
            // TrySetValue.
            if(!TrySetValue(itemContainer, fieldDefinition, out IImportItemProcessorResult result, supervisorItemIdentificator))
            {
                onProcessOperationFailed((ImportProcessFailedResultBase)result);
            }
        }

        public override bool TrySetValue(ImportItemContainer itemContainer, ImportFieldDefinition fieldDefinition, out IImportItemProcessorResult result, object newValue = null)
        {
            // A Guid? without a value boxes to null and is reported as a missing required value.
            // Any other type, such as a Guid string, is an invalid format.
            switch(newValue)
            {
                case Guid newGuidValue:
                {
                    return SetValue(itemContainer, newGuidValue, out result);
                }

                case null:
                    result = new RequiredValueIsMissingResult(itemContainer, fieldDefinition, null);
                    return false;

                default:
                    result = CreateInvalidFormatResult(itemContainer, fieldDefinition);
                    return false;
            }
        }

        public override bool TryParseValue(string value, ImportFieldDefinition fieldDefinition, out Guid? formatedValue)
        {
            formatedValue = null;

            // Empty text is accepted as no value and leaves formatedValue null; text that is not a
            // Guid fails.
            if(string.IsNullOrEmpty(value))
            {
                return true;
            }

            if(!Utility.IsGuid(value))
            {
                return false;
            }

            formatedValue = value.ToNullableGuid();
            return true;
        }

        /// <summary>
        /// Checks both the stored team relations and those already queued on this container, so the
        /// supervisor is added to the team only once per import.
        /// </summary>
        private void CreateTeamRelationIfNotExists(ImportItemContainer importItem, OutlookItem[] teamRelations, Guid supervisorGuid)
        {
            if (teamRelations.FirstOrDefault(x => x.GetGuid("ItemGUID2") == supervisorGuid) != null)
            {
                return;
            }

            if (importItem.Relations.FirstOrDefault(x => x.ItemGuid1 == importItem.Item.ItemGuid && x.ItemGuid2 == supervisorGuid && x.RelationType == RelationTypes.TEAM) != null)
            {
                return;
            }

            var teamUniqueRelation = new UniqueRelation(importItem.Item.ItemGuid, supervisorGuid, importItem.Item.FolderName, Tables.Users, itemStore.UserGuid, RelationTypes.TEAM);
            importItem.AddRelation(teamUniqueRelation);
        }

        private void CreateProjectManagerRole(ImportItemContainer importItem, OutlookItem[] teamRelations, Guid supervisorGuid)
        {
            // With no team relations there is no existing role to replace, so the new role is
            // added directly.
            if(!teamRelations.IsEmpty())
            {
                // Example with three team relations: the loop builds RelationDataGUID IN
                // (@Parameter0,@Parameter1,@Parameter2, and the trailing comma is cut before the
                // closing parenthesis and the group condition are appended. Deleted items are
                // excluded by ItemState.
                string relationItemsUniqueIdentifiersInclude = "ItemState <> " + (int) ItemState.Deleted + " AND RelationDataGUID IN (";

                var dbQueryParameters = new List<DbQueryParameter>();
                foreach(OutlookItem teamRelation in teamRelations)
                {
                    string parameterName = string.Format("@Parameter{0}", dbQueryParameters.Count);
                    relationItemsUniqueIdentifiersInclude += parameterName + ",";
                    dbQueryParameters.Add(new DbQueryParameter(parameterName, teamRelation.GetGuid("RelationDataGUID").Value));
                }

                relationItemsUniqueIdentifiersInclude = relationItemsUniqueIdentifiersInclude.Substring(0, relationItemsUniqueIdentifiersInclude.Length - 1) + ") AND GroupGUID = @ProjectManagerRole";
                dbQueryParameters.Add(new DbQueryParameter("@ProjectManagerRole", projectManagerGroupGuid));
                var existingRelatedTeamRole = itemStore.SearchItems(relationItemsUniqueIdentifiersInclude, Tables.TeamRoles, dbQueryParameters);

                // At most one non-deleted project manager role may be tied to the item's team
                // relations; with more, the method throws rather than choosing one.
                if(existingRelatedTeamRole.Length > 1)
                {
                    throw new InvalidOperationException("There should be only one project manager role related");
                }

                if(!existingRelatedTeamRole.IsEmpty())
                {
                    Guid? teamRoleRelationDataGuid = existingRelatedTeamRole.First().GetGuid("RelationDataGUID");
                    Guid? supervisorTeamRoleRelationDataGuid = GetSupervisorTeamRelationDataGuid(teamRelations, supervisorGuid);

                    // If the existing role sits on the supervisor's own team relation, the
                    // supervisor already is project manager and nothing is added.
                    if(teamRoleRelationDataGuid == supervisorTeamRoleRelationDataGuid)
                    {
                        return;
                    }
                    // Otherwise the old role is deleted from the store at once, while the new role
                    // and relation below are only added to the container.
                    itemStore.DeleteItem(existingRelatedTeamRole.First());
                }
            }

            importItem.AddTeamRole(new TeamRole(importItem.Item.ItemGuid, supervisorGuid, projectManagerGroupGuid));
            var relation = new UniqueRelation(importItem.Item.ItemGuid, supervisorGuid, importItem.Item.FolderName, Tables.Users, itemStore.UserGuid, "SUPERVISOR");
            importItem.AddRelation(relation);
        }

        private Guid? SearchUserItemIdentificator(string userName)
        {
            const string queryFilter = "[FileAs] = @FileAs";
            var dbQueryParameters = new DbQueryParameter("@FileAs", userName);
            var searched = itemStore.SearchItemsIdentifiers(queryFilter, Tables.Users, dbQueryParameters.ConvertToArray());

            return searched.IsEmpty() ? (Guid?) null : searched.First().ItemGuid;
        }

        /// <summary>
        /// Returns null when the supervisor has no stored team relation, for example when it was
        /// only just queued on the container. Then the comparison in CreateProjectManagerRole fails
        /// and the old role is replaced.
        /// </summary>
        private Guid? GetSupervisorTeamRelationDataGuid(OutlookItem[] teamRelations, Guid supervisorGuid)
        {
            var supervisorTeamRole = teamRelations.FirstOrDefault(x => x.GetGuid("ItemGUID2") == supervisorGuid);
            return supervisorTeamRole?.GetGuid("RelationDataGUID");
        }

        private bool SetValue(ImportItemContainer itemContainer, Guid supervisorGuid, out IImportItemProcessorResult result)
        {
            // Only relations where the project is ItemGUID1 count as its team members. The same
            // array goes to both helpers, so both see the stored state before this import.
            var teamRelations = relationsManager.GetRelationItems(itemContainer.Item.ItemGuid, RelationTypes.TEAM)
                                                .Where(x => x.GetGuid("ItemGUID1") == itemContainer.Item.ItemGuid).ToArray();

            CreateTeamRelationIfNotExists(itemContainer, teamRelations, supervisorGuid);
            CreateProjectManagerRole(itemContainer, teamRelations, supervisorGuid);

            // SetValue has no failure path: it returns success or throws from the role check.
            result = CreateSuccessfulResult(itemContainer);
            return true;
        }
    }
}
