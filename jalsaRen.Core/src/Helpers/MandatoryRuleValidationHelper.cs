/*
 * Checks that no other item in the same folder of a local item store holds a given field value, by
 * counting rows whose primary key differs from the item's GUID and whose field equals the value.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Helpers
{
    public class MandatoryRuleValidationHelper
    {
        public static bool CheckIfValueIsUnique(ILocalItemStore itemStore, IItemIdentificator itemIdentificator, 
            string fieldName, object value)
        {
            // Null, empty or default values are always reported as not unique.
            if (value.IsNullOrEmptyOrDefault())
            {
                return false;
            }

            string whereCondition = itemStore.GetPrimaryKeyColumnName() + " <> @ItemGUID AND " + fieldName + " = @Value";

            DbQueryParameter[] parameters = new DbQueryParameter[] {
                new DbQueryParameter("@ItemGUID", itemIdentificator.ItemGuid),
                new DbQueryParameter("@Value", value),
            };

            return itemStore.CountItems(whereCondition, itemIdentificator.FolderName, parameters) == 0;
        }
    }
}
