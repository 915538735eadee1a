/*
 * Copy rules that allow a relation only when AdditionalFieldsManager.IsAdditionalFieldRelationType
 * accepts its relation type. The related table name plays no part.
 */
using jalsaRen.Core.Data;

namespace jalsaRen.Core.Xml.ItemOperations
{
    public class CopyOnlyAdditionalFieldRelationsRules : CopyItemRules
    {
        public override bool CanCopyRelation(string relatedTable, string relationType)
        {
            if (AdditionalFieldsManager.IsAdditionalFieldRelationType(relationType))
            {
                return true;
            }
        
            return false;
        }
    }
}
