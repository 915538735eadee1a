/*
 * Wraps a user group record for display in lists, exposing its GUID, its FileAs name and its
 * flags, plus a Checked state held only on the wrapper. Sorting compares FileAs names.
 */
using System;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Administration.AdministrationPage
{
    public class UserGroupItem : IComparable
    {
        private OutlookItem item;

        public OutlookItem Item
        {
            get { return item; }
        }

        public Guid GroupGuid
        {
            get { return item.ItemGuid; }
        }
        
        public string GroupName
        {
            get { return ToString(); }
        }

        public bool Checked
        {
            get;
            set;
        }

        public bool IsAdmin
        {
            get
            { 
                // A missing or non-boolean IsAdmin value reads as false.
                bool? isAdmin = item["IsAdmin"] as bool?;
                return isAdmin == true;
            }
        }

        public bool IsSystem
        {
            get
            {
                // Unlike IsAdmin, this unboxing cast requires System to hold a boolean.
                bool isSystem = (bool) item["System"];
                return isSystem;
            }
        }

        public bool DisallowControlUserAssignment
        {
            get => item.GetBoolean("DisallowControlUserAssignment", false).Value;
        }
        
        public override string ToString()
        {
            return item.GetString("FileAs");
        }

        public UserGroupItem(OutlookItem item)
        {
            this.item = item;
        }

        /// <summary>
        /// Orders by FileAs with String.Compare, which is culture-sensitive; the argument is
        /// expected to be a UserGroupItem.
        /// </summary>
        public int CompareTo(object obj)
        {
            UserGroupItem UGItem = obj as UserGroupItem;

            return String.Compare(this.ToString(), UGItem.ToString());
        }
    }
}
