/*
 * Serializable holder that identifies an item by parent id and item id, both fixed at
 * construction, with an owner id that stays null until set.
 */
using System;

namespace jalsaRen.Core
{
    [Serializable]
    public class jalsaRenItem
    {
        private string _parentId;
        private string _itemId;
        private string _ownerId;

        public string ParentId
        {
            get { return _parentId; }
        }

        public string ItemId
        {
            get { return _itemId; }
        }

        public string OwnerId
        {
            get { return _ownerId; }
            set { _ownerId = value; }
        }

        public jalsaRenItem(string parentId, string itemId)
        {
            _parentId = parentId;
            _itemId = itemId;
        }
    }
}
