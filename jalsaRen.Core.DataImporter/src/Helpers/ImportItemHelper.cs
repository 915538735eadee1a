/*
 * Tells whether an item has a relation of a given type once pending changes apply: a matching
 * added relation wins, then a matching removed one, and only otherwise are stored related
 * identifiers checked.
 */
using System.Collections.Generic;
using System.Linq;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.DataImporter.Helpers
{
    public class ImportItemHelper
    {
        public static bool IsRelationSet(ILocalItemStore itemStore, IEnumerable<UniqueRelation> addedRelations, IEnumerable<UniqueRelation> removedRelations, string relationType, System.Guid itemGuid)
        {
            if (addedRelations.Any(x => x.RelationType == relationType))
            {
                return true;
            }

            // Reached only without a matching addition; one removal of the type yields false even
            // if the store holds other relations of that type.
            if (removedRelations.Any(x => x.RelationType == relationType))
            {
                return false;
            }

            var getExistingRelationsManager = new jalsaRen.Core.Data.RelationsManager(itemStore);
            return !getExistingRelationsManager.GetRelatedItemIdentifiers(itemGuid, relationType).IsEmpty();
        }
    }
}
