/*
 * Describes one relation to copy. Folder name, item id, item type and relation type come from
 * every constructor. The related item id and original relation data id are filled only by the
 * longer constructor.
 */
using System;

namespace jalsaRen.Core.GUI.Forms
{
    [Serializable]
    public class CopyItemRelationInfo
    {
        string _itemRelatedId;
        string _originalRelationDataId;
        string _folderName;
        string _itemId;
        string _itemType;
        string _relationType;

        /// <summary>
        /// Leaves the related item id and original relation data id null.
        /// </summary>
        public CopyItemRelationInfo(string folderName, string itemId, string itemType, string relationType)
        {
            _itemId = itemId;
            _itemType = itemType;
            _folderName = folderName;
            _relationType = relationType;
        }


        /// <summary>
        /// Chains to the four-argument constructor first, then stores the two extra ids, so every
        /// field is set once and none can change later.
        /// </summary>
        public CopyItemRelationInfo(string folderName, string itemId, string itemType, string relationType, string itemRelatedId, string originalRelationDataId)
            : this(folderName, itemId, itemType, relationType)
        {
            _itemRelatedId = itemRelatedId;
            _originalRelationDataId = originalRelationDataId;
        }

        

        public string FolderName
        {
            get { return _folderName; }
        }

        public string ItemId
        {
            get { return _itemId; }
        }

        public string ItemType
        {
            get { return _itemType; }
        }

        public string RelationType
        {
            get { return _relationType; }
        }

        public string ItemRelatedId
        {
            get { return _itemRelatedId; }
        }

        public string OriginalRelationDataId
        {
            get { return _originalRelationDataId; }
        }

        
    }
}
