/*
 * Holds a name and a value that the constructor sets once and that are only read afterwards. Being
 * Serializable, it serializes only when the stored value also can.
 */
using System;

namespace jalsaRen.Core.GUI.Forms
{
    [Serializable]
    public class CopyItemInfo
    {

        string _itemName;
        object _itemValue;

        public string ItemName
        {
            get { return _itemName; }
        }

        public object ItemValue
        {
            get { return _itemValue; }
        }

        public CopyItemInfo(string itemName, object itemValue)
        {
            _itemName = itemName;
            _itemValue = itemValue;
        }
    }
}
