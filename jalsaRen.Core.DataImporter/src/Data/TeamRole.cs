/*
 * Assigns a role to a user on a project. It finds the existing TEAM relation between them and
 * stores a TeamRoles item pointing at that relation's data and at the role. ImportItemContainer
 * calls SaveRole last in its save sequence and throws when it returns false.
 */
using System;
using System.Linq;

using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.DataImporter.Data
{
    public class TeamRole
    {
        private readonly Guid projectGuid;

        private readonly Guid userGuid;

        private readonly Guid roleGuid;

        public TeamRole(Guid projectGuid, Guid userGuid, Guid roleGuid)
        {
            this.projectGuid = projectGuid;
            this.userGuid = userGuid;
            this.roleGuid = roleGuid;
        }

        public bool SaveRole(ILocalItemStore itemStore)
        {
            var relationsManager = new jalsaRen.Core.Data.RelationsManager(itemStore);

            // Only a relation with the project as ItemGUID1 and the user as ItemGUID2 matches. The
            // .Value calls throw if either Guid field is null.
            OutlookItem teamRelation =
                relationsManager
                    .GetRelationItems(projectGuid, "TEAM")
                    .FirstOrDefault(
                        x => x.GetGuid("ItemGUID1").Value == projectGuid && x.GetGuid("ItemGUID2").Value == userGuid);
            if (teamRelation == null)
            {
                return false;
            }

            Guid relationGuid = teamRelation.GetGuid("RelationDataGUID").Value;
            var teamRole = new OutlookItem("TeamRoles");
            teamRole["RelationDataGUID"] = relationGuid;
            teamRole["GroupGUID"] = roleGuid;
            return itemStore.SaveItem(teamRole);
        }
    }
}
