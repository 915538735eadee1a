/*
 * Binds a phone-number editor to one of several item fields ("options") and lets the user switch
 * between them. A caption label shows the current option's resource text, and a dropdown button
 * opens a popup menu that lists the options and checks those that hold a value. Picking an option
 * reapplies the cached permission and mandatory state for that field, loads its value from the
 * item and stores the choice through a per-user settings provider. InitializeOutlookControl must
 * run before any option is selected, because it supplies the item container, the permission
 * checker and the settings provider. Edits in the text box are written straight back into the item
 * under the selected field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraBars;
using System.ComponentModel;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common.Editors;
using jalsaRen.Core.GUI.Common.Helpers;
using jalsaRen.Core.GUI.Lang;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.Interfaces;
using DevExpress.XtraBars.Ribbon;
using jalsaRen.Core.Interfaces;
using UserControl = jalsaRen.Core.GUI.Common.Editors.UserControl;

namespace jalsaRen.Core.GUI
{
    [ToolboxItem(true)]
    public class ContactEdit : UserControl, IOutlookControl, IIsChanged, ISkipChildControls, IFieldControl, ISimpleFieldControl,
        IPermissionEnabledControl, IPermissionEnabledControlBase, IPrintableLabel, IPrintableControl, IPrintableTextBox, ILabelContainingControl {

        #region private consts

        /// <summary>
        /// The option name fills the placeholder to form a resource key, e.g. option "Mobile"
        /// becomes "ContactEdit_MobileItem", which GetResource looks up in the parent form's
        /// resources.
        /// </summary>
        private const string RESOURCE_KEY_FORMAT = "ContactEdit_{0}Item";
        /// <summary>
        /// Gap in pixels that MinTextWidth adds between the widest caption and the dropdown button.
        /// </summary>
        private const int LABEL_TO_OPTIONS_BUTTON_DISTANCE = 10;

        #endregion // private consts

        #region Events
        public event EventHandler MandatoryTypeChanged
        {
            add { }
            remove { }
        }

        public event EventHandler<bool> ItemLocked
        {
            add { }
            remove { }
        }

        /// <summary>
        /// Raised for every text box change, including programmatic ones made while
        /// suspendValueChangeEvent is set.
        /// </summary>
        public event EventHandler EditValueChanged;
        /// <summary>
        /// Raised only for changes not suppressed by suspendValueChangeEvent, after the value has
        /// been written into the item.
        /// </summary>
        public event OptionValueChangedDelegate OptionValueChanged;
        #endregion // Events

        #region fields
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsEditAreaVisible { get; set; } = true;

        /// <summary>
        /// Created in InitializeOutlookControl only when still null, so a provider that is already
        /// set is kept across repeated initialisation.
        /// </summary>
        private IContactEditSettingsProvider settingsProvider;
        private ControlPermissions controlPermissions;
        private bool readOnly;
        private bool isChanged;
        /// <summary>
        /// Set while SelectedOptionValue writes into the text box, so the change handler neither
        /// writes the value back into the item nor raises OptionValueChanged.
        /// </summary>
        private bool suspendValueChangeEvent;
        /// <summary>
        /// True while the saved option is restored during initialisation, so permissions, value
        /// loading and saving the choice are skipped for that assignment.
        /// </summary>
        private bool preventOnSelectedOptionChanged;

        /// <summary>
        /// Never null: the Options setter replaces null with an empty array.
        /// </summary>
        private string[] options = new string[0];
        private string[] optionsWithoutCallButton = new string[0];
        private string defaultOption = string.Empty;
        /// <summary>
        /// Pixel gap between the dropdown button and the text box, used by
        /// RecalculateControlsPositions.
        /// </summary>
        private int space = 5;

        /// <summary>
        /// Permission per option, filled lazily by InitUserPermissions and cleared whenever Options
        /// is assigned at run time.
        /// </summary>
        private readonly Dictionary<string, ControlPermissionType> permissions = new Dictionary<string, ControlPermissionType>();
        /// <summary>
        /// Mandatory state per option, filled by SetMandatoryState; the first value stored for an
        /// option is reused unless a forced value replaces it.
        /// </summary>
        private readonly Dictionary<string, ColumnMandatoryType> mandatory = new Dictionary<string, ColumnMandatoryType>();

        private IContainer components;
        private jalsaRenPhoneBox tbValue;
        private SimpleButton btnShowAvailableOptions;
        private PrintableLangLabel lblCaption;
        private PopupMenu popupMenu;
        #endregion // fields

        public ContactEdit()
        {
            InitializeComponent();
            if (!DesignMode)
            {
                // The combo glyph depends on the current look and feel, so it is only fetched at
                // run time.
                btnShowAvailableOptions.ImageOptions.Image = DevExpressGuiHelper.GetComboButtonGlyph(LookAndFeel);
            }
            // Places the text box after the designer-set button position before the control is
            // shown.
            RecalculateControlsPositions();
            // Re-raises the text box change with this control as the sender and null arguments.
            tbValue.EditValueChanged += (sender, e) => EditValueChanged?.Invoke(this, null);
        }

        #region properties
        [Category("jalsaRen"), Description("A list of available options for this control"), Browsable(true)]
        public string[] Options
        {
            get => options;
            set
            {
                options = value ?? new string[0];
                if (DesignMode) return;
                // Cached permissions belong to the previous option list, so they are dropped and
                // recomputed on the next InitUserPermissions.
                permissions.Clear();
            }
        }


        [Category("jalsaRen"), Description("A list of options for which will be call button invisible"), Browsable(true)]
        public string[] OptionsWithoutCallButton
        {
            get => optionsWithoutCallButton;
            set
            {
                optionsWithoutCallButton = value ?? new string[0];
            }
        }

        [Category("jalsaRen"), Description("Default option that will be used when no option is selected"), Browsable(true)]
        public string DefaultOption
        {
            get => defaultOption;
            set
            {
                // Null and empty count as the same value, and an equal value is ignored; the
                // stored value is never null.
                if (string.IsNullOrEmpty(defaultOption) && string.IsNullOrEmpty(value)
                    || !string.IsNullOrEmpty(defaultOption) && defaultOption.Equals(value))
                {
                    return;
                }
                defaultOption = value ?? string.Empty;
            }
        }

        public string SelectedOption
        {
            // The selected option is held by the text box's Field, so the text box is the single
            // source of truth for it.
            get => tbValue.Field;
            private set
            {
                // An empty option clears the field and caption without running
                // OnSelectedOptionChanged.
                if (string.IsNullOrEmpty(value))
                {
                    tbValue.Field = null;
                    lblCaption.Text = null;
                    return;
                }

                // A hidden option is replaced by the first visible one in Options order; the
                // recursive call then passes this check and stops. With no visible option the
                // selection is cleared and the dropdown button hidden.
                if (!controlPermissions.IsFieldVisible(OutlookItemContainer.FolderName, value))
                {
                    var firstVisibleOption = GetFirstAvailableOption();
                    if (firstVisibleOption == null)
                    {
                        SelectedOption = null;
                        btnShowAvailableOptions.Visible = false;
                    }
                    else
                    {
                        SelectedOption = firstVisibleOption;
                    }
                    return;
                }

                // The field is set first because the later steps and OnSelectedOptionChanged read
                // SelectedOption back from the text box.
                tbValue.Field = value;
                lblCaption.Text = GetOptionCaption(value);
                tbValue.ShowCallButton = IsCallButtonAvailable(value);
                OnSelectedOptionChanged(value);
            }
        }

        private void OnSelectedOptionChanged(string option)
        {
            if (preventOnSelectedOptionChanged)
            {
                return;
            }

            // Permissions are applied for the new field before its value is loaded, because the
            // loader shows placeholder text for a disabled field.
            InitUserPermissions(OutlookItem, OutlookItemContainer.IsNewItem);
            LoadOptionValue(OutlookItem);
            settingsProvider.SaveSelectedOption(Name, option);
        }

        public string SelectedOptionValue
        {
            get => tbValue.Text ?? string.Empty;
            private set
            {
                // Suppresses saving and notification for this programmatic write; the handler
                // still refreshes the mandatory back color.
                suspendValueChangeEvent = true;
                // Also true when no option is selected, since Permission then reports Disabled.
                if (Permission == ControlPermissionType.Disabled)
                {
                    tbValue.Text = ControlPermissions.DISABLED_CONTROL_TEXT;
                }
                else
                {
                    tbValue.Text = value;
                    tbValue.ClearSelection();
                }
                suspendValueChangeEvent = false;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsFilled => Convert.ToString(tbValue.EditValue).Trim().Length >= 1;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public bool IsEditable => Enabled && !ReadOnly;

        [Browsable(false)]
        public OutlookItem OutlookItem => OutlookItemContainer?.DataItem;

        [Category("jalsaRen"), DefaultValue(120)]
        public int TextWidth
        {
            // Measured as the right edge of the dropdown button; setting it moves the button, e.g.
            // value 120 with the 19-pixel button gives Left 101 and a text box starting at 125
            // with the default gap.
            get => btnShowAvailableOptions.Left + btnShowAvailableOptions.Width;
            set
            {
                btnShowAvailableOptions.Left = value - btnShowAvailableOptions.Width;
                RecalculateControlsPositions();
            }
        }
        [Category("jalsaRen"), DefaultValue(5)]
        public int TextToControlDistance
        {
            get => space;
            set
            {
                space = value;
                RecalculateControlsPositions();
            }
        }

        [Category("jalsaRen"), DefaultValue(false)]
        public bool ReadOnly
        {
            get => readOnly;
            set
            {
                if (value == readOnly)
                    return;

                // Keeps the field and the text box's ReadOnly in step.
                readOnly = tbValue.ReadOnly = value;
            }
        }
        [Browsable(false)]
        public bool IsChanged
        {
            // A read-only control never reports changes, whatever the flag holds.
            get => readOnly ? false : isChanged;
            private set => isChanged = value;
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IOutlookItemContainer OutlookItemContainer { get; private set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IResourcesProvider ResourcesProvider { get; private set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IUserLicenseLocalItemStore ItemStore { get; private set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ControlPermissionType Permission
        {
            get
            {
                // For a non-empty option the entry must already exist, which InitUserPermissions
                // guarantees by adding it.
                if (string.IsNullOrEmpty(SelectedOption)) { return ControlPermissionType.Disabled; }
                return permissions[SelectedOption];
            }
            private set
            {
                permissions[SelectedOption] = value;
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ColumnMandatoryType MandatoryType
        {
            get
            {
                // Reports None until SetMandatoryState has stored a state for the selected option.
                if (!string.IsNullOrEmpty(SelectedOption) && mandatory.ContainsKey(SelectedOption)) { return mandatory[SelectedOption]; }
                return ColumnMandatoryType.None;
            }
        }

        private ColumnMandatoryType Mandatory
        {
            get
            {
                // Unlike MandatoryType, this requires both a selected option and a cached entry
                // for it.
                if (string.IsNullOrEmpty(SelectedOption)) {
                    throw new ArgumentNullException(nameof(SelectedOption));
                }

                return mandatory[SelectedOption];
            }
            set
            {
                mandatory[SelectedOption] = value;
            }
        }

        private RibbonBarManager MenuManager
        {
            get
            {
                // The popup menu borrows the ribbon manager of the hosting OutlookForm; any other
                // parent form throws.
                if (ParentForm is OutlookForm outlookForm) { return outlookForm.Ribbon.Manager; }
                throw new InvalidOperationException("Parent form has to be descendant of OutlookForm");
            }
        }


        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string Field
        {
            get => tbValue.Field;
            set { }
        }

        public object EditValue => tbValue.EditValue;

        #endregion // properties

        #region methods

        public void MakeNotChanged()
        {
            IsChanged = false;
        }


        #endregion // methods

        #region IPrintableLabel Members

        /// <summary>
        /// The permission key is the selected option's field name.
        /// </summary>
        public string PermissionKey
        {
            get { return Field; }
        }

        public string PrintLabel
        {
            get { return lblCaption.PrintLabel; }
        }

        #endregion // IPrintableLabel Members

        #region IPrintableControl Members

        public string PrintText
        {
            get { return tbValue.PrintText; }
        }

        #endregion // IPrintableControl Members

        #region IPrintableTextBox Members

        public int MinTextWidth
        {
            get
            {
                // Resources are unreachable in the designer or before initialisation, so a fixed
                // width of 100 is used.
                if (DesignMode || OutlookItemContainer == null)
                {
                    return 100;
                }

                // Widest option caption plus gap plus button, e.g. captions of 60 and 85 pixels
                // with the 19-pixel button give 85 + 10 + 19 = 114; Max needs at least one option.
                return options.Max(x => TextRenderer.MeasureText(GetResource(string.Format(RESOURCE_KEY_FORMAT, x)), lblCaption.Font).Width)
                    + LABEL_TO_OPTIONS_BUTTON_DISTANCE + btnShowAvailableOptions.Width;
            }
        }

        #endregion // IPrintableTextBox Members

        #region ISkipChildControls Members

        public bool SkipChildControls => true;

        #endregion // ISkipChildControls Members

        #region events handlers

        private void tbValue_EditValueChanged(object sender, System.EventArgs e)
        {
            // Only changes typed by the user are saved and announced; the back color is refreshed
            // in both cases.
            if (!suspendValueChangeEvent) {
                SaveValueForCurrentOption(OutlookItem);
                OptionValueChanged?.Invoke(this, SelectedOption, SelectedOptionValue);
            }
            ControlValidationHelper.UpdateControlBackColorByMandatoryRule(this, ItemStore);
        }

        private void btnShowAvailableOptions_Click(object sender, System.EventArgs e)
        {
            // Menu items are built on the first open only; later opens refresh just the check
            // marks, so captions and visibility keep their first-built state.
            if (popupMenu.ItemLinks.IsEmpty())
            {
                CreateMenuItems();
            }
            else
            {
                UpdateMenuItems();
            }

            // The manager is resolved on first click, when the control is known to sit on its
            // parent form.
            if (popupMenu.Manager == null)
            {
                popupMenu.Manager = MenuManager;
            }
            // Shows the menu at the current screen position of the cursor.
            popupMenu.ShowPopup(MousePosition);
        }

        #endregion // events handlers

        /// <summary>
        /// Stores the last chosen option per control name in the user settings kept in the local
        /// item store, under a path per parent module.
        /// </summary>
        private class DBSettingsProvider : IContactEditSettingsProvider
        {
            private readonly ICategorizedSettings userSettings;
            private readonly string settingsPath;

            /// <exception cref="ArgumentNullException">itemStore cannot be null</exception>
            public DBSettingsProvider(ILocalItemStore itemStore, string parentModule)
            {
                if (itemStore is null) {
                    throw new ArgumentNullException(nameof(itemStore));
                }

                userSettings = new SettingsProviders.UserSettings(itemStore);
                // For parentModule "Contacts" the path is "\ContactEdit\Contacts\".
                settingsPath = "\\ContactEdit\\" + parentModule + "\\";
            }

            public string LoadSelectedAvailableOption(string contactEditName, string defaultOption, string[] availableOptions)
            {
                // defaultOption is passed as the value to use when no setting is stored.
                var option = (string)userSettings.GetSetting(contactEditName, settingsPath, defaultOption);

                // Falls back from the stored option to the default and then to an empty string,
                // which the SelectedOption setter treats as no selection.
                if (IsOptionAvailable(option, availableOptions)) {
                    return option;
                }

                if (IsOptionAvailable(defaultOption, availableOptions)) {
                    return defaultOption;
                }

                return string.Empty;
            }

            public void SaveSelectedOption(string contactEditName, string option)
            {
                userSettings.SetSetting(contactEditName, settingsPath, option);
            }

            private static bool IsOptionAvailable(string option, string[] availableOptions)
            {
                // Matches case-insensitively and skips null entries; an empty or null option never
                // counts as available.
                return !string.IsNullOrEmpty(Array.Find(availableOptions, x => x != null &&
                                                                                x.Equals(option, StringComparison.InvariantCultureIgnoreCase)));
            }
        }

        #region IOutlookControl Members

        /// <summary>
        /// Explicit interface members forward to the base control's properties and layout methods.
        /// </summary>
        bool IFieldControl.Enabled
        {
            get => base.Enabled;
            set => base.Enabled = value;
        }

        bool IOutlookControl.Visible
        {
            get => base.Visible;
        }

        void ILabelContainingControl.SuspendLayout()
        {
            SuspendLayout();
        }

        void ILabelContainingControl.ResumeLayout()
        {
            ResumeLayout();
        }

        /// <summary>
        /// Stores the collaborators used by permission, resource and value lookups, then restores
        /// the previously chosen option.
        /// </summary>
        public void InitializeOutlookControl(IUserLicenseLocalItemStore itemStore, IOutlookItemContainer outlookItemContainer, IResourcesProvider resourcesProvider)
        {
            ItemStore = itemStore;
            OutlookItemContainer = outlookItemContainer;
            ResourcesProvider = resourcesProvider;
            controlPermissions = new ControlPermissions(itemStore);
            tbValue.InitializeOutlookControl(itemStore, outlookItemContainer, resourcesProvider);

            if (settingsProvider == null)
            {
                settingsProvider = new DBSettingsProvider(ItemStore, "Contacts");
            }

            // The flag is reset in finally so a failed restore cannot block later option switches.
            preventOnSelectedOptionChanged = true;
            try
            {
                LoadPreviouslySelectedOptionFromSettings();
            }
            finally
            {
                preventOnSelectedOptionChanged = false;
            }
        }

        public void InitUserPermissions(OutlookItem item, bool isNew)
        {
            // With nothing selected the text box is hidden and the control made read-only.
            tbValue.Visible = !string.IsNullOrEmpty(SelectedOption);

            if (string.IsNullOrEmpty(SelectedOption))
            {
                ReadOnly = true;
                return;
            }

            // Each option's permission is computed once; it stays Disabled when there is no item
            // to check against.
            if (!permissions.ContainsKey(SelectedOption))
            {
                Permission = ControlPermissionType.Disabled;
                if (!string.IsNullOrEmpty(SelectedOption) && item != null)
                {
                    Permission = controlPermissions.GetControlPermissionType(item, SelectedOption, isNew);
                }
            }

            // Any other permission value leaves Enabled, ReadOnly and mandatory state untouched.
            switch (Permission)
            {
                default: return;
                case ControlPermissionType.Disabled:
                    // A disabled field is turned off through Enabled rather than ReadOnly and is
                    // never mandatory.
                    ReadOnly = false;
                    Enabled = false;
                    SetMandatoryState(ColumnMandatoryType.None);
                    break;
                case ControlPermissionType.ReadOnly:
                    ReadOnly = true;
                    Enabled = true;
                    SetMandatoryState(ColumnMandatoryType.None);
                    break;
                case ControlPermissionType.Enabled:
                    ReadOnly = false;
                    Enabled = true;
                    // Null lets SetMandatoryState take the cached or folder-rule mandatory state.
                    SetMandatoryState(null);
                    break;

            }
        }

        /// <summary>
        /// Loading is not a user change, so the changed flag is cleared afterwards.
        /// </summary>
        public void LoadItem(OutlookItem item, bool isUpdating)
        {
            LoadOptionValue(item);
            IsChanged = false;
        }

        public void LockItem(bool performLockAction = true)
        {
            // Passing false unlocks the control; the back color is refreshed for the new state.
            ReadOnly = performLockAction;
            ControlValidationHelper.UpdateControlBackColorByMandatoryRule(this, ItemStore);
        }

        /// <summary>
        /// Writes only when the value differs and the field is writable, and always reports
        /// success.
        /// </summary>
        public bool SaveIntoItem(OutlookItem item)
        {
            SaveValueForCurrentOption(item);
            IsChanged = false;
            return true;
        }

        public bool SaveAdditionalData(OutlookItem item)
        {
            return true;
        }

        public void SetMandatoryState(ColumnMandatoryType? forcedMandatoryType = null)
        {

            // A forced state overwrites the cache; otherwise the folder rule is fetched only for
            // options not cached yet.
            if (forcedMandatoryType.HasValue)
            {
                Mandatory = forcedMandatoryType.Value;
            }
            else if (!mandatory.ContainsKey(SelectedOption))
            {
                Mandatory = ControlValidationHelper.GetControlMandatoryState(ItemStore, OutlookItemContainer.FolderName, SelectedOption);
            }

            tbValue.SetMandatoryState(Mandatory);
            ControlValidationHelper.UpdateControlBackColorByMandatoryRule(tbValue, ItemStore);
        }

        public void SetControlValue(object value)
        {
            // Null becomes an empty string; the write does not save into the item, but the control
            // is still marked as changed.
            SelectedOptionValue = (value ?? string.Empty).ToString();
            IsChanged = true;
        }

        public void SetControlValueFromString(string value)
        {
            SetControlValue(value);
        }

        public void SetDefaultValue()
        {
            SetControlValue(null);
        }

        public void SetControlBackColor(Color color)
        {
            tbValue.SetControlBackColor(color);
        }

        #endregion // IOutlookControl Members

        #region Control Overrides

        public override void ResetBackColor()
        {
            tbValue.ResetBackColor();
        }

        protected override void OnSizeChanged(System.EventArgs e)
        {
            base.OnSizeChanged(e);
            // Keeps the button as tall as the text box.
            btnShowAvailableOptions.Height = tbValue.Height;
        }

        protected override void OnClientSizeChanged(System.EventArgs e)
        {
            base.OnClientSizeChanged(e);

            // Pins the button's minimum and maximum height to the control height, keeping its
            // width; nothing changes once they already match.
            if (Size.Height == btnShowAvailableOptions.MaximumSize.Height)
            {
                return;
            }

            btnShowAvailableOptions.MinimumSize = btnShowAvailableOptions.MaximumSize = new Size(btnShowAvailableOptions.MaximumSize.Width, Height);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion // Control Overrides

        #region Custom methods

        public string GetStringValue()
        {
            return SelectedOptionValue;
        }

        private void CreateMenuItems()
        {
            // Items are sorted by their displayed caption using the current culture.
            foreach (var option in options.OrderBy(option => GetOptionCaption(option), StringComparer.CurrentCulture))
            {
                var optionCaption = GetOptionCaption(option);
                // Checked when the field has a value, preferring the live value of another control
                // bound to the same field.
                var isOptionChecked = !string.IsNullOrEmpty(GetOptionValueOrEmpty(OutlookItem, option, true));
                // Options hidden by field visibility rules are created but never shown.
                var menuItem = new BarCheckItem(MenuManager, isOptionChecked)
                {
                    Caption = optionCaption,
                    Tag = option,
                    Visibility = IsOptionVisible(option) ? BarItemVisibility.Always : BarItemVisibility.Never
                };
                // The lambda captures this option, so a click routes it through the SelectedOption
                // setter with its visibility fallback.
                menuItem.ItemClick += (sender, e) => SelectedOption = option;
                popupMenu.ItemLinks.Add(menuItem);
            }
        }

        private void UpdateMenuItems()
        {
            foreach (BarCheckItemLink menuItemLink in popupMenu.ItemLinks)
            {
                var option = (string)menuItemLink.Item.Tag;
                var value = GetOptionValueOrEmpty(OutlookItem, option, true);
                var isOptionChecked = !string.IsNullOrEmpty(value);
                ((BarCheckItem)menuItemLink.Item).Checked = isOptionChecked;
            }
        }

        private bool IsOptionVisible(string option)
        {
            if (string.IsNullOrEmpty(option))
            {
                return false;
            }

            if (!controlPermissions.IsFieldVisible(OutlookItemContainer.FolderName, option))
            {
                return false;
            }

            return true;
        }

        private void RecalculateControlsPositions()
        {
            // The text box starts after the button and gap and fills the rest, e.g. width 260,
            // button at 116 of width 19, gap 5 gives Left 140 and Width 120.
            tbValue.Left = btnShowAvailableOptions.Left + btnShowAvailableOptions.Width + TextToControlDistance;
            tbValue.Width = Width - tbValue.Left;
        }

        private void LoadPreviouslySelectedOptionFromSettings()
        {
            // The control's Name is the settings key, so controls sharing a Name share the saved
            // option.
            SelectedOption = settingsProvider.LoadSelectedAvailableOption(Name, DefaultOption, Options);
        }

        private void LoadOptionValue(OutlookItem item)
        {
            SelectedOptionValue = GetOptionValueOrEmpty(item, SelectedOption, false);
        }

        private void SaveValueForCurrentOption(OutlookItem item)
        {
            // Nothing is written for a disabled or read-only field, a missing item or no selected
            // option.
            if (Permission == ControlPermissionType.Disabled || Permission == ControlPermissionType.ReadOnly
                || item == null || string.IsNullOrEmpty(SelectedOption)) {
                return;
            }

            // An unchanged value is not rewritten, so IsChanged only turns true on a real
            // difference.
            if (GetOptionValueOrEmpty(item, SelectedOption, false).Equals(SelectedOptionValue)) {
                return;
            }

            IsChanged = true;
            item[SelectedOption] = SelectedOptionValue;
            tbValue.SaveIntoItem(item);
        }

        private bool IsCallButtonAvailable(string option)
        {
            // An empty exclusion list shows the call button for every option.
            if (optionsWithoutCallButton.IsEmpty())
            {
                return true;
            }

            // Uses an exact, case-sensitive match, unlike the settings lookup.
            return Array.IndexOf(optionsWithoutCallButton, option) < 0;
        }

        private string GetFirstAvailableOption()
        {
            // Scans in Options order, not in the menu's caption order.
            foreach (var option in options)
            {
                if (!string.IsNullOrEmpty(option) && controlPermissions.IsFieldVisible(OutlookItemContainer.FolderName, option))
                {
                    return option;
                }
            }

            return null;
        }

        private string GetOptionValueOrEmpty(OutlookItem item, string option, bool checkEditValueOnControls)
        {
            if (item == null || string.IsNullOrEmpty(option))
            {
                return string.Empty;
            }

            // With checkEditValueOnControls, the first other control bound to this field supplies
            // its edit value, so unsaved edits elsewhere count; Convert.ToString turns null into
            // an empty string.
            var itemValue = item[option];
            if (checkEditValueOnControls)
            {
                var control = OutlookItemContainer.Controls.GetFieldControls(option).FirstOrDefault();
                itemValue = control != null ? control.EditValue : itemValue;
            }

            return Convert.ToString(itemValue);
        }

        private string GetOptionCaption(string option)
        {
            if (string.IsNullOrEmpty(option))
            {
                return string.Empty;
            }

            return GetResource(string.Format(RESOURCE_KEY_FORMAT, option));
        }

        private string GetResource(string key)
        {
            // Requires the container to have a parent detail form.
            return OutlookItemContainer.ParentItemDetailForm.GetFormResourceString(key);
        }
        #endregion // Custom methods

        #region Component Designer generated code

        /// <summary>
        /// Lays out a 260-pixel-wide row with the label at 0, the 19-pixel dropdown button at 116
        /// and the text box from 140; the popup menu is owned by components, so Dispose releases
        /// it.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            btnShowAvailableOptions = new SimpleButton();
            popupMenu = new PopupMenu(components);
            tbValue = new jalsaRenPhoneBox();
            lblCaption = new PrintableLangLabel();
            ((ISupportInitialize)popupMenu).BeginInit();
            SuspendLayout();
            // 
            // btnShowAvailableOptions
            // 
            btnShowAvailableOptions.AllowFocus = false;
            btnShowAvailableOptions.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            btnShowAvailableOptions.BackgroundImageLayout = ImageLayout.Center;
            btnShowAvailableOptions.ImageOptions.Location = ImageLocation.MiddleCenter;
            btnShowAvailableOptions.Location = new Point(116, 0);
            btnShowAvailableOptions.Margin = new Padding(0);
            btnShowAvailableOptions.MaximumSize = new Size(19, 20);
            btnShowAvailableOptions.MinimumSize = new Size(19, 20);
            btnShowAvailableOptions.Name = "btnShowAvailableOptions";
            btnShowAvailableOptions.Size = new Size(19, 20);
            btnShowAvailableOptions.TabIndex = 2;
            btnShowAvailableOptions.Click += btnShowAvailableOptions_Click;
            // 
            // popupMenu
            // 
            popupMenu.Name = "popupMenu";
            // 
            // tbValue
            // 
            tbValue.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            tbValue.EditValue = "";
            tbValue.Field = null;
            tbValue.Location = new Point(140, 0);
            tbValue.MinimumSize = new Size(80, 20);
            tbValue.Name = "tbValue";
            tbValue.ReadOnly = false;
            tbValue.Size = new Size(120, 20);
            tbValue.TabIndex = 1;
            tbValue.EditValueChanged += tbValue_EditValueChanged;
            // 
            // lblCaption
            // 
            lblCaption.Appearance.Options.UseTextOptions = true;
            lblCaption.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            lblCaption.AutoEllipsis = true;
            lblCaption.Location = new Point(0, 0);
            lblCaption.MaximumSize = new Size(0, 20);
            lblCaption.MinimumSize = new Size(0, 20);
            lblCaption.Name = "lblCaption";
            lblCaption.Size = new Size(0, 20);
            lblCaption.TabIndex = 0;
            // 
            // ContactEdit
            // 
            Controls.Add(btnShowAvailableOptions);
            Controls.Add(tbValue);
            Controls.Add(lblCaption);
            Margin = new Padding(0);
            MinimumSize = new Size(160, 20);
            Name = "ContactEdit";
            Size = new Size(260, 20);
            UseTransparentBackground = true;
            ((ISupportInitialize)popupMenu).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion // Component Designer generated code
    }
}
