using DevExpress.Utils;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.Enums;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Common.Editors;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace ZalteVel.Controls
{
    /// <summary>
    /// Represents a control for editing quantity and its unit.
    /// </summary>
    internal class QuantityBox : OutlookUserControl, IFieldControl, ISimpleFieldControl, IIsChanged, ISkipChildControls
    {
        /// <summary>
        /// Indicates that value of the control was changed.
        /// </summary>
        public event EventHandler EditValueChanged;

        /// <summary>
        /// Raised when the item gets locked or unlocked for editing.
        /// </summary>
        public override event EventHandler<bool> ItemLocked;

        /// <summary>
        /// Gets or sets the numeric value of field.
        /// </summary>
        /// <value> The numeric value.</value>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public decimal NumericValue
        {
            // The quantity is held only by the numeric box; the unit picker plays no part in this
            // value.
            get { return nbQuantity.NumericValue; }
            // The value is boxed as decimal, so EditValue on the numeric box always receives a
            // decimal here.
            set { nbQuantity.EditValue = value; }
        }

        /// <summary>
        /// Gets the GUID selected in the unit box.
        /// </summary>
        public Guid? Currency => cbQuantityEn.EditValue as Guid?;

        /// <summary>
        /// Gets the permission key of the quantity field.
        /// </summary>
        public string PermissionKey => nbQuantity.PermissionKey;

        /// <summary>
        /// Visibility of the edit area follows the numeric box only; the unit picker is unaffected.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsEditAreaVisible
        {
            get { return nbQuantity.IsEditAreaVisible; }
            set { nbQuantity.IsEditAreaVisible = value; }
        }

        #region Interface IFieldControl, ISimpleFieldControl

        /// <summary>
        /// Filled state comes from the quantity alone, so an empty unit still counts as filled.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool IsFilled => nbQuantity.IsFilled;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool IsEditable => nbQuantity.IsEditable;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool IsChanged
        {
            // Either child being edited marks the whole control changed, so a unit-only change is
            // still saved.
            get { return base.IsChanged || nbQuantity.IsChanged || cbQuantityEn.IsChanged; }
            protected set { base.IsChanged = value; }
        }

        bool IFieldControl.Enabled
        {
            get { return Enabled; }
            set { Enabled = value; }
        }

        /// <summary>
        /// Returns or sets specified field.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public string Field
        {
            get { return nbQuantity.Field; }
            // The field name is fixed to the quantity column by InitializeComponent and cannot be
            // reassigned.
            set { throw new NotImplementedException(); }
        }

        /// <summary>
        /// Gets or sets the value that the user has entered or selected in the editor. This is a bindable property.
        /// </summary>
        [DefaultValue(null)]
        public virtual object EditValue
        {
            get
            {
                // A hidden quantity reports placeholder text instead of its value, so the real
                // number never leaves the control.
                if (nbQuantity.Permission == ControlPermissionType.Disabled)
                    return ControlPermissions.DISABLED_CONTROL_TEXT;

                return nbQuantity.EditValue;
            }
            set
            {
                //this hack fixes nullified values being entered into the fields, that are hidden by permissions
                if (nbQuantity.Permission == ControlPermissionType.Disabled)
                    return;

                // Null becomes zero because the numeric box is validated as NotNull.
                nbQuantity.EditValue = value ?? 0.0m;
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        public override Size MinimumSize
        {
            get { return base.MinimumSize; }
            set { base.MinimumSize = value; }
        }

        void IIsChanged.MakeNotChanged()
        {
            // All three flags must be reset; leaving a child changed would keep IsChanged true
            // through the OR above.
            IsChanged = false;
            ((IIsChanged)nbQuantity).MakeNotChanged();
            ((IIsChanged)cbQuantityEn).MakeNotChanged();
        }

        #endregion

        #region Events

        private void nbQuantity_EditValueChanged(object sender, EventArgs e)
        {
            EditValueChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region Methods

        /// <summary>
        /// Set control value to be used for drag and drop operations.
        /// </summary>
        /// <param name="value">Drop value.</param>
        public override void SetControlValue(object value)
        {
            // Dropped values go to the quantity only; the unit is left as it was.
            nbQuantity.SetControlValue(value);
        }

        /// <summary>
        /// Saves control data into outlook item.
        /// </summary>
        /// <param name="item">Outlook item.</param>
        public override bool SaveAdditionalData(OutlookItem item)
        {
            // Short-circuit: if the quantity fails to save, the unit is not saved and false is
            // returned.
            return nbQuantity.SaveAdditionalData(item) && cbQuantityEn.SaveAdditionalData(item);
        }

        /// <summary>
        /// Saves control data into outlook item.
        /// </summary>
        /// <param name="item">Outlook item.</param>
        public override bool SaveIntoItem(OutlookItem item)
        {
            // Same order as SaveAdditionalData: quantity first, unit only after it succeeds.
            return nbQuantity.SaveIntoItem(item) && cbQuantityEn.SaveIntoItem(item);
        }

        /// <summary>
        /// Loads control data from outlook item.
        /// </summary>
        /// <param name="item">Outlook item.</param>
        /// <param name="isUpdating">Indicates if item is updated by another user during item save.</param>
        public override void LoadItem(OutlookItem item, bool isUpdating)
        {
            // Both children read their own fields from the item; the unit box also sets its
            // Enabled state there.
            nbQuantity.LoadItem(item, isUpdating);
            cbQuantityEn.LoadItem(item, isUpdating);
        }

        /// <summary>
        /// Gets string value of control - can be used f.e. for export.
        /// </summary>
        /// <returns></returns>
        public override string GetStringValue()
        {
            return nbQuantity.GetStringValue();
        }

        /// <summary>
        /// Children need the same store and container, otherwise their permission and lock calls
        /// below have no context.
        /// </summary>
        public override void InitializeOutlookControl(IUserLicenseLocalItemStore itemStore, IOutlookItemContainer outlookItemContainer, IResourcesProvider resourcesProvider)
        {
            base.InitializeOutlookControl(itemStore, outlookItemContainer, resourcesProvider);
            nbQuantity.InitializeOutlookControl(itemStore, outlookItemContainer, resourcesProvider);
            cbQuantityEn.InitializeOutlookControl(itemStore, outlookItemContainer, resourcesProvider);
        }

        public override void InitUserPermissions(OutlookItem item, bool isNew)
        {
            nbQuantity.InitUserPermissions(item, isNew);
            cbQuantityEn.InitUserPermissions(item, isNew);
        }

        /// <summary>
        /// Back colours are recomputed after locking so the mandatory highlight matches the new
        /// lock state.
        /// </summary>
        public override void LockItem(bool performLockAction = true)
        {
            nbQuantity.LockItem(performLockAction);
            cbQuantityEn.LockItem(performLockAction);
            ControlValidationHelper.UpdateControlBackColorByMandatoryRule(nbQuantity, ItemStore);
            ControlValidationHelper.UpdateControlBackColorByMandatoryRule(cbQuantityEn, ItemStore);
        }

        /// <summary>
        /// Sets control value from string - can be used f.e. for import.
        /// </summary>
        public override void SetControlValueFromString(string value)
        {
            // Import text sets the quantity only; the unit is not parsed from it.
            nbQuantity.SetControlValueFromString(value);
        }

        /// <summary>
        /// Sets control mandatory state to default value or to the value specified as parameter.
        /// </summary>
        /// <param name="forcedMandatoryType">Only predefined column mandatory types (defined in layout) are allowed.</param>
        public override sealed void SetMandatoryState(ColumnMandatoryType? forcedMandatoryType = null)
        {
            // Both children get the same mandatory state so the pair is validated together.
            nbQuantity.SetMandatoryState(forcedMandatoryType);
            cbQuantityEn.SetMandatoryState(forcedMandatoryType);
        }

        /// <summary>
        /// Sets color to all editing controls of the form.
        /// </summary>
        /// <param name="color">Color to set.</param>
        public override void SetControlBackColor(Color color)
        {
            nbQuantity.SetControlBackColor(color);
            cbQuantityEn.SetControlBackColor(color);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the QuantityBox class. 
        /// </summary>
        public QuantityBox()
        {
            InitializeComponent();
        }

        #endregion

        /// <summary>
        /// Tells the host not to walk into the inner editors, since this control forwards every
        /// call to them itself.
        /// </summary>
        public bool SkipChildControls => true;

        /// <summary>
        /// Initializes the QuantityBox control and its child controls.
        /// </summary>
        private void InitializeComponent()
        {
            pnlControls = new PanelControl();
            nbQuantity = new jalsaRenNumericBox();
            cbQuantityEn = new UnitBox();
            ((ISupportInitialize)pnlControls).BeginInit();
            pnlControls.SuspendLayout();
            ((ISupportInitialize)nbQuantity.Properties).BeginInit();
            SuspendLayout();
            // 
            // pnlControls
            // 
            pnlControls.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            pnlControls.Controls.Add(nbQuantity);
            pnlControls.Controls.Add(cbQuantityEn);
            pnlControls.Dock = DockStyle.Fill;
            pnlControls.Location = new Point(0, 0);
            pnlControls.Name = "pnlControls";
            pnlControls.Size = new Size(255, 20);
            pnlControls.TabIndex = 0;
            pnlControls.UseTransparentBackground = true;
            // 
            // nbQuantity
            // 
            nbQuantity.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            nbQuantity.Field = "Quantity";
            nbQuantity.Location = new Point(0, 0);
            nbQuantity.MinimumSize = new Size(54, 20);
            nbQuantity.Name = "nbQuantity";
            nbQuantity.Properties.Appearance.Options.UseTextOptions = true;
            nbQuantity.Properties.Appearance.TextOptions.HAlignment = HorzAlignment.Far;
            nbQuantity.Properties.Mask.EditMask = "##############0.00";
            nbQuantity.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
            nbQuantity.Properties.Mask.UseMaskAsDisplayFormat = true;
            nbQuantity.Size = new Size(187, 20);
            nbQuantity.TabIndex = 0;
            nbQuantity.ValidatorType = jalsaRen.Core.GUI.ValidatorTypes.Decimal;
            nbQuantity.EditValueChanged += nbQuantity_EditValueChanged;
            // 
            // cbQuantityEn
            // 
            cbQuantityEn.Dock = DockStyle.Right;
            cbQuantityEn.EnumType = "Units";
            cbQuantityEn.Field = "UnitEn";
            cbQuantityEn.Location = new Point(195, 0);
            cbQuantityEn.MinimumSize = new Size(60, 20);
            cbQuantityEn.Name = "cbQuantityEn";
            cbQuantityEn.Size = new Size(60, 20);
            cbQuantityEn.TabIndex = 1;
            // 
            // QuantityBox
            // 
            Controls.Add(pnlControls);
            MinimumSize = new Size(120, 20);
            Name = "QuantityBox";
            Size = new Size(255, 20);
            ((ISupportInitialize)pnlControls).EndInit();
            pnlControls.ResumeLayout(false);
            ((ISupportInitialize)nbQuantity.Properties).EndInit();
            ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;
        private PanelControl pnlControls;
        internal jalsaRenNumericBox nbQuantity;
        internal UnitBox cbQuantityEn;
    }
}
