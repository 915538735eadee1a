/*
 * Wraps a group record as a checkable list entry whose display text, and therefore its sort order,
 * comes from the record's FileAs field, while its ID comes from ItemID.
 */
using System;

namespace UsersPage
{
    public class UserGroupItem : IComparable
    {
        private jalsaRen.Core.DataInterface.OutlookItem _Item = null;
        /// <summary>
        /// Holds selection state only; it does not affect display text or sorting.
        /// </summary>
        private bool _checked = false;

        public jalsaRen.Core.DataInterface.OutlookItem Item
        {
            get
            {
                return _Item;
            }
        }

        public String GUID
        {
            get
            {
                return _Item.ItemID;
            }
        }
        public string GroupName
        {
            get
            {
                return this.ToString();
            }
        }

        public bool Checked
        {
            get
            {
                return _checked;
            }
            set
            {
                _checked = value;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UserGroupItem"/> class.
        /// </summary>
        /// <param name="item">The group item.</param>
        public UserGroupItem(jalsaRen.Core.DataInterface.OutlookItem item)
        {
            _Item = item;
        }

        public override string ToString()
        {
            // GroupName and CompareTo both reuse this text.
            return this._Item["FileAs"].ToString();
        }

        #region IComparable Members

        public int CompareTo(object obj)
        {
            UserGroupItem item = obj as UserGroupItem;
            // Expects obj to be a UserGroupItem; string.Compare is culture-sensitive, so "Admins"
            // sorts before "sales".
            return string.Compare(this.ToString(), item.ToString());
        }

        #endregion
    }
}
