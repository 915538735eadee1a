using System;

using System.Collections.Generic;

using System.Linq;

using System.Data;

using System.Windows.Forms;

using System.ComponentModel;


using System.Drawing;




using DevExpress.Data;

using DevExpress.Utils;

using DevExpress.Utils.Drawing;

using DevExpress.XtraEditors;

using DevExpress.XtraEditors.Controls;

using DevExpress.XtraEditors.Repository;



using jalsaRen.Core.Data;

using jalsaRen.Core.Data.Permissions;

using jalsaRen.Core.Exceptions;

using jalsaRen.Core.Extensions;

using jalsaRen.Core.GUI.Common;

using jalsaRen.Core.GUI.Common.Editors.ClearableControls;

using jalsaRen.Core.GUI.Helpers;

using jalsaRen.Core.GUI.Interfaces;

using jalsaRen.Core.Interfaces;



namespace jalsaRen.Core.GUI

{
    /// <summary>

    /// Represents a database bound ComboBox (LookUpEdit) control that can bind to external datasource.

    /// </summary>

    [ToolboxItem(true)]

    [ToolboxBitmap(typeof(jalsaRenDbComboBox))]

    public class jalsaRenDbComboBox : ClearableLookUpEdit, IOutlookControl, IIsChanged, IPrintableTextBox, IPermissionEnabledControl

    {

        #region [====== Constructor ======]

        public jalsaRenDbComboBox()

        {

            // A single "Text" column; the Key/Text pairs come from the loader's data source.
            Properties.Columns.AddRange(new[] { new LookUpColumnInfo("Text", "Text", 20, FormatType.None, "", true, HorzAlignment.Default, ColumnSortOrder.None) });

            Properties.ShowFooter = false;

            Properties.ShowHeader = false;

            Properties.ValueMember = "Key";

            Properties.DisplayMember = "Text";

            Properties.NullText = "";



            this.CloseUp += new DevExpress.XtraEditors.Controls.CloseUpEventHandler(this.jalsaRenDbComboBox_CloseUp);

            this.EditValueChanged += new EventHandler(comboBox_EditValueChanged);



            // An empty selection is allowed, so the field may be saved as a typed null.
            this.EmptyValueAllowed = true;

        }

        #endregion



        #region [====== Properties ======]



        #region [====== Field ======]



        /// <summary>

        /// Outlook item data field name

        /// </summary>

        [Category("jalsaRen"), Description("Data field name of outlook item"), Browsable(true), DefaultValue(null)]

        public string Field { get; set; }

        #endregion



        #region [====== ValueMember ======]



        /// <summary>

        /// Value member

        /// </summary>

        [Category("jalsaRen"), Description("Value member of datasource"), Browsable(true), DefaultValue(null)]

        public string ValueMember { get; set; }

        #endregion



        #region [====== DisplayMember ======]



        /// <summary>

        /// Display member

        /// </summary>

        [Category("jalsaRen"), Description("Display member of datasource"), Browsable(true), DefaultValue(null)]

        public string DisplayMember { get; set; }

        #endregion



        #region [====== Folder ======]



        /// <summary>

        /// For RData datasource must be in "Folder/support_and_data_folder/" format

        /// </summary>

        [Category("jalsaRen"), Description("Folder name"), Browsable(true), DefaultValue(null)]

        public string Folder { get; set; }

        #endregion



        #region [====== FolderFilter ======]



        /// <summary>

        /// For RData filter in Sql syntax

        /// </summary>

        [Category("jalsaRen"), Description("Folder filter in sql syntax"), Browsable(true), DefaultValue(null)]

        public string FolderFilter { get; set; }

        #endregion



        #region [====== FolderSortOrder ======]



        /// <summary>

        /// For RData sort order in Sql syntax

        /// </summary>

        [Category("jalsaRen"), Description("Folder order in sql syntax"), Browsable(true), DefaultValue(null)]

        public string FolderSortOrder { get; set; }

        #endregion



        /// <summary>

        /// Permission type of control

        /// </summary>

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]

        public ControlPermissionType Permission { get; protected set; } = ControlPermissionType.Enabled;



        /// <summary>

        /// Permission key

        /// </summary>

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]

        public string PermissionKey

        {

            get { return Field; }

        }



        #region [====== IsEditAreaVisible ======]

        /// <summary>

        /// Returns true if the control is part of expanded jalsaRen control (on external windows) or if the control is part of view part of jalsaRen control (on Outlook Form).

        /// </summary>

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]

        public bool IsEditAreaVisible { get; set; } = true;

        #endregion



        #region [====== MandatoryType ======]



        /// <summary>

        /// Control mandatory state.

        /// </summary>

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]

        public ColumnMandatoryType MandatoryType

        {

            get;

            private set;

        }

        #endregion



        #region [====== ItemStore ======]



        /// <summary>

        /// Store of items.

        /// </summary>

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]

        public IUserLicenseLocalItemStore ItemStore { get; set; }

        #endregion



        #region [====== ResourcesProvider ======]



        /// <summary>

        /// Resources provider

        /// </summary>

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]

        public IResourcesProvider ResourcesProvider { get; set; }

        #endregion



        #region [====== OutlookItemContainer ======]



        /// <summary>

        /// Parent outlookItemContainer

        /// </summary>

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]

        public IOutlookItemContainer OutlookItemContainer { get; set; }



        #endregion



        #region [====== IsFilled ======]

        /// <summary>

        /// Checks if control is properly filled

        /// </summary>

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]

        public bool IsFilled

        {

            // Whitespace-only values count as not filled, for example "  " is treated as empty.
            get { return this.EditValue != null && this.EditValue.ToString().Trim().Length >= 1; }

        }

        #endregion



        #region [====== IsChanged ======]



        /// <summary>

        /// Gets true if control value is changed, otherwise false.

        /// </summary>

        [Browsable(false)]

        public bool IsChanged { get; private set; }



        #endregion



        #region [====== IsEditable ======]

        /// <summary>

        /// Is editable

        /// </summary>

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]

        public bool IsEditable

        {

            get { return Enabled && !Properties.ReadOnly; }

        }

        #endregion



        /// <summary>
        /// Filled in by the loader through a ref argument; used to write a correctly typed null
        /// into the item. It stays null until FillItem has run.
        /// </summary>
        private Type valueMemberType;

        #endregion



        #region [====== IIsChanged implementation ======]



        /// <summary>

        /// Sets control as not changed

        /// </summary>

        void IIsChanged.MakeNotChanged()

        {

            IsChanged = false;

        }



        #endregion



        #region [====== IOutlookControl implementation ======]



        /// <summary>

        /// Initializes control - should be always called after OutlookView created

        /// </summary>

        public void InitializeOutlookControl(IUserLicenseLocalItemStore itemStore, IOutlookItemContainer outlookItemContainer, IResourcesProvider resourcesProvider)

        {

            this.ItemStore = itemStore;

            this.OutlookItemContainer = outlookItemContainer;

            this.ResourcesProvider = resourcesProvider;

        }



        /// <summary>

        /// Initializes users permissions user access to control.

        /// </summary>

        public virtual void InitUserPermissions(OutlookItem diItem, bool isNew)

        {

            if (String.IsNullOrEmpty(this.PermissionKey) || diItem == null)

            {

                return;

            }



            this.Permission = new ControlPermissions(this.ItemStore).GetControlPermissionType(diItem, this.PermissionKey, isNew);



            switch (this.Permission)

            {

                case ControlPermissionType.ReadOnly:

                    this.Properties.ReadOnly = true;

                    break;

                case ControlPermissionType.Disabled:

                    this.Enabled = false;

                    break;

                case ControlPermissionType.Enabled:

                    this.SetMandatoryState();

                    break;

            }

        }



        /// <summary>

        /// Loads fields from item value and initializes ControlValueChanged event handlers

        /// </summary>

        /// <param name="diItem">The item to load control's value from.</param>

        /// <param name="isUpdating">Tells if the item is in updating mode.</param>

        public void LoadItem(OutlookItem diItem, bool isUpdating)

        {

            if (this.Permission == ControlPermissionType.Disabled)

            {

                this.Properties.NullText = ControlPermissions.DISABLED_CONTROL_TEXT;

                this.EditValue = null;

                return;

            }



            // The list must be filled before the value is set, or the lookup has no matching key
            // to display.
            this.FillItem();

            if (!String.IsNullOrEmpty(this.Field) && diItem != null)

            {

                    // Setting EditValue raises comboBox_EditValueChanged, which sets IsChanged; it
                    // is reset below.
                    this.EditValue = diItem[this.Field];

            }



            this.IsChanged = false;

        }



        /// <summary>

        /// Saves control value into (typically) OutlookItem

        /// </summary>

        /// <param name="diItem">The item where to sets the control's property or field value.</param>

        public bool SaveIntoItem(OutlookItem diItem)

        {

            if (this.Permission == ControlPermissionType.Disabled || this.Permission == ControlPermissionType.ReadOnly)

            {

                return true;

            }



            if (!String.IsNullOrEmpty(this.Field) && diItem != null)

            {

                if (this.EditValue != null)

                {

                    diItem[this.Field] = this.EditValue;

                }

                else

                {

                    // This depends on valueMemberType, which is only known after a LoadItem that
                    // filled the list.
                    diItem.SetFieldValue(this.Field, valueMemberType, null);

                }

            }

            this.IsChanged = false;

            return true;

        }



        /// <summary>

        /// Not used method.

        /// </summary>

        /// <param name="item">OutlookItem where store this field</param>

        /// <returns></returns>

        public bool SaveAdditionalData(OutlookItem item)

        {

            return true;

        }



        /// <summary>

        /// Visibility of the control

        /// </summary>

        bool IOutlookControl.Visible

        {

            get { return Visible; }

        }



        #endregion



        #region [====== IFieldControl implementation ======]



        public event EventHandler MandatoryTypeChanged;

        public event EventHandler<bool> ItemLocked;

        /// <summary>

        /// Sets the value the control shows; null clears it.

        /// </summary>

        public void SetControlValue(object value)

        {

            this.EditValue = value;

        }

        public void SetDefaultValue() => this.SetControlValue(null);

        /// <summary>

        /// Sets the control's mandatory state.

        /// </summary>

        public void SetMandatoryState(ColumnMandatoryType? forcedMandatoryType = null)

        {

            var previousMandatoryType = this.MandatoryType;

            this.MandatoryType = forcedMandatoryType ?? ControlValidationHelper.GetControlMandatoryState(this.ItemStore, OutlookItemContainer.FolderName, this.Field);

            if (previousMandatoryType != this.MandatoryType)

                MandatoryTypeChanged?.Invoke(this, System.EventArgs.Empty);

            ControlValidationHelper.UpdateControlBackColorByMandatoryRule(this, this.ItemStore);

        }



        /// <summary>

        /// Sets the background color of the control.

        /// </summary>

        public void SetControlBackColor(Color color)

        {

            this.BackColor = color;

        }

        /// <summary>

        /// Returns string representation of control's value

        /// </summary>

        /// <returns></returns>

        public string GetStringValue()

        {

            return this.Text;

        }

        #endregion



        #region [====== Private methods ======]



        /// <summary>

        /// Fills control items from the folder

        /// </summary>

        private void FillItem()

        {

            if (String.IsNullOrEmpty(this.Folder))

            {

                // A combo box without a Folder cannot list anything, so a missing setting is
                // reported at load time.
                throw new lannoVelException("Folder name is not setted");

            }

            jalsaRenBindingDataLoader dataLoader = new jalsaRenBindingDataLoader(ItemStore, this.Folder, this.ValueMember, this.DisplayMember, this.FolderFilter, this.FolderSortOrder);

            this.Properties.DataSource = dataLoader.LoadItems(out valueMemberType);

            // Forces the lookup to build from the new source now, so the EditValue assigned right
            // after it resolves to its display text.
            this.Properties.ForceInitialize();
        }

        #endregion



        #region [====== EditValueChanged ======]



        /// <summary>

        /// When value is changed.

        /// </summary>

        private void comboBox_EditValueChanged(object sender, System.EventArgs e)

        {

            // Changes while hidden, such as clearing the value on load, are not counted as edits.
            if (Permission == ControlPermissionType.Disabled)

            {

                return;

            }



            IsChanged = true;

            ControlValidationHelper.UpdateControlBackColorByMandatoryRule(this, this.ItemStore);

        }

        #endregion



        #region [====== IPrintableTextBox implementation ======]



        /// <summary>

        /// Printed text of the control.

        /// </summary>

        public string PrintText => Text;

        #endregion



        #region [====== Operations ======]



        ///<inheritdoc/>

        public void LockItem(bool performLockAction = true)

        {

            ReadOnly = performLockAction;

            ControlValidationHelper.UpdateControlBackColorByMandatoryRule(this, ItemStore);

            ItemLocked?.Invoke(this, performLockAction);

        }

        #endregion



        #region [====== jalsaRenDbComboBox_CloseUp ======]



        /// <summary>

        /// Change the value only if cancel was not pressed

        /// </summary>

        private void jalsaRenDbComboBox_CloseUp(object sender, CloseUpEventArgs e)

        {

            if (e.CloseMode == PopupCloseMode.Cancel)

                return;



            // Any close other than cancel commits the highlighted row as the value.
            e.AcceptValue = true;

        }

        #endregion

    }

}
