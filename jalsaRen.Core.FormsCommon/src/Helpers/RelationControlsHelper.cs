/*
 * Reads an item's company or contact relation through its data provider. Each public method maps
 * the item's folder to a relation type through Relation, then maps the folder and relation type to
 * a permission key. It then reads the related value under that key, and an empty result at any
 * step ends in null. The OrRelatedTextValue variants also accept a plain string stored under the
 * key instead of an identifier, and return it through textValue.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using System;

namespace jalsaRen.Core.FormsCommon.Helpers
{
    public class RelationControlsHelper
    {
        public static Guid? GetCompanyItemIdentifier(ILinkWithNewDataProvider itemDataProvider)
        {
            var companyRelationType = Relation.GetCompanyRelationType(itemDataProvider.FolderName);
            if (string.IsNullOrEmpty(companyRelationType)) 
                return null;

            // Null when the folder has no permission key for the relation or no related item is
            // set.
            return GetRelationControlSelectedItemIdentifier(itemDataProvider, companyRelationType)?.ItemGuid;
        }

        public static Guid? GetCompanyItemIdentifierOrRelatedTextValue(ILinkWithNewDataProvider itemDataProvider, out string textValue)
        {
            // Assigned first because the out parameter must be set before the early return.
            textValue = null;
            var companyRelationType = Relation.GetCompanyRelationType(itemDataProvider.FolderName);
            if (string.IsNullOrEmpty(companyRelationType))
                return null;

            return GetItemIdentifierOrRelatedTextValue(itemDataProvider, companyRelationType, out textValue)?.ItemGuid;
        }

        public static Guid? GetContactItemIdentifier(ILinkWithNewDataProvider itemDataProvider)
        {
            var contactRelationType = Relation.GetContactRelationType(itemDataProvider.FolderName);
            if (string.IsNullOrEmpty(contactRelationType)) 
                return null;

            return GetRelationControlSelectedItemIdentifier(itemDataProvider, contactRelationType)?.ItemGuid;
        }

        public static ItemIdentificator GetContactItemIdentificatorOrRelatedTextValue(ILinkWithNewDataProvider itemDataProvider, out string textValue)
        {
            // Cleared up front for the same reason: the early return below must leave the out
            // parameter assigned.
            textValue = null;
            var contactRelationType = Relation.GetContactRelationType(itemDataProvider.FolderName);
            if (string.IsNullOrEmpty(contactRelationType))
                return null;

            ItemIdentificator identificator = GetItemIdentifierOrRelatedTextValue(itemDataProvider, contactRelationType, out textValue);
            return identificator;
        }

        private static IItemIdentificator GetRelationControlSelectedItemIdentifier(ILinkWithNewDataProvider itemDataProvider, string relationType)
        {
            var permissionKey = RelationTypeToPermissionKeyMappings.GetPermissionKey(itemDataProvider.FolderName, relationType);
            if (string.IsNullOrEmpty(permissionKey)) 
                return null;

            return itemDataProvider.GetRelatedItemIdentificator(permissionKey);
        }

        private static ItemIdentificator GetItemIdentifierOrRelatedTextValue(ILinkWithNewDataProvider itemDataProvider, string relationType, out string textValue)
        {
            var permissionKey = RelationTypeToPermissionKeyMappings.GetPermissionKey(itemDataProvider.FolderName, relationType);

            // The value's type decides the outcome. Null gives null for both outputs. A string is
            // returned as textValue with a null identifier. An ItemIdentificator is returned with
            // textValue null. Any other type throws.
            var value = itemDataProvider[permissionKey];
            switch (value)
            {
                case null:
                    textValue = null;
                    return null;
                case string strValue:
                    textValue = strValue;
                    return null;
                case ItemIdentificator identValue:
                    textValue = null;
                    return identValue;
                default:
                    throw new InvalidOperationException(GetInvalidOperationMessage(itemDataProvider, permissionKey));
            }
        }

        private static string GetInvalidOperationMessage(ILinkWithNewDataProvider itemDataProvider, string permissionKey)
        {
            // For example, this yields "ILinkWithNewDataProvider object with ItemGuid = '<guid>'
            // and FolderName = '<folder>' is giving value of unexpected data type for '<key>'
            // permission key".
            return string.Format("{0} object with ItemGuid = '{1}' and FolderName = '{2}' ", nameof(ILinkWithNewDataProvider), itemDataProvider.ItemGuid, itemDataProvider.FolderName) +
                   "is giving value of unexpected data type for '" + permissionKey + "' permission key";
        }
    }
}
