/*
 * Combines a fixed-size push button and a name text box into one field control that keeps a full
 * display name and its parts in step: first, middle and last name plus prefix and suffix
 * identifiers. Typing in the text box parses the text into the parts. The button, or in the Modern
 * style a button inside the editor, opens a name dialog whose result is composed back into the
 * text. LoadItem reads the parts from the item, and SaveIntoItem writes them back along with the
 * text for the FileAs field. Two flags coordinate the handlers: one stops code-driven text updates
 * from being parsed again, and one decides whether leaving the box after a typed edit opens the
 * dialog to confirm the parse.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.GUI.Enums;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Lang;
using jalsaRen.Core.Interfaces;
using jalsaRen.LicenceServer.Licence;
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace jalsaRen.Core.GUI
{
    [ToolboxItem(true)]
    [ToolboxBitmap(typeof(jalsaRenNameTextBox))]
    public class jalsaRenNameBox : OutlookUserControl, IFieldControl, ISimpleFieldControl, IIsChanged, IOutlookControl, IPermissionEnabledControl, ISkipChildControls, IPrintableTextBox, IPrintableLabel, ILabelContainingControl
    {
        /// <summary>
        /// Label-column width supplied through ILabelContainingControl;
        /// RecalculateControlsPositions adds textToControlDistance to it to place the text box.
        /// </summary>
        private int textWidth;
        private int textToControlDistance;
        private jalsaRen.Core.GUI.Lang.PrintableLangButton btnFullName;
        private jalsaRen.Core.Data.OutlookItem outlookItem;
        private jalsaRenNameTextBox tbxFullName;
        /// <summary>
        /// Backing field for the GlobalSettingsManager property; null until first read.
        /// </summary>
        private jalsaRen.Core.Data.GlobalSettingsManager globalSettingsManager;
        private jalsaRen.Core.GUI.Enums.ControlVisualStyle controlVisualStyle;
        /// <summary>
        /// Set by ParseFullName after each parse and cleared once the dialog has been shown, so the
        /// lost-focus handler offers the dialog at most once per parsed edit.
        /// </summary>
        private bool canDisplayFullNameDialogOnLostFocus;
        /// <summary>
        /// True while this control writes composed text into the text box, so
        /// OnFullNameEditorValueChanged does not parse that text back into parts; each writer
        /// resets it in a finally block.
        /// </summary>
        private bool suppressParsingOnFullNameChanged;
        public event EventHandler EditValueChanged;
        public override event EventHandler<bool> ItemLocked
        {
            add
            {
                throw new NotImplementedException();
            }
            remove
            {
            }
        }
        /// <summary>
        /// Null when the item has no prefix; written to the FieldPrefix column as a Guid.
        /// </summary>
        public Guid? PrefixGuid { get; private set; }
        /// <summary>
        /// Null when the item has no suffix; written to the FieldSuffix column as a Guid.
        /// </summary>
        public Guid? SuffixGuid { get; private set; }
        /// <summary>
        /// First name
        /// </summary>
        public string FirstName { get; private set; }

        /// <summary>
        /// Middle name
        /// </summary>
        public string MiddleName { get; private set; }

        /// <summary>
        /// Last name
        /// </summary>
        public string LastName { get; private set; }
        /// <summary>
        /// Gets a value indicating whether child controls should be skipped during processing event calls.
        /// </summary>
        public bool SkipChildControls
        {
            get
            {
                return true;
            }
        }
        private jalsaRen.Core.Data.GlobalSettingsManager GlobalSettingsManager
        {
            get
            {
                // Built on first access from the current ItemStore and reused afterwards;
                // ParseFullName hands it to FullNameParser.
                return globalSettingsManager ?? (globalSettingsManager = new jalsaRen.Core.Data.GlobalSettingsManager(ItemStore, null));
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsEditAreaVisible { get; set; } = true;
        public jalsaRenNameBox()
        {
            InitializeComponent();
        }
        /// <summary>
        /// The button sits at x=0 with a fixed 90x20 size, and the text box starts at x=96, giving
        /// the default gap of 6 that Space reports. The text box is anchored left and right, so it
        /// stretches with the control.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnFullName = new jalsaRen.Core.GUI.Lang.PrintableLangButton();
            this.tbxFullName = new jalsaRen.Core.GUI.jalsaRenNameTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.tbxFullName.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnFullName
            // 
            this.btnFullName.Location = new System.Drawing.Point(0, 0);
            this.btnFullName.MaximumSize = new System.Drawing.Size(90, 20);
            this.btnFullName.MinimumSize = new System.Drawing.Size(90, 20);
            this.btnFullName.Name = "btnFullName";
            this.btnFullName.Size = new System.Drawing.Size(90, 20);
            this.btnFullName.TabIndex = 0;
            this.btnFullName.Text = "FullName";
            this.btnFullName.Translate = "FullName";
            this.btnFullName.Click += new System.EventHandler(this.OnFullNameEditorButtonClick);
            // 
            // tbxFullName
            // 
            this.tbxFullName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tbxFullName.Field = "FileAs";
            this.tbxFullName.Location = new System.Drawing.Point(96, 0);
            this.tbxFullName.MinimumSize = new System.Drawing.Size(60, 20);
            this.tbxFullName.Name = "tbxFullName";
            this.tbxFullName.Properties.MaxLength = 1280;
            this.tbxFullName.Size = new System.Drawing.Size(240, 20);
            this.tbxFullName.TabIndex = 1;
            this.tbxFullName.EditValueChanged += new System.EventHandler(this.OnFullNameEditorValueChanged);
            this.tbxFullName.LostFocus += new System.EventHandler(this.OnFullNameEditorLostFocus);
            // 
            // jalsaRenNameBox
            // 
            this.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.Appearance.Options.UseBackColor = true;
            this.Controls.Add(this.btnFullName);
            this.Controls.Add(this.tbxFullName);
            this.MinimumSize = new System.Drawing.Size(160, 20);
            this.Name = "jalsaRenNameBox";
            this.Size = new System.Drawing.Size(336, 20);
            ((System.ComponentModel.ISupportInitialize)(this.tbxFullName.Properties)).EndInit();
            this.ResumeLayout(false);
        }
        [Category("jalsaRen")]
        [Description("Space between button and textbox.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(6)]
        public int Space
        {
            get
            {
                // Gap between the button and the text box; the button width counts only while it
                // is visible. Classic default: 96 - 90 = 6. In Modern the button is hidden, so
                // Space equals the text box's left edge.
                return tbxFullName.Left - (btnFullName.Visible ? this.btnFullName.Width : 0);
            }
            set
            {
                // Classic places the text box after the button plus the gap and ignores negative
                // gaps; Modern places it at the gap alone. In both styles the text box fills the
                // rest of the width: Width 336 with Classic value 6 gives Left 96 and Width 240.
                switch (ControlVisualStyle) {
                case ControlVisualStyle.Classic:
                    if (value < 0) {
                        return;
                    }
                    this.tbxFullName.Left = this.btnFullName.Width + value;
                    this.tbxFullName.Width = Width - this.tbxFullName.Left;
                    break;
                case ControlVisualStyle.Modern:
                    this.tbxFullName.Left = value;
                    this.tbxFullName.Width = Width - value;
                    break;
                default:
                    throw new NotImplementedException();
                }
            }
        }
        [Category("jalsaRen")]
        [Description("Control visual style.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(ControlVisualStyle.Classic)]
        public ControlVisualStyle ControlVisualStyle {
            get {
                return controlVisualStyle;
            }
            set {
                // The field must be stored before UpdateVisualStyle runs, because that method sets
                // Space and the Space setter switches on ControlVisualStyle to pick the layout.
                controlVisualStyle = value;
                UpdateVisualStyle(value);
            }
        }
        #region IOutlookControl
        public override void InitializeOutlookControl(IUserLicenseLocalItemStore itemStore, IOutlookItemContainer outlookItemContainer, IResourcesProvider resourcesProvider)
        {
            base.InitializeOutlookControl(itemStore, outlookItemContainer, resourcesProvider);
            // The inner text box gets the same store and container so it can load its own FileAs
            // value in LoadItem.
            tbxFullName.InitializeOutlookControl(itemStore, outlookItemContainer, resourcesProvider);
        }
        /// <summary>
        /// The permission for the FileAs key is decided first: ReadOnly locks the text box, and
        /// Disabled disables the whole control. Enabled then checks each part field, and the first
        /// part that is Disabled or ReadOnly locks the text box and returns without setting the
        /// mandatory state.
        /// </summary>
        public override void InitUserPermissions(jalsaRen.Core.Data.OutlookItem diItem, bool isNew)
        {
            // With no field name or no item nothing is evaluated, so Permission keeps its previous
            // value.
            if (string.IsNullOrEmpty(Field) || diItem == null) {
                return;
            }
            jalsaRen.Core.Data.ControlPermissions controlPermissions = new jalsaRen.Core.Data.ControlPermissions(ItemStore);
            jalsaRen.Core.Data.Permissions.ControlPermissionType controlPermission = this.Permission = controlPermissions.GetControlPermissionType(diItem, PermissionKey, isNew);
            switch (controlPermission) {
            case jalsaRen.Core.Data.Permissions.ControlPermissionType.ReadOnly:
                tbxFullName.ReadOnly = true;
                break;
            case jalsaRen.Core.Data.Permissions.ControlPermissionType.Disabled:
                Enabled = false;
                break;
            case jalsaRen.Core.Data.Permissions.ControlPermissionType.Enabled:
                foreach (string item in new[] { FieldFirstName, FieldLastName, FieldMiddleName, FieldPrefix, FieldSuffix }) {
                    controlPermission = controlPermissions.GetControlPermissionType(diItem, item, isNew);
                    switch (controlPermission) {
                    case jalsaRen.Core.Data.Permissions.ControlPermissionType.Disabled:
                    case jalsaRen.Core.Data.Permissions.ControlPermissionType.ReadOnly:
                        tbxFullName.ReadOnly = true;
                        return;
                    }
                }
                // Still Enabled at this point, because the loop assigns only the local
                // controlPermission, never this.Permission.
                if (this.Permission == jalsaRen.Core.Data.Permissions.ControlPermissionType.Enabled) {
                    SetMandatoryState();
                }
                break;
            default:
                throw new NotImplementedException();
            }
        }
        /// <summary>
        /// The parts are read before the text box loads its FileAs text. IsChanged is cleared last,
        /// so any change flag raised by the value-changed handler during that load is dropped.
        /// </summary>
        public override void LoadItem(jalsaRen.Core.Data.OutlookItem diItem, bool isUpdating)
        {
            this.outlookItem = diItem;
            FirstName = outlookItem.GetString(FieldFirstName, null);
            MiddleName = outlookItem.GetString(FieldMiddleName, null);
            LastName = outlookItem.GetString(FieldLastName, null);
            PrefixGuid = outlookItem.GetGuid(FieldPrefix, null);
            SuffixGuid = outlookItem.GetGuid(FieldSuffix, null);
            tbxFullName.LoadItem(diItem, isUpdating);
            IsChanged = false;
        }
        public override bool SaveIntoItem(jalsaRen.Core.Data.OutlookItem diItem)
        {
            // A locked or disabled control reports success without writing anything, so the item
            // keeps its stored name fields.
            if (this.Permission == jalsaRen.Core.Data.Permissions.ControlPermissionType.Disabled || this.Permission == jalsaRen.Core.Data.Permissions.ControlPermissionType.ReadOnly) {
                return true;
            }
            // The parts are written only when edited or when the item is new, but the composed
            // text below is written to FileAs on every save.
            if (this.IsChanged || OutlookItemContainer.IsNewItem) {
                diItem.SetString(FieldFirstName, FirstName);
                diItem.SetString(FieldMiddleName, MiddleName);
                diItem.SetString(FieldLastName, LastName);
                diItem.SetGuid(FieldPrefix, PrefixGuid);
                diItem.SetGuid(FieldSuffix, SuffixGuid);
            }
            diItem.SetString(Field, tbxFullName.Text);
            IsChanged = false;
            return true;
        }
        #endregion
        /// <summary>
        /// Opens the modal name dialog, seeded with this control and the loaded item. Any result
        /// other than OK returns at once and leaves the parts, the text and IsChanged untouched. On
        /// OK the parts are copied, the text is rebuilt from them, and the control is marked
        /// changed.
        /// </summary>
        private DialogResult ShowFullNameDialog()
        {
            DialogResult dialogResult;
            using (jalsaRenNameDialog jalsaRenNameDialog = new jalsaRenNameDialog(ItemStore, OutlookItemContainer.FormManager, this.OutlookItemContainer.ParentItemDetailForm, this, this.outlookItem)) {
                dialogResult = jalsaRenNameDialog.ShowDialog();
                if (dialogResult != DialogResult.OK) {
                    return dialogResult;
                }
                FirstName = jalsaRenNameDialog.FirstName;
                MiddleName = jalsaRenNameDialog.MiddleName;
                LastName = jalsaRenNameDialog.LastName;
                PrefixGuid = jalsaRenNameDialog.PrefixGuid;
                SuffixGuid = jalsaRenNameDialog.SuffixGuid;
                try {
                    suppressParsingOnFullNameChanged = true;
                    // The composed text is written under the suppress flag, so the dialog's exact
                    // parts are kept instead of being replaced by a parse of the composed string.
                    this.tbxFullName.SetControlValue(tbxFullName.GetFullName(ItemStore, jalsaRenNameDialog.PrefixGuid, jalsaRenNameDialog.FirstName, jalsaRenNameDialog.MiddleName, jalsaRenNameDialog.LastName, jalsaRenNameDialog.SuffixGuid));
                } finally {
                    suppressParsingOnFullNameChanged = false;
                }
                // The dialog has just confirmed the parts, so leaving the text box will not open
                // it again.
                canDisplayFullNameDialogOnLostFocus = false;
            }
            IsChanged = true;
            return dialogResult;
        }
        /// <summary>
        /// Classic removes any editor buttons and shows the separate button with a gap of 6. Modern
        /// adds one editor button wired to the same click handler, and only when none exists, so
        /// switching styles repeatedly does not stack buttons. It then hides the separate button
        /// and starts the text box at x=0.
        /// </summary>
        private void UpdateVisualStyle(ControlVisualStyle controlVisualStyle)
        {
            switch (controlVisualStyle) {
            case ControlVisualStyle.Classic:
                tbxFullName.Properties.Buttons.Clear();
                btnFullName.Visible = true;
                Space = 6;
                break;
            case ControlVisualStyle.Modern:
                if (tbxFullName.Properties.Buttons.IsEmpty()) {
                    EditorButton editorButton = new EditorButton();
                    editorButton.Click += new System.EventHandler(this.OnFullNameEditorButtonClick);
                    tbxFullName.Properties.Buttons.Add(editorButton);
                }
                btnFullName.Visible = false;
                Space = 0;
                break;
            default:
                throw new NotImplementedException();
            }
        }
        #region Event handling
        private void OnFullNameEditorButtonClick(object sender, System.EventArgs e)
        {
            // Only Disabled blocks the dialog here; a ReadOnly permission still lets it open.
            if (this.Permission == jalsaRen.Core.Data.Permissions.ControlPermissionType.Disabled) {
                return;
            }
            ShowFullNameDialog();
        }
        private void OnFullNameEditorValueChanged(object sender, System.EventArgs e)
        {
            // Only user edits are parsed. Nothing is parsed while the container is loading
            // controls or while this control writes composed text. The back-color update and the
            // EditValueChanged event still run in every case.
            if (!OutlookItemContainer.IsLoadingControls && !suppressParsingOnFullNameChanged) {
                ParseFullName(Text);
                IsChanged = true;
            }
            ControlValidationHelper.UpdateControlBackColorByMandatoryRule(this, ItemStore);
            EditValueChanged?.Invoke(sender, e);
        }
        /// <summary>
        /// Does nothing when the name is unchanged or empty. The rest is queued with BeginInvoke so
        /// focus has settled first, and it stops if this control is still the active control, for
        /// example when focus moved between its own button and text box.
        /// </summary>
        private void OnFullNameEditorLostFocus(object sender, System.EventArgs e)
        {
            if (!IsChanged || string.IsNullOrEmpty(Text)) {
                return;
            }
            BeginInvoke((MethodInvoker)delegate
            {
                if (this.GetContainerControl()?.ActiveControl == this) {
                    return;
                }
                try {
                    suppressParsingOnFullNameChanged = true;
                    // Canonical form of the currently parsed parts; it either triggers the dialog
                    // or replaces the typed text.
                    string fullName = NamingStandards.ComposeFullName(ItemStore, FirstName, MiddleName, LastName, PrefixGuid, SuffixGuid);
                    if (canDisplayFullNameDialogOnLostFocus) {
                        // After a parse the dialog is offered once, when the typed text differs
                        // from its canonical form or contains no whitespace at all. A single word
                        // such as "Smith" opens the dialog even if it composes to the same text.
                        // On OK the dialog has already written the text, so the method returns.
                        if (!string.Equals(fullName, tbxFullName.Text) || !tbxFullName.Text.Any(chr => char.IsWhiteSpace(chr))) {
                            this.canDisplayFullNameDialogOnLostFocus = false;
                            if (ShowFullNameDialog() == DialogResult.OK) {
                                return;
                            }
                        }
                    }
                    // Written under the suppress flag so the parts keep their parsed values.
                    tbxFullName.Text = fullName;
                } finally {
                    suppressParsingOnFullNameChanged = false;
                }
            });
        }
        #endregion
        #region Interface implementations

        #region IControlBase
        public override bool SaveAdditionalData(jalsaRen.Core.Data.OutlookItem item)
        {
            return true;
        }
        /// <summary>
        /// A forced mandatory type wins; otherwise the rule for the FileAs field in the container's
        /// folder applies, and the back color is refreshed to match.
        /// </summary>
        public override sealed void SetMandatoryState(jalsaRen.Core.Data.Permissions.ColumnMandatoryType? forcedMandatoryType = null)
        {
            this.MandatoryType = forcedMandatoryType ?? ControlValidationHelper.GetControlMandatoryState(ItemStore, OutlookItemContainer.FolderName, Field);
            ControlValidationHelper.UpdateControlBackColorByMandatoryRule(this, ItemStore);
        }
        public override void SetControlValue(object value)
        {
            tbxFullName.SetControlValue(value);
        }
        public override void SetControlValueFromString(string value)
        {
            // Passing setFileAsField=true makes ParseFullName also write the canonical composed
            // form back into the text box, so the shown text can differ from the string passed in.
            ParseFullName(value, setFileAsField: true);
            IsChanged = true;
        }
        public override void SetControlBackColor(Color color)
        {
            tbxFullName.BackColor = color;
        }
        public override void ResetBackColor()
        {
            this.tbxFullName.ResetBackColor();
        }
        public override string GetStringValue()
        {
            return tbxFullName.GetStringValue();
        }
        public override void LockItem(bool performLockAction = true)
        {
            // Both styles lock only the text box; the button's Enabled state is left as it is, and
            // the back color is refreshed afterwards.
            switch (controlVisualStyle) {
            case ControlVisualStyle.Classic:
                this.tbxFullName.ReadOnly = performLockAction;
                break;
            case ControlVisualStyle.Modern:
                this.tbxFullName.ReadOnly = performLockAction;
                break;
            default:
                throw new NotImplementedException();
            }
            ControlValidationHelper.UpdateControlBackColorByMandatoryRule(this, ItemStore);
        }
        #endregion

        #region jalsaRenIXtraResizeableControl
        protected override DevExpress.Utils.Controls.IXtraResizableControl GetInnerIXtraResizableControl()
        {
            // Returns the inner text box so layout sizing follows the editor; returns null while
            // disposing or when the proxy is switched off.
            if (this.Disposing || !this.EnableIXtraResizeableControlInterfaceProxy) {
                return null;
            }

            return this.tbxFullName;
        }
        #endregion
        #endregion
        #region Overrides
        protected override void OnResize(System.EventArgs e)
        {
            base.OnResize(e);
            // Keeps the button as tall as the text box after every resize.
            this.btnFullName.Height = this.tbxFullName.Height;
        }
        protected override void OnSizeChanged(System.EventArgs e)
        {
            base.OnSizeChanged(e);
            // Pins the button's minimum and maximum height to the control height, keeping its
            // width; this is skipped when the height already matches the maximum.
            if (Height == this.btnFullName.MaximumSize.Height) {
                return;
            }
            this.btnFullName.MinimumSize = this.btnFullName.MaximumSize = new Size(this.btnFullName.MaximumSize.Width, Height);
        }
        #endregion

        #region Properties

        [DefaultValue("FileAs")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Field
        {
            get
            {
                // Constant key shared by the text box's Field, the saved text column and
                // PermissionKey.
                return "FileAs";
            }
            set
            {
                throw new NotImplementedException();
            }
        }

        [DefaultValue("PrefixEn")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string FieldPrefix
        {
            get
            {
                // Constant column names for the parts, used in LoadItem, SaveIntoItem and the
                // per-part permission checks.
                return "PrefixEn";
            }
        }

        [DefaultValue("SuffixEn")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string FieldSuffix
        {
            get
            {
                return "SuffixEn";
            }
        }
        [DefaultValue("FirstName")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string FieldFirstName
        {
            get
            {
                return "FirstName";
            }
        }

        [DefaultValue("MiddleName")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string FieldMiddleName
        {
            get
            {
                return "MiddleName";
            }
        }

        [DefaultValue("LastName")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string FieldLastName
        {
            get
            {
                return "LastName";
            }
        }
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string PermissionKey
        {
            get
            {
                return this.Field;
            }
        }
        public override bool IsFilled
        {
            get
            {
                // Counts only the visible text; parts parsed earlier do not matter if the text is
                // empty.
                return !string.IsNullOrEmpty(this.tbxFullName.Text);
            }
        }
        public override bool IsEditable
        {
            get
            {
                // A read-only text box is never editable. Otherwise editability follows the button
                // that opens the dialog: the separate button in Classic, or the first editor
                // button in Modern.
                if (tbxFullName.ReadOnly) {
                    return false;
                }
                switch (ControlVisualStyle) {
                case ControlVisualStyle.Classic:
                    return btnFullName.Enabled;
                case ControlVisualStyle.Modern:
                    return tbxFullName.Properties.Buttons[0].Enabled;
                default:
                    throw new NotImplementedException();
                }
            }
        }
        public object EditValue
        {
            get
            {
                return tbxFullName.Text;
            }
        }
        void jalsaRen.Core.GUI.Interfaces.IIsChanged.MakeNotChanged()
        {
            IsChanged = false;
        }
        public override string Text
        {
            // Forwards to the text box, so setting Text goes through the same value-changed
            // handler as a typed edit.
            get
            {
                return tbxFullName.Text;
            }
            set
            {
                this.tbxFullName.Text = value;
            }
        }
        #region IPrintableTextBox
        public string PrintText
        {
            get
            {
                return this.tbxFullName.PrintText;
            }
        }
        #endregion
        #region IPrintableLabel
        public string PrintLabel
        {
            get
            {
                return this.btnFullName.PrintLabel;
            }
        }
        #endregion
        #region ILabelContainingControl
        public int TextWidth
        {
            get
            {
                return this.textWidth;
            }
            set
            {
                // Setting either label measurement immediately repositions the text box.
                this.textWidth = value;
                RecalculateControlsPositions();
            }
        }
        public int TextToControlDistance
        {
            get
            {
                return this.textToControlDistance;
            }
            set
            {
                this.textToControlDistance = value;
                RecalculateControlsPositions();
            }
        }
        public int MinTextWidth
        {
            // The button width, 90 pixels by default, is the narrowest label column this control
            // allows.
            get
            {
                return this.btnFullName.Width;
            }
        }
        #endregion
        #endregion
        #region Helpers
        /// <summary>
        /// FullNameParser splits the text into parts and identifiers, using the global settings and
        /// the item store. Every parse re-arms the lost-focus dialog. With setFileAsField the
        /// canonical composed form replaces the text box contents under the suppress flag.
        /// </summary>
        private void ParseFullName(string fullName, bool setFileAsField = false)
        {
            FullNameParser fullNameParser = new FullNameParser(fullName, this.GlobalSettingsManager, ItemStore);
            FirstName = fullNameParser.FirstName;
            LastName = fullNameParser.LastName;
            MiddleName = fullNameParser.MiddleName;
            PrefixGuid = fullNameParser.PrefixIdentifier;
            SuffixGuid = fullNameParser.SuffixIdentifier;
            canDisplayFullNameDialogOnLostFocus = true;
            if (setFileAsField) {
                string fullNameInView = NamingStandards.ComposeFullName(ItemStore, fullNameParser.FirstName, fullNameParser.MiddleName, fullNameParser.LastName, fullNameParser.PrefixIdentifier, fullNameParser.SuffixIdentifier);
                try {
                    suppressParsingOnFullNameChanged = true;
                    tbxFullName.SetControlValueFromString(fullNameInView);
                } finally {
                    suppressParsingOnFullNameChanged = false;
                }
            }
        }
        /// <summary>
        /// Places the text box from the label measurements regardless of visual style: TextWidth 90
        /// and distance 6 on a 336-wide control give Left 96 and Width 240.
        /// </summary>
        private void RecalculateControlsPositions()
        {
            this.tbxFullName.Left = TextWidth + TextToControlDistance;
            this.tbxFullName.Width = Width - this.tbxFullName.Left;
        }
        #endregion
        #region IIsChanged
        /// <summary>
        /// Maps the interface's Enabled to the control's own base Enabled.
        /// </summary>
        bool IFieldControl.Enabled
        {
            get
            {
                return base.Enabled;
            }
            set
            {
                base.Enabled = value;
            }
        }
        #endregion
        #region IOutlookControl
        bool IOutlookControl.Visible
        {
            get
            {
                return base.Visible;
            }
        }
        #endregion
        #region ILabelContainingControl
        /// <summary>
        /// Routes the interface's layout suspension to this control's own SuspendLayout and
        /// ResumeLayout.
        /// </summary>
        void ILabelContainingControl.SuspendLayout()
        {
            this.SuspendLayout();
        }
        void ILabelContainingControl.ResumeLayout()
        {
            this.ResumeLayout();
        }
        #endregion
    }
}
