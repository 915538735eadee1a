/*
 * Tells whether an imported object has a relation set for a field. A field with no permission-key
 * mapping in the object's folder gives false. Otherwise the mapped relation type is checked by
 * ImportItemHelper against the store, the pending new relations, the relations to remove and the
 * item's guid.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.DataImporter.Helpers;
using jalsaRen.Core.DataImporter.Interfaces;

namespace jalsaRen.Core.GUI.Extensions
{
    public static class IImportBusinessObjectExtensions
    {
        public static bool IsRelationSet(this IImportBusinessObject instance, string fieldName)
        {
            if (!RelationTypeToPermissionKeyMappings.CheckPermissionKeyPresence(instance.FolderName, fieldName))
	        {
                return false;
	        }

            var itemStore = instance.ImportItemContainer.ItemStore;
            var newRelations = instance.ImportItemContainer.Relations;
            var relationsToRemove = instance.ImportItemContainer.RelationsToRemove;
            var relationType = RelationTypeToPermissionKeyMappings.GetRelationType(instance.FolderName, fieldName);
            
            return ImportItemHelper.IsRelationSet(itemStore, newRelations, relationsToRemove, relationType, instance.ItemGuid);
        }
    }
}
