/*
 * Immutable record of one category loaded from the "Groups" folder. It is stored as a value in the
 * category caches and handed to permission checks as an IPermissionItem.
 */
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using System;

namespace jalsaRen.Core.Data
{
    public class CategoryItem : IPermissionItem, IItemIdentificator
    {
        /// <summary>
        /// Rejects a null or empty name; the guids and flags are taken as given.
        /// </summary>
        public CategoryItem(Guid itemGuid, Guid ownerGuid, string categoryName, bool isCategory, bool isOutlookCategory)
        {
            if (string.IsNullOrEmpty(categoryName))
            {
                throw new ArgumentNullException(nameof(categoryName));
            }
            ItemGuid = itemGuid;
            OwnerGuid = ownerGuid;
            CategoryName = categoryName;
            IsCategory = isCategory;
            IsOutlookCategory = isOutlookCategory;
        }

        public Guid ItemGuid
        {
            get;
            private set;
        }
        public string CategoryName
        {
            get;
            private set;
        }
        /// <summary>
        /// Fixed to "Groups", the folder every category is loaded from and saved to.
        /// </summary>
        public string FolderName
        {
            get
            {
                return "Groups";
            }
        }

        public Guid OwnerGuid
        {
            get;
            private set;
        }
        public bool IsCategory
        {
            get;
            private set;
        }
        public bool IsOutlookCategory
        {
            get;
            private set;
        }

        #region IPermissionItem Members

        /// <summary>
        /// Always false, so permission checks treat a category as an item in its own right.
        /// </summary>
        public bool IsRelation
        {
            get
            {
                return false;
            }
        }

        public RelationInfo GetRelationInfo()
        {
            throw new NotImplementedException();
        }

        #endregion
    }
}
