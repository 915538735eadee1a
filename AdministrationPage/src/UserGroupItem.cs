/*
 * Wraps a group item for display and sorting. ToString and GroupName both return its FileAs field,
 * and CompareTo orders groups by that text. Checked is a plain flag, false at first, that only
 * callers change.
 */
using System;
using jalsaRen.Core.DataInterface;

namespace AdministrationPage
{
    /// <summary>
    /// Encapsulates representation of out outlook group item representation
    /// </summary>
    public class UserGroupItem : IComparable
    {
        private OutlookItem _Item;


        public OutlookItem Item
        {
            get { return _Item; }
        }

        public string GUID
        {
            get { return _Item.ItemID; }
        }

        public string GroupName
        {
            get { return ToString(); }
        }

        private bool _checked = false;

        public bool Checked
        {
            get { return _checked; }
            set { _checked = value; }
        }

        public override string ToString()
        {
            return _Item["FileAs"].ToString();
        }

        public UserGroupItem(OutlookItem item)
        {
            _Item = item;
        }

        #region IComparable Members

        public int CompareTo(object obj)
        {
            UserGroupItem p = obj as UserGroupItem;
            // Uses string.Compare with the current culture, so e.g. Admins sorts before Users.
            return string.Compare(this.ToString(), p.ToString());
        }

        #endregion
    }
}
