/*
 * A one-row DevExpress control that edits one direction of a Pohoda synchronization object. It has
 * an activation checkbox, a read-only filter box, a filter dialog button and a manual-run button.
 * Set IsImportToPohoda before calling Initialize, because Initialize uses it to pick which
 * direction's flags, activation state and saved filter to load. Checkbox changes and confirmed
 * filters are written through the settings provider at once. Two instances can be linked through
 * ParentSettings and ChildSettings: checking the child turns the parent on, and saving a new
 * filter resets the child's last-synchronized state.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraLayout;
using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Administration.Pages.SynchronizationPohodaPage.Dialogs;
using jalsaRen.Core.Api.Pohoda.Data.SynchronizationObjects;
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common.Lang;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Resources;

namespace jalsaRen.Core.Administration.Pages.SynchronizationPohodaPage.Controls
{
    internal class SynchronizationFilterSettings : DevExpress.XtraEditors.XtraUserControl
    {
        #region Members

        private AdministrationInterfacePohodaSettingsProvider settingsProvider;
        private SynchronizationObjectBase synchronizationObject;
        private jalsaRenWSManagementStore itemStore;
        /// <summary>
        /// Display filter text as loaded by Initialize or as last written by SaveFilterSetting;
        /// null when the object has no filter settings for this direction.
        /// </summary>
        private string savedFilterString;

        private IContainer components;
        private LangButton btnRunManually;
        private LangButton btnFilter;
        private FilterTextEdit txtFilter;
        private LangCheckBox chkSynchronizationActive;
        private LayoutControl LayoutControl;
        private LayoutControlGroup layoutControlGroup1;
        private LayoutControlItem layoutControlItem1;
        private LayoutControlItem layoutControlItem2;
        private LayoutControlItem layoutControlItem3;
        private LayoutControlItem layoutControlItem4;

        #endregion

        #region Constructors

        public SynchronizationFilterSettings()
        {
            this.InitializeComponent();

            // max height fixation
            this.txtFilter.SizeChanged += (s, e) =>
            {
                // A width of 0 leaves the width unlimited, while the height is pinned to the
                // filter box so the control never grows taller than one row.
                this.MaximumSize = new System.Drawing.Size(0, this.txtFilter.Size.Height);
            };
        }

        #endregion

        #region Events

        public event EventHandler RunManuallyRequest;

        public event EventHandler ActivationStatusChanged;

        #endregion

        #region Properties

        [Category("jalsaRen")]
        public bool IsImportToPohoda
        {
            get => isImportToPohoda;
            set
            {
                // Besides storing the direction, the setter switches the checkbox caption between
                // the to-Pohoda and from-Pohoda resource strings.
                isImportToPohoda = value;
                this.chkSynchronizationActive.Text = value ? this.GetResourceString("ToPohodaActivation") : this.GetResourceString("FromPohodaActivation");
            }
        }

        private bool isImportToPohoda;

        [Category("jalsaRen")]
        public bool ActivationStatus
        {
            get => this.chkSynchronizationActive.Checked;
            set => this.chkSynchronizationActive.Checked = value;
        }

        [Category("jalsaRen")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue("false")]
        public bool TranslateFilterString
        {
            get => this.txtFilter.TranslateFilterString;
            set => this.txtFilter.TranslateFilterString = value;
        }

        /// <summary>
        /// The linked opposite-direction control whose activation is forced on when this one is
        /// checked; null when not linked.
        /// </summary>
        internal SynchronizationFilterSettings ParentSettings { get; set; }

        /// <summary>
        /// The linked control whose object's last-synchronized state is reset after this control
        /// saves a changed filter.
        /// </summary>
        internal SynchronizationFilterSettings ChildSettings { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// All three arguments are required. The other members rely on the stored provider, object
        /// and store, so call this before the user can interact with the control.
        /// </summary>
        public void Initialize(AdministrationInterfacePohodaSettingsProvider settingsProvider, SynchronizationObjectBase synchronizationObject, jalsaRenWSManagementStore itemStore)
        {
            if (settingsProvider == null)
            {
                throw new ArgumentNullException(nameof(settingsProvider));
            }

            if (synchronizationObject == null)
            {
                throw new ArgumentNullException(nameof(synchronizationObject));
            }

            if (itemStore == null)
            {
                throw new ArgumentNullException(nameof(itemStore));
            }

            // When the object does not support this direction, the whole control is disabled, but
            // initialization still continues so the stored state is displayed.
            if (!(this.IsImportToPohoda ? synchronizationObject.CanImportToPohoda : synchronizationObject.CanImportFromPohoda))
            {
                this.Enabled = false;
            }

            this.settingsProvider = settingsProvider;
            this.synchronizationObject = synchronizationObject;
            this.itemStore = itemStore;

            // The checkbox is set before its handlers are attached at the end, so loading the
            // stored state neither raises ActivationStatusChanged nor writes the value back.
            this.chkSynchronizationActive.Checked = this.IsImportToPohoda ? synchronizationObject.IsImportToPohodaActive : synchronizationObject.IsImportFromPohodaActive;

            var filterSettings = this.IsImportToPohoda ? synchronizationObject.SynchronizationFilterImportToPohoda : synchronizationObject.SynchronizationFilterImportFromPohoda;
            this.savedFilterString = filterSettings?.GetItemDataDisplayText("Filter");
            this.txtFilter.Initialize(this.itemStore, this.savedFilterString, this.synchronizationObject.SynchronizationFolderName);

            // Only the to-Pohoda direction takes its manual-run availability from the object; the
            // other direction keeps the button's designer state.
            if (this.IsImportToPohoda)
            {
                this.btnRunManually.Enabled = synchronizationObject.CanPerformManualImportToPohoda;
            }

            this.chkSynchronizationActive.EditValueChanging += this.OnSynchronizationActiveEditValueChanging;
            this.chkSynchronizationActive.CheckedChanged += this.OnSynchronizationActiveCheckedChanged;
        }

        protected override DevExpress.Utils.Controls.IXtraResizableControl GetInnerIXtraResizableControl()
        {
            // Returning the inner layout control lets the DevExpress layout use its size
            // constraints; while disposing, or with the proxy disabled, none are exposed.
            if (this.Disposing || !this.EnableIXtraResizeableControlInterfaceProxy)
            {
                return null;
            }

            return this.LayoutControl;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Handlers

        /// <summary>
        /// Tlačítko pro ruční spuštění synchronizace.
        /// </summary>
        private void btnRunManually_Click(object sender, EventArgs e)
        {
            // When the licence check shows the upgrade prompt (returns true), the request is
            // dropped without raising RunManuallyRequest.
            if (itemStore.ShowUpgradeLicenceWhenFunctionalityIsRestricted(Functionality.PohodaIntegration))
            {
                return;
            }

            // The clicked button is passed on as the sender, not this control.
            this.RunManuallyRequest?.Invoke(sender, e);
        }

        /// <summary>
        /// Tlačítko pro nastavení filtru.
        /// </summary>
        private void btnFilter_Click(object sender, EventArgs e)
        {
            using (var dialog = new FilterDialog(this.itemStore, this.synchronizationObject, this.txtFilter.FilterString, this.IsImportToPohoda)
            {
                Width = 600
            })
            {
                dialog.ShowDialog();

                // Cancelling leaves both the text box and the stored settings unchanged.
                if (dialog.DialogResult != DialogResult.OK)
                {
                    return;
                }

                this.txtFilter.SetFilterString(dialog.FilterString);
                // The text is read back from the box after setting it, so the stored display
                // filter matches what the box holds. It is paired with the dialog's SQL form.
                this.SaveFilterSetting(this.txtFilter.FilterString, dialog.GetSqlFilterString());
            }
        }

        /// <summary>
        /// Metoda pro uložení nastavení filtru.
        /// </summary>
        private void SaveFilterSetting(string filterString, string sqlFilterString)
        {
            // Initialize later reads the "Filter" key back through GetItemDataDisplayText;
            // "SQLFilter" carries the SQL form alongside it.
            var settings = new System.Collections.Generic.Dictionary<string, string> {
                { "Filter", filterString },
                { "SQLFilter", sqlFilterString }
            };

            var serializedSetting = new KeyValueSequenceBuilder().ComposeKeyValueSequence(settings);

            var filterValueString = this.savedFilterString;

            // The comparison uses the display filter as it was loaded or last saved here, so
            // saving the text already stored neither writes nor resets again.
            if (filterValueString == filterString)
            {
                return;
            }

            //Uložení nastavení do databáze.
            this.settingsProvider.SetSynchronizationObjectGlobalSettingValue(this.synchronizationObject.Name, SynchronizationObjectGlobalSettingNames.FilterDefinition, this.IsImportToPohoda, serializedSetting);
            // Updated only after the write, so a later save of the same text returns early.
            this.savedFilterString = filterString;

            if (this.ChildSettings == null)
            {
                return;
            }

            // The reset targets the child's synchronization object, not this control's object.
            this.settingsProvider.ResetLastSynchronized(this.ChildSettings.synchronizationObject.Name);
        }

        /// <summary>
        /// Událost, která se spustí před samotnou aktivací nastavení.
        /// </summary>
        private void OnSynchronizationActiveEditValueChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            //Při aktivaci se nesmí dostat do stavu, kdy nebude aktivní ani jeden ze směrů.
            //proto je na tohle místo vloženo toto na první pohled irelevantní pokračování.
            if (this.ParentSettings == null || this.ParentSettings.ActivationStatus || !(bool)e.NewValue)
            {
                // Example: the parent is unchecked and the user checks this box, so NewValue is
                // true and the parent is checked here. The parent's own CheckedChanged handler
                // then persists its activation. Unchecking, or having no parent, changes nothing.
                return;
            }

            this.ParentSettings.ActivationStatus = true;
        }

        private void OnSynchronizationActiveCheckedChanged(object sender, EventArgs e)
        {
            // Listeners are notified before the new state is persisted, with this control as the
            // sender.
            this.ActivationStatusChanged?.Invoke(this, e);
            this.settingsProvider.SetSynchronizationObjectGlobalSettingValue(this.synchronizationObject.Name, SynchronizationObjectGlobalSettingNames.Activation, this.IsImportToPohoda, this.chkSynchronizationActive.Checked);
        }

        #endregion

        #region Component Designer generated code

        /// <summary>
        /// Lays out one 499x24 row: the checkbox fixed at 183 wide from x=0, the filter box from
        /// x=183 taking the unconstrained remaining width, and both buttons fixed at 84 wide at
        /// x=331 and x=415. The filter box is read-only, so the filter can only be changed through
        /// the dialog.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnRunManually = new LangButton();
            this.LayoutControl = new LayoutControl();
            this.btnFilter = new LangButton();
            this.chkSynchronizationActive = new LangCheckBox();
            this.layoutControlGroup1 = new LayoutControlGroup();
            this.layoutControlItem1 = new LayoutControlItem();
            this.layoutControlItem2 = new LayoutControlItem();
            this.layoutControlItem4 = new LayoutControlItem();
            this.txtFilter = new FilterTextEdit();
            this.layoutControlItem3 = new LayoutControlItem();
            ((ISupportInitialize)(this.LayoutControl)).BeginInit();
            this.LayoutControl.SuspendLayout();
            ((ISupportInitialize)(this.chkSynchronizationActive.Properties)).BeginInit();
            ((ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem4)).BeginInit();
            ((ISupportInitialize)(this.txtFilter.Properties)).BeginInit();
            ((ISupportInitialize)(this.layoutControlItem3)).BeginInit();
            this.SuspendLayout();
            // 
            // btnRunManually
            // 
            this.btnRunManually.Location = new System.Drawing.Point(417, 0);
            this.btnRunManually.MaximumSize = new System.Drawing.Size(80, 0);
            this.btnRunManually.MinimumSize = new System.Drawing.Size(80, 0);
            this.btnRunManually.Name = "btnRunManually";
            this.btnRunManually.Size = new System.Drawing.Size(80, 24);
            this.btnRunManually.StyleController = this.LayoutControl;
            this.btnRunManually.TabIndex = 34;
            this.btnRunManually.Text = "RunManually";
            this.btnRunManually.Translate = "RunManually";
            this.btnRunManually.Click += new EventHandler(this.btnRunManually_Click);
            // 
            // LayoutControl
            // 
            this.LayoutControl.AllowCustomization = false;
            this.LayoutControl.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.LayoutControl.Controls.Add(this.btnRunManually);
            this.LayoutControl.Controls.Add(this.btnFilter);
            this.LayoutControl.Controls.Add(this.txtFilter);
            this.LayoutControl.Controls.Add(this.chkSynchronizationActive);
            this.LayoutControl.Location = new System.Drawing.Point(0, 0);
            this.LayoutControl.Name = "LayoutControl";
            this.LayoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(693, 117, 650, 371);
            this.LayoutControl.OptionsView.UseParentAutoScaleFactor = true;
            this.LayoutControl.Root = this.layoutControlGroup1;
            this.LayoutControl.Size = new System.Drawing.Size(499, 24);
            this.LayoutControl.TabIndex = 35;
            // 
            // btnFilter
            // 
            this.btnFilter.Location = new System.Drawing.Point(332, 0);
            this.btnFilter.MaximumSize = new System.Drawing.Size(80, 0);
            this.btnFilter.MinimumSize = new System.Drawing.Size(80, 0);
            this.btnFilter.Name = "btnFilter";
            this.btnFilter.Size = new System.Drawing.Size(80, 24);
            this.btnFilter.StyleController = this.LayoutControl;
            this.btnFilter.TabIndex = 32;
            this.btnFilter.Text = "Filter";
            this.btnFilter.Translate = "Filter";
            this.btnFilter.Click += new EventHandler(this.btnFilter_Click);
            // 
            // chkSynchronizationActive
            // 
            this.chkSynchronizationActive.Location = new System.Drawing.Point(1, 1);
            this.chkSynchronizationActive.Name = "chkSynchronizationActive";
            this.chkSynchronizationActive.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.FromArgb(40, 40, 40);
            this.chkSynchronizationActive.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.chkSynchronizationActive.Properties.AppearanceReadOnly.ForeColor = System.Drawing.Color.FromArgb(40, 40, 40);
            this.chkSynchronizationActive.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            this.chkSynchronizationActive.Properties.Caption = "Text";
            this.chkSynchronizationActive.Size = new System.Drawing.Size(180, 20);
            this.chkSynchronizationActive.StyleController = this.LayoutControl;
            this.chkSynchronizationActive.TabIndex = 30;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] {
                this.layoutControlItem1,
                this.layoutControlItem2,
                this.layoutControlItem3,
                this.layoutControlItem4});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(499, 24);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.btnRunManually;
            this.layoutControlItem1.Location = new System.Drawing.Point(415, 0);
            this.layoutControlItem1.MaxSize = new System.Drawing.Size(84, 0);
            this.layoutControlItem1.MinSize = new System.Drawing.Size(84, 22);
            this.layoutControlItem1.Name = "btnRunManuallyitem";
            this.layoutControlItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 0, 0);
            this.layoutControlItem1.Size = new System.Drawing.Size(84, 24);
            this.layoutControlItem1.SizeConstraintsType = SizeConstraintsType.Custom;
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.btnFilter;
            this.layoutControlItem2.Location = new System.Drawing.Point(331, 0);
            this.layoutControlItem2.MaxSize = new System.Drawing.Size(84, 0);
            this.layoutControlItem2.MinSize = new System.Drawing.Size(84, 22);
            this.layoutControlItem2.Name = "btnFilteritem";
            this.layoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(1, 1, 0, 0);
            this.layoutControlItem2.Size = new System.Drawing.Size(84, 24);
            this.layoutControlItem2.SizeConstraintsType = SizeConstraintsType.Custom;
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.ContentVertAlignment = DevExpress.Utils.VertAlignment.Center;
            this.layoutControlItem4.Control = this.chkSynchronizationActive;
            this.layoutControlItem4.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem4.MaxSize = new System.Drawing.Size(183, 23);
            this.layoutControlItem4.MinSize = new System.Drawing.Size(183, 23);
            this.layoutControlItem4.Name = "chkSynchronizationActiveitem";
            this.layoutControlItem4.Padding = new DevExpress.XtraLayout.Utils.Padding(1, 2, 0, 0);
            this.layoutControlItem4.Size = new System.Drawing.Size(183, 24);
            this.layoutControlItem4.SizeConstraintsType = SizeConstraintsType.Custom;
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // txtFilter
            // 
            this.txtFilter.Location = new System.Drawing.Point(185, 0);
            this.txtFilter.Name = "txtFilter";
            this.txtFilter.Properties.AutoHeight = false;
            this.txtFilter.Properties.ReadOnly = true;
            this.txtFilter.Size = new System.Drawing.Size(144, 24);
            this.txtFilter.StyleController = this.LayoutControl;
            this.txtFilter.TabIndex = 31;
            this.txtFilter.TranslateFilterString = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.txtFilter;
            this.layoutControlItem3.Location = new System.Drawing.Point(183, 0);
            this.layoutControlItem3.Name = "txtFilteritem";
            this.layoutControlItem3.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 0, 0);
            this.layoutControlItem3.Size = new System.Drawing.Size(148, 24);
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // SynchronizationFilterSettings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.LayoutControl);
            this.MinimumSize = new System.Drawing.Size(200, 24);
            this.Name = "SynchronizationFilterSettings";
            this.Size = new System.Drawing.Size(499, 24);
            ((ISupportInitialize)(this.LayoutControl)).EndInit();
            this.LayoutControl.ResumeLayout(false);
            ((ISupportInitialize)(this.chkSynchronizationActive.Properties)).EndInit();
            ((ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((ISupportInitialize)(this.txtFilter.Properties)).EndInit();
            ((ISupportInitialize)(this.layoutControlItem3)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
