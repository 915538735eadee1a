/*
 * Extends the DevExpress lookup editor so that it binds to one field of an Outlook data item and
 * can fill its list from a named enumeration. The host sets ItemStore, ParentOutlookForm and
 * Field, then calls InitUserPermissions, which gets the field's permission and locks or disables
 * the editor. LoadItem then reloads the list when EnumType is set and selects the stored value or
 * DefaultValue. SaveItem writes the selected key back to the same field unless the permission
 * forbids it.
 */
using System;
using System.Drawing;
using System.ComponentModel;

using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.DataInterface;
using jalsaRen.Core.OutlookAccess;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors;
using jalsaRen.Core.Enums;
using OutlookItem = jalsaRen.Core.Data.OutlookItem;

namespace jalsaRen.Core.GUI
{
    [ToolboxItem(true)]
    [ToolboxBitmap(typeof(jalsaRenLookUpEdit))]
    public class jalsaRenLookUpEdit: LookUpEdit
    {
        #region Member variables

        /// <summary>
        /// Holds the enum's zero value until InitUserPermissions sets it. LoadItem and SaveItem
        /// check it before doing anything else.
        /// </summary>
        protected ControlPermissionType permission;

        private ILocalItemStore _ItemStore;

        private OutlookForm _ParentOutlookForm;

        private string _Field;

        private bool _IsChanged;

        private string _LabelResourceKey;

        /// <summary>
        /// Used by LoadItem only when the item's field is null or empty.
        /// </summary>
        private string _DefaultValue;

        #endregion Member variables

        #region Constructor

        /// <summary>
        /// Entries in any data source must expose Key and Text members: Text is displayed and Key
        /// becomes EditValue. A blank NullText makes an empty selection show nothing.
        /// </summary>
        public jalsaRenLookUpEdit()
        {
            base.Properties.Columns.Clear();
            base.Properties.DropDownRows = 10;
            base.Properties.DisplayMember = "Text";
            base.Properties.ValueMember = "Key";
            base.Properties.NullText = "";
        }

        #endregion Constructor

        #region Properties

        [System.ComponentModel.Browsable(false), System.ComponentModel.DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ControlPermissionType Permission
        {
            get
            {
                return permission;
            }
        }

        [System.ComponentModel.Browsable(false)]
        public ILocalItemStore ItemStore
        {
            get { return _ItemStore; }
            set { _ItemStore = value; }
        }

        [System.ComponentModel.Browsable(false)]
        public OutlookForm ParentOutlookForm
        {
            get { return _ParentOutlookForm; }
            set { _ParentOutlookForm = value; }
        }

        [Category("jalsaRen"), Browsable(true), Description("Data field name")]
        public string Field
        {
            get { return _Field; }
            set { _Field = value; }
        }

        #endregion Properties
        
        #region Member functions

        public void OnParentOutlookFormChanged()
        {}

        [Browsable(false)]
        public bool IsChanged
        {
            get { return _IsChanged; }
        }

        [Browsable(true), Category("jalsaRen"), Description("Name of the resource that contains name of the control")]
        public string LabelResourceKey
        {
            get { return _LabelResourceKey; }
            set { _LabelResourceKey = value; }
        }

        [Category("jalsaRen"), Description("Default value of control"), DefaultValue(""), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string DefaultValue
        {
            get { return _DefaultValue; }
            set { _DefaultValue = value; }
        }

        /// <summary>
        /// Type name passed to LoadEnumeration. While it is null, FillItem leaves the current data
        /// source in place.
        /// </summary>
        string m_EnumType = null;
        [Category("jalsaRen"), Description("Enum type (value of column Type in table Enums)"), DefaultValue(""), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public string EnumType
        {
            get { return m_EnumType; }
            set { m_EnumType = value; }
        }
        private void FillItem()
        {
            if (m_EnumType == null) return;

            //call Enumerations.LoadEnumration
            jalsaRenEnumerations objEnumerations = new jalsaRenEnumerations();
            // Columns are cleared before the source is replaced, so that none from an earlier
            // source remain.
            base.Properties.Columns.Clear();
            base.Properties.DataSource = objEnumerations.LoadEnumeration(m_EnumType);
        }

        /// <summary>
        /// ItemStore must implement IUserLicenseLocalItemStore, and ParentOutlookForm must be set
        /// whenever Field and diItem are present; otherwise the cast or the DataItemCreated access
        /// throws. When the lookup is skipped, the permission already held is applied.
        /// </summary>
        public virtual void InitUserPermissions(OutlookItem diItem)
        {
            if(Field != null && Field.Length != 0 && diItem != null)
                permission = new ControlPermissions((jalsaRen.Core.Interfaces.IUserLicenseLocalItemStore)ItemStore).GetControlPermissionType(diItem, Field, ParentOutlookForm.DataItemCreated);

            if(Permission == ControlPermissionType.ReadOnly)
            {
                this.Properties.ReadOnly = true;
                return;
            }

            if(Permission == ControlPermissionType.Disabled)
            {
                this.Enabled = false;
            }
        }

        /// <summary>
        /// With Disabled permission it returns before loading the list or changing the selection.
        /// The stored value is assigned in string form, so a stored 3 becomes "3". When there is no
        /// stored value DefaultValue is used, and when neither exists the current selection stays.
        /// </summary>
        public void LoadItem(OutlookItem diItem)
        {
            try
            {
                if(permission == ControlPermissionType.Disabled)
                    return;

                // Runs on every load, so the enumeration list is fetched again for each item.
                FillItem();

                if (this.Field != null && this.Field != "" &&  diItem != null  && diItem[this.Field] != null && diItem[this.Field].ToString() != "")
                {
                    this.EditValue = diItem[this.Field].ToString();
                }
                else if (this.DefaultValue != null && this.DefaultValue != "")
                {
                    this.EditValue = this.DefaultValue;
                }

                _IsChanged = false;
            }
            catch (Exception e)
            {
                // Any failure, including one from the enumeration load, is logged and swallowed,
                // and the control is still marked unchanged.
                Logger.LogEntry("ComboBox selection failed:\n " + Field + "\n" + e.ToString() + "\n", LogEntryType.leError);
                _IsChanged = false;
            }
        }

        /// <summary>
        /// Returns true in every case. It writes EditValue, which holds the Key of the selected
        /// entry, into the field without converting it.
        /// </summary>
        public bool SaveItem(OutlookItem diItem)
        {
            if( permission == ControlPermissionType.Disabled || permission == ControlPermissionType.ReadOnly )
                return true;

            if(this.Field != null && this.Field != "" && diItem != null)
                diItem[this.Field] = this.EditValue;

            _IsChanged = false;
            return true;
        }

        public string GetStringValue()
        {
            // Returns the editor's displayed text, not the stored key.
            return this.Text;
        }

        #endregion Member functions
    }
}
