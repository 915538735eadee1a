/*
 * A text box bound to the FileAs field that holds the composed full name for jalsaRenNameBox. It
 * exposes the constant column names of the name parts, composes names through
 * NamingStandards.ComposeFullName, and resets its own Permission to Enabled after the base
 * initialisation. Its mandatory check also covers every part field, so a required part colors the
 * full-name box as well.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.GUI.Interfaces;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout.Utils;
using jalsaRen.Core.GUI.Common;
using System.Drawing;

namespace jalsaRen.Core.GUI
{

    /// <summary>
    /// TextBox para FullName Field
    /// </summary>
    [ToolboxItem(true)]
    [ToolboxBitmap(typeof(jalsaRenNameTextBox))]
    public class jalsaRenNameTextBox : jalsaRenTextBox
    {
        /// <summary>
        /// Obtiene los campos que conforman el nombre:
        /// <para>Prefix, FirstName, MiddleName, LastName, Suffix</para>
        /// </summary>
        private string[] NameBoxInternalFields
        {
            // Builds a new array on each read, ordered prefix, first, middle, last, suffix;
            // SetMandatoryState walks it in that order.
            get
            {
                return new[] { PrefixField, FirstNameField, MiddleNameField, LastNameField, SuffixField };
            }
        }
        #region TextBox methods

        #region Properties

        /// <summary>
        /// Obtiene un valor que indica si el TextBox puede editar su contenido
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool IsEditable
        {
            get
            {
                // Because InitUserPermissions forces Enabled, this reads true after initialisation
                // unless Permission is changed later.
                return Permission == jalsaRen.Core.Data.Permissions.ControlPermissionType.Enabled;
            }
        }

        [DefaultValue("PrefixEn")]
        [Category("jalsaRen")]
        [Browsable(true)]
        public string PrefixField
        {
            get
            {
                // Constant column names that match the FieldPrefix, FieldSuffix and other part
                // names used by jalsaRenNameBox.
                return "PrefixEn";
            }
        }

        [DefaultValue("SuffixEn")]
        [Category("jalsaRen")]
        [Browsable(true)]
        public string SuffixField
        {
            get
            {
                return "SuffixEn";
            }
        }

        [DefaultValue("FirstName")]
        [Category("jalsaRen")]
        [Browsable(true)]
        public string FirstNameField
        {
            get
            {
                return "FirstName";
            }
        }

        [DefaultValue("MiddleName")]
        [Category("jalsaRen")]
        [Browsable(true)]
        public string MiddleNameField
        {
            get
            {
                return "MiddleName";
            }
        }

        [DefaultValue("LastName")]
        [Category("jalsaRen")]
        [Browsable(true)]
        public string LastNameField
        {
            get
            {
                return "LastName";
            }
        }

        /// <summary>
        /// Obtiene el nombre de la enumeración del prefijo.
        /// <para>Por defecto es PrefixType.</para>
        /// </summary>
        [DefaultValue("PrefixType")]
        [Category("jalsaRen")]
        [Browsable(true)]
        public string PrefixEnumName
        {
            get
            {
                return "PrefixType";
            }
        }

        /// <summary>
        /// Obtiene el nombre de la enumeración del sufijo.
        /// <para>Por defecto es SuffixType.</para>
        /// </summary>
        [DefaultValue("SuffixType")]
        [Category("jalsaRen")]
        [Browsable(true)]
        public string SuffixEnumName
        {
            get
            {
                return "SuffixType";
            }
        }

        #endregion Properties

        #endregion TextBox methods

        #region Constructors
        public jalsaRenNameTextBox()
        {
            // Binds the text box to FileAs, the same key that jalsaRenNameBox.Field returns.
            Field = "FileAs";
        }

        #endregion Constructors

        /// <summary>
        /// Takes the prefix first but passes it to ComposeFullName after the three name parts;
        /// callers must keep this argument order.
        /// </summary>
        public string GetFullName(ILocalItemStore itemStore, Guid? prefix, string firstName, string middleName, string lastName, Guid? suffix)
        {
            return NamingStandards.ComposeFullName(itemStore, firstName, middleName, lastName, prefix, suffix);
        }

        #region IControlBase Members
        public override void InitUserPermissions(jalsaRen.Core.Data.OutlookItem diItem, bool isNew)
        {
            base.InitUserPermissions(diItem, isNew);
            // Overrides whatever permission the base assigned, so this text box always ends
            // initialisation as Enabled.
            this.Permission = jalsaRen.Core.Data.Permissions.ControlPermissionType.Enabled;
        }
        public override void SetControlValue(object value)
        {
            // A disabled control shows the placeholder text and leaves isChanged as it was.
            // Otherwise null becomes an empty string, and the control is marked changed even when
            // the text is the same.
            if (this.Permission == jalsaRen.Core.Data.Permissions.ControlPermissionType.Disabled) {
                this.Text = jalsaRen.Core.Data.ControlPermissions.DISABLED_CONTROL_TEXT;
            }
            else{
                this.Text = value == null ? String.Empty : value.ToString();
                this.isChanged = true;
            }
        }

        public override void SetControlValueFromString(string value)
        {
            SetControlValue(value);
        }

        /// <summary>
        /// A forced type wins; otherwise the FileAs rule applies. Only when the result is None are
        /// the part rules checked, keeping the stricter of the two each time. For example, FileAs
        /// None with FirstName Mandatory stops at FirstName as Mandatory. A forced None still runs
        /// the part checks.
        /// </summary>
        public sealed override void SetMandatoryState(jalsaRen.Core.Data.Permissions.ColumnMandatoryType? forcedMandatoryType = null)
        {
            this.MandatoryType = forcedMandatoryType ?? ControlValidationHelper.GetControlMandatoryState(this.ItemStore, OutlookItemContainer.FolderName, Field);
            if (this.MandatoryType == ColumnMandatoryType.None) {
                foreach (string fieldName in this.NameBoxInternalFields) {
                    this.MandatoryType = ColumnPermissions.GetStricterMandatoryType(this.MandatoryType, ControlValidationHelper.GetControlMandatoryState(this.ItemStore, OutlookItemContainer.FolderName, fieldName));
                    if (this.MandatoryType == ColumnMandatoryType.Mandatory) {
                        break;
                    }
                }
            }
            ControlValidationHelper.UpdateControlBackColorByMandatoryRule(this, this.ItemStore);
        }
        public override void SetControlBackColor(Color color)
        {
            // Colors the text box itself; jalsaRenNameBox forwards its own SetControlBackColor
            // here.
            this.BackColor = color;
        }
        #endregion
    }
}
