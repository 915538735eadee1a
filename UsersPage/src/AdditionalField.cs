/*
 * Edit controls that each bind one named column of an OutlookItem, read and written through its
 * string indexer, to a text box, a digit-filtered text box, a combo box or a check box. UserItem
 * and ColumnName must be set before Load or Save is called. Load copies the stored value into the
 * control, and Save writes the control's value back into the same item. The combo box also needs
 * JalsaRenConnection, from which it fetches its choices on each Load.
 */
using System;
using System.Windows.Forms;
using jalsaRen.Core.DataInterface;
using AdministrationPage;

namespace UsersPage
{
    interface IAdditionalField
    {
        OutlookItem UserItem { set; get; }
        string ColumnName { set; get; }

        void Load();

        void Save();
    }

    class AdditionalTextBox : TextBox, IAdditionalField
    {
        private string _ColumnName;

        private OutlookItem _UserItem;

        public string ColumnName
        {
            get { return _ColumnName; }
            set { _ColumnName = value; }
        }

        public OutlookItem UserItem
        {
            get { return _UserItem; }
            set { _UserItem = value; }
        }

        public void Save()
        {
            this.UserItem[this.ColumnName] = this.Text;
        }

        public void Load()
        {
            // The cast is 'as string', so a stored value of any other type shows as empty text.
            this.Text = this.UserItem[this.ColumnName] as string;
        }
    }

    class AdditionalNumericBox : TextBox, IAdditionalField
    {
        private string _ColumnName;

        private OutlookItem _UserItem;

        public string ColumnName
        {
            get { return _ColumnName; }
            set { _ColumnName = value; }
        }

        public OutlookItem UserItem
        {
            get { return _UserItem; }
            set { _UserItem = value; }
        }

        /// <summary>
        /// Digits, backspace (char 8) and '-' get through. Every other key, '.' included, is marked
        /// handled so it never reaches the text.
        /// </summary>
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            string str = e.KeyChar.ToString();

            if (!char.IsDigit(e.KeyChar) && e.KeyChar != (char)8 && e.KeyChar != '-')
            {
                if (e.KeyChar == '.')
                {
                    e.Handled = true;
                    return;
                }

                e.Handled = true;
            }
        }

        public void Save()
        {
            // Empty text leaves the stored value as it was. Int32.Parse throws for text the key
            // filter still allows, such as "-" or "1-2", and for numbers beyond the Int32 range.
            if (this.Text != null && this.Text.Length > 0)
            {
                this.UserItem[this.ColumnName] = Int32.Parse(this.Text);
            }
        }

        public void Load()
        {
            object val = this.UserItem[this.ColumnName];

            // A null column keeps whatever text the box already has.
            if (val != null)
            {
                this.Text = val.ToString();    
            }
        }
    }

    class AdditionalComboBox : ComboBox, IAdditionalField
    {
        private string _EnumType;

        private string _ColumnName;

        private OutlookItem _UserItem;

        private jalsaRenWSManagementStore _JalsaRenConnection;

        public string EnumType
        {
            get { return _EnumType; }
            set { _EnumType = value; }
        }

        public string ColumnName
        {
            get { return _ColumnName; }
            set { _ColumnName = value; }
        }

        public OutlookItem UserItem
        {
            get { return _UserItem; }
            set { _UserItem = value; }
        }

        public jalsaRenWSManagementStore JalsaRenConnection
        {
            get { return _JalsaRenConnection; }
            set { _JalsaRenConnection = value; }
        }

        public void Save()
        {
            if (this.Items.Count > 0 && this.SelectedIndex >= 0)
            {
                // Only ItemValue is stored; the key of the selected entry is not kept.
                this.UserItem[this.ColumnName] = ((EnumerationItem)this.Items[this.SelectedIndex]).ItemValue;    
            }
        }

        public void Load()
        {
            try
            {
                // Single quotes are doubled so the name stays inside the quoted filter value. A
                // null EnumType gives the filter Type=''.
                string enumType = this.EnumType == null ? null : this.EnumType.Replace("'", "''");
                OutlookItem[] enums = JalsaRenConnection.SearchItems("Type='" + enumType + "'", "Enums");
                Items.Clear();

                // Stays 0 when nothing matches, so the first choice is selected. With values A, B,
                // C and a stored "B", it ends as 1.
                int selectedValue = 0;
                string userEnumVal = null;

                // UserItem may be null here, which just loads the choices. Save still needs it.
                if (this.UserItem != null)
                {
                    userEnumVal = this.UserItem[this.ColumnName] as string;
                }

                foreach (OutlookItem val in enums)
                {
                    EnumerationItem item = new EnumerationItem();
                    item.ItemKey = val["ItemKey"] as string;
                    item.ItemValue = val["ItemValue"] as string;

                    this.Items.Add(item);

                    // If several entries share the value, the last one wins.
                    if (userEnumVal != null && userEnumVal == item.ItemValue)
                    {
                        selectedValue = this.Items.Count - 1;
                    }
                }

                if (this.Items.Count > 0)
                {
                    this.SelectedIndex = selectedValue;
                }
            }
            catch (Exception ex)
            {
                // Leaves the list empty on failure instead of half filled, then passes the error
                // on.
                Items.Clear();
                throw ex;
            }            
        }

        /// <summary>
        /// Holds one row of the Enums store. ToString returns ItemValue, so the combo box displays
        /// values, not keys.
        /// </summary>
        class EnumerationItem
        {
            private string _ItemKey;
            private string _ItemValue;

            public string ItemKey
            {
                get { return _ItemKey; }
                set { _ItemKey = value; }
            }

            public string ItemValue
            {
                get { return _ItemValue; }
                set { _ItemValue = value; }
            }

            public override string ToString()
            {
                return this._ItemValue;
            }
        }
    }

    class AdditionalCheckBox : CheckBox, IAdditionalField
    {
        private string _ColumnName;

        private OutlookItem _UserItem;

        public string ColumnName
        {
            get { return _ColumnName; }
            set { _ColumnName = value; }
        }

        public OutlookItem UserItem
        {
            get { return _UserItem; }
            set { _UserItem = value; }
        }

        public void Save()
        {
            this.UserItem[this.ColumnName] = this.Checked;
        }

        public void Load()
        {
            object val = this.UserItem[this.ColumnName];

            if (val != null)
            {
                // The column must hold a boxed Boolean, or this cast throws. A null keeps the
                // current check state.
                this.Checked = (Boolean)val;
            }
        }
    }
}
