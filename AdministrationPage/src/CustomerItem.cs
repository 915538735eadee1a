/*
 * Gives a customer record typed access to a generic item's named columns: Name, UserName, Email
 * and Phone read and write the base indexer under the column names "LastName", "UserName",
 * "Email1Address" and "MobilePhoneNumber". NumberOfUsers, ExpireDate and Checked live only in
 * fields of this object and are not stored as columns. FromOutlookItem turns any loaded
 * OutlookItem into a CustomerItem by copying its columns.
 */
using System;
using jalsaRen.Core.DataInterface;

namespace AdministrationPage
{
    public class CustomerItem : OutlookItem
    {
        /// <summary>
        /// Written into the "ParentID" column by the parameterless constructor.
        /// </summary>
        public static readonly string PARENT_ID = "Users";
        public static readonly string GROUP_NAME = "jalsaRen Customers";

        #region Column properties
        
        /// <summary>
        /// Name maps to the "LastName" column, so ToString and anything displaying this item show
        /// that column.
        /// </summary>
        public string Name { get { return (string)this["LastName"]; } set { this["LastName"] = value; } }
        public string UserName { get { return (string)this["UserName"]; } set { this["UserName"] = value; } }
        public string Email { get { return (string)this["Email1Address"]; } set { this["Email1Address"] = value; } }
        public string Phone { get { return (string)this["MobilePhoneNumber"]; } set { this["MobilePhoneNumber"] = value; } }
        #endregion

        /// <summary>
        /// Held only in memory, so FromOutlookItem never fills it and column-based storage never
        /// sees it.
        /// </summary>
        private int _numberOfUsers;
        public int NumberOfUsers { get { return _numberOfUsers; } set { _numberOfUsers = value; } }

        private DateTime _expireDate;
        public DateTime ExpireDate { get { return _expireDate; } set { _expireDate = value; } }

        private bool _checked;
        public bool Checked { get { return _checked; } set { _checked = value; } }

        public CustomerItem()
		{
            this["ParentID"] = PARENT_ID;
		}
		public CustomerItem(string ItemID) : base(ItemID)
		{
			
		}

        /// <summary>
        /// Chains to the base default constructor, not to this class's parameterless one, so
        /// "ParentID" is not set here.
        /// </summary>
        public CustomerItem(string name, string email, string phone, string password)
        {
            this.Name = name;
            this.Email = email;
            this.Phone = phone;
            this["Server_Password"] = password;
        }

		/// <summary>
		/// The copy keeps the source's ItemID and copies every column by name, "ParentID" included
		/// if the source has it.
		/// </summary>
		public static CustomerItem FromOutlookItem(OutlookItem oi)
		{
			CustomerItem si = new CustomerItem(oi.ItemID);

			foreach (string columnName in oi.ColumnNames)
			{
				si[columnName] = oi[columnName];
			}

			return si;
        }

        public override string ToString()
        {
            return this.Name;
        }
    }
}
