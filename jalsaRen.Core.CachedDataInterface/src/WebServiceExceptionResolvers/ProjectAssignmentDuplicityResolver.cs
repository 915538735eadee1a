/*
 * Resolves a duplicate project assignment by deleting the ProjectAssignments item at one end of
 * the conflicting relation, together with its relations.
 */
using jalsaRen.Core.Data;
using System;

namespace jalsaRen.Core.CachedDataInterface.WebServiceExceptionResolvers
{
    internal class ProjectAssignmentDuplicityResolver : ExceptionResolverBase
    {
        public ProjectAssignmentDuplicityResolver(CachedItemStore localStore, OutlookItem localItem)
            : base(localStore, localItem)
        { }

        public override bool Resolve()
        {
            Guid remoteProjectAssignmentGuid; 

            // A child-to-parent relation holds the assignment in ItemGUID1; any other direction
            // uses ItemGUID2.
            if (Convert.ToInt32(localItem["Direction"]) == (int)jalsaRen.Core.Enums.RelationDirection.ChildToParent)
            {
                remoteProjectAssignmentGuid = (Guid)localItem["ItemGUID1"];
            }
            else
            {
                remoteProjectAssignmentGuid = (Guid)localItem["ItemGUID2"];
            }

            localStore.DeleteItemWithRelations(remoteProjectAssignmentGuid, "ProjectAssignments");

            return true;
        }
    }
}
