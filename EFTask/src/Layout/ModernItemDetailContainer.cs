/*
 * Adds task-specific header buttons (mark complete, recurrence, skip occurrence) and Outlook
 * synchronize/open menu items to the base item detail container, and keeps their state in step
 * with the task. GetAdditionalHeaderCommands creates each descriptor and stores it in a field, and
 * the click handlers and UpdateOutlookRibbonButtonsState then change those same fields. Because
 * the method is an iterator, the fields stay null until the sequence is enumerated. Button state
 * is recomputed after the parent form refreshes, after the recurrence and skip actions, and when
 * the item type changes. The designer section lays out the basic task fields on the left and a
 * rich-text note on the right.
 */
namespace EFTask.Layout
{
    #region Using

    using System.Collections.Generic;
    using DevExpress.XtraLayout;
    using jalsaRen.Core;
    using jalsaRen.Core.Data;
    using jalsaRen.Core.FormsCommon;
    using jalsaRen.Core.FormsCommon.Models;
    using jalsaRen.Core.GUI;
    using jalsaRen.Core.GUI.Common;
    using jalsaRen.Core.OutlookAccess.Interfaces;
    using Design = jalsaRen.Core.GUI.Common.Design;
    using jalsaRen.Core.GUI.Common.Lang;
    using jalsaRen.Core.GUI.EventArgs;
    using jalsaRen.Core.GUI.Interfaces;
    using jalsaRen.Core.GUI.Lang;
    using jalsaRen.Core.GUI.WPF;
    using jalsaRen.Core.GUI.WPF.Forms.Models.HeaderObjectsDescriptors;
    using jalsaRen.Core.GUI.WPF.Forms.Models.MenuItemDescriptors;
    using jalsaRen.Core.GUI.WPF.Interfaces;
    using jalsaRen.Core.Interfaces;
    using jalsaRen.Core.Licence.Enumerations;
    using jalsaRen.Core.OutlookAccess;

    #endregion

    /// <summary>
    /// Contains the controls of the modern item detail container class.
    /// </summary>
    public class ModernItemDetailContainer : ItemDetailContainerBase
    {
        protected override bool InitializeOnParentFormAssignment => false;

        private SynchronizeWithOutlookMenuItemDescriptor<TaskItem> synchronizeWithOutlookMenuItem;

        private OpenInOutlookMenuItemDescriptor<TaskItem> openInOutlookMenuItem;

        /// <summary>
        /// Header descriptors assigned during GetAdditionalHeaderCommands and then updated in
        /// place, so the rendered buttons follow property changes rather than being rebuilt.
        /// </summary>
        private ToggleHeaderButtonDescriptor markCompleteHeaderButtonDescriptor;
        private ToggleHeaderButtonDescriptor recurrenceHeaderButtonDescriptor;
        private HeaderButtonDescriptor skipOccurrenceHeaderButtonDescriptor;

        /// <summary>
        /// Returns the designer-created ModernLayoutControl, which is null until
        /// InitializeComponent has run.
        /// </summary>
        public override jalsaRenOutlookFormLayoutControl LayoutControl => layoutControl;

        public ModernItemDetailContainer()
        {
            // InitializeComponent creates layoutControl, so it must run before the cast and event
            // subscription below.
            InitializeComponent();

            ((jalsaRenOutlookFormLayoutControl)layoutControl).GiveFocusToCustomControl += this.OnGiveFocusToCustomControl;
        }

        protected override void Initialize(IDataItemDetailForm parentForm)
        {
            base.Initialize(parentForm);

            // Re-evaluates the header buttons whenever the form reloads its data. Each call to
            // Initialize adds another handler.
            parentForm.AfterRefreshed += (sender, e) => this.UpdateOutlookRibbonButtonsState();
        }

        /// <summary>
        /// Each descriptor is assigned to its field at the moment it is yielded, so the sequence
        /// must be enumerated before any handler or state update touches those fields.
        /// </summary>
        protected override IEnumerable<IHeaderObjectDescriptor> GetAdditionalHeaderCommands()
        {
            var isTaskCompleted = this.IsTaskCompleted();

            // A completed task gives Enabled false and Checked true. An open task is enabled only
            // if IsMarkTaskCompleteEnabled also allows it.
            yield return this.markCompleteHeaderButtonDescriptor = new ToggleHeaderButtonDescriptor(this.OnMarkTaskCompleteClick, "MI_MarkComplete", "TaskCompleted", "MI_MarkComplete_TOOLTIP",
                this.GetType().Assembly)
            {
                Enabled = !isTaskCompleted && this.IsMarkTaskCompleteEnabled(),
                Checked = isTaskCompleted
            };

            // Subscribed while enumerating, so enumerating the sequence twice adds this handler
            // twice.
            this.ItemTypeControl.EditValueChanged += (sender, e) => this.UpdateMarkCompletedButtonState(this.IsTaskCompleted());

            yield return this.recurrenceHeaderButtonDescriptor = new ToggleHeaderButtonDescriptor(this.OnRecurrenceButtonClick, "MI_Recurrence", "TaskRecurrence",
                "MI_Recurrence_TOOLTIP", this.GetType().Assembly, Functionality.TasksRecurrentTasks)
            {
                Enabled = !isTaskCompleted,
                Checked = this.IsTaskOccurrenceExists()
            };

            // Shown only for an item with an occurrence that is not itself the recurrence. For
            // example, an occurrence that exists with IsTaskRecurrence false is visible. It is
            // then enabled only if the task is open and IsSkipOccurenceEnabled is true.
            var displaySkipOccurrenceButton = this.recurrenceHeaderButtonDescriptor.Checked && !this.IsTaskRecurrence();

            yield return this.skipOccurrenceHeaderButtonDescriptor = new HeaderButtonDescriptor(this.OnSkipOccurrenceButtonClick, "MI_SkipOccurrence", "TaskSkipOccurrence",
                "MI_SkipOccurrence_TOOLTIP", this.GetType().Assembly, restrictedByFunctionality: Functionality.TasksRecurrentTasks)
            {
                Visibility = displaySkipOccurrenceButton ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed,
                Enabled = displaySkipOccurrenceButton && !isTaskCompleted && this.IsSkipOccurenceEnabled()
            };

            // The menu descriptors get callbacks into SynchronizeWithOutlook and OpenInOutlook
            // below. UpdateSynchronizationMenuItemsStatus later asks them to re-read their state.
            yield return this.synchronizeWithOutlookMenuItem = new SynchronizeWithOutlookMenuItemDescriptor<TaskItem>(this.ParentItemDetailForm, this.SynchronizeWithOutlook);
            yield return this.openInOutlookMenuItem = new OpenInOutlookMenuItemDescriptor<TaskItem>(this.ParentItemDetailForm, this.OpenInOutlook);
        }

        #region Event handlers

        private void OnMarkTaskCompleteClick()
        {
            // On failure the toggle the user just set is cleared and the form stays open. On
            // success the form closes.
            if (!this.MarkTaskComplete())
            {
                this.markCompleteHeaderButtonDescriptor.Checked = false;
                return;
            }

            this.ParentItemDetailForm.Close();
        }

        private void OnRecurrenceButtonClick()
        {
            // The manual flip is temporary, because UpdateOutlookRibbonButtonsState resets Checked
            // from IsTaskOccurrenceExists after the dialog. The final state therefore follows the
            // data.
            this.recurrenceHeaderButtonDescriptor.Checked = !this.recurrenceHeaderButtonDescriptor.Checked;

            this.ShowRecurenceDialog();
            this.UpdateOutlookRibbonButtonsState();
        }

        private void OnSkipOccurrenceButtonClick()
        {
            this.SkipOccurence();
            this.UpdateOutlookRibbonButtonsState();
        }

        private void SynchronizeWithOutlook()
        {
            Design.DisplayWaitCursor(() =>
            {
                // A null base item marks the task as only temporarily saved. The using block
                // disposes any item that is returned.
                var itemWasTemporarySaved = false;
                using (var item = Library.GetBaseItem(OutlookApplicationManager.Instance, this.DataItem))
                    itemWasTemporarySaved = (item == null);

                // The menu item's current Checked value is inverted, so a click turns
                // synchronization off if it was on, and on if it was off.
                var synchronize = !this.synchronizeWithOutlookMenuItem.Checked;

                Library.SetSynchronizeWithOutlook(OutlookApplicationManager.Instance, this.DataItem, synchronize, this.ItemStore as IOutlookItemStore);

                // Categories are attached only when synchronization is being switched on for an
                // item that had no base item and the automatic-categorization setting is enabled.
                if (synchronize && itemWasTemporarySaved && ApplicationSettings.CategorizeSavedTasksAutomatically)
                {
                    new CategoriesManager(this.ItemStore, this.PermissionsManager).CreateCategoriesRelations(this.DataItem,
                        ApplicationSettings.CategorizedSavedTaskCategories, true, false);
                }

                // Makes the synchronize and open menu items re-read their checked and enabled
                // state after the change.
                this.UpdateSynchronizationMenuItemsStatus();
            });
        }

        private void OpenInOutlook()
        {
            Design.DisplayWaitCursor(() =>
            {
                OutlookApplicationManager.Instance.DisplayExistingItem(this.DataItem);
            });
        }

        #endregion

        private void UpdateSynchronizationMenuItemsStatus()
        {
            this.synchronizeWithOutlookMenuItem.InvalidateIsChecked();
            this.synchronizeWithOutlookMenuItem.InvalidateIsEnabled();
            this.openInOutlookMenuItem.InvalidateIsEnabled();
        }

        /// <summary>
        /// Applies the same rules GetAdditionalHeaderCommands uses at creation, reading fresh task
        /// state each time.
        /// </summary>
        private void UpdateOutlookRibbonButtonsState()
        {
            var taskCompleted = this.IsTaskCompleted();

            this.UpdateMarkCompletedButtonState(taskCompleted);

            this.recurrenceHeaderButtonDescriptor.Enabled = !taskCompleted;
            this.recurrenceHeaderButtonDescriptor.Checked = this.IsTaskOccurrenceExists();

            this.skipOccurrenceHeaderButtonDescriptor.Visibility = this.recurrenceHeaderButtonDescriptor.Checked && !this.IsTaskRecurrence()
                ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;

            // Reads the Visibility set just above, so the two assignments must stay in this order.
            this.skipOccurrenceHeaderButtonDescriptor.Enabled = this.skipOccurrenceHeaderButtonDescriptor.Visibility == System.Windows.Visibility.Visible && !taskCompleted && this.IsSkipOccurenceEnabled();
        }

        private void UpdateMarkCompletedButtonState(bool isTaskCompleted)
        {
            this.markCompleteHeaderButtonDescriptor.Enabled = !isTaskCompleted && this.IsMarkTaskCompleteEnabled();
            this.markCompleteHeaderButtonDescriptor.Checked = isTaskCompleted;
        }

        #region Auto-generated code
        //Form overrides dispose to clean up the component list.
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer component container only on explicit disposal, not during
            // finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.ComponentModel.IContainer components;

        private jalsaRen.Core.GUI.jalsaRenRichEditWithToolBar txtBody;
        private jalsaRen.Core.GUI.WPF.ModernLayoutControl layoutControl;
        private PrintableLangLayoutControlGroup layoutControlGroup1;
        private PrintableLangLayoutControlGroup layoutControlGroup2;
        private jalsaRen.Core.GUI.Layout.PictureLayoutControlItem lciPicture;
        private EmptySpaceItem emptySpaceItem1;
        private PrintableLangLayoutControlGroup lcgNote;
        private LangLayoutControlItem lciBody;
        private jalsaRen.Core.GUI.jalsaRenGeneralCustomFieldsLayoutItem layoutControlItem5;
        private EmptySpaceItem emptySpaceItem2;
        private LangLayoutControlItem lciTaskParent;
        private LangLayoutControlItem lciCompany;
        private LangLayoutControlItem lciContact;
        private LangLayoutControlItem lciPriority;
        private LangLayoutControlItem lciPercentComplete;
        private LangLayoutControlItem lciStartDate;
        private LangLayoutControlItem lciDueDate;
        private LangLayoutControlItem lciSolver;
        private LangLayoutControlItem lciDelegator;
        private LangLayoutControlItem lciSubject;
        private LangLayoutControlItem lciReminder;
        /// <summary>
        /// Root splits 900 px into layoutControlGroup2 (488 px: subject, solver, dates, reminder,
        /// parent, company, contact) and lcgNote (412 px: the body editor). The picture, type,
        /// custom-fields, delegator, priority and percent-complete items are placed in HiddenItems
        /// and stay out of the visible layout.
        /// </summary>
        private void InitializeComponent()
        {
            this.txtBody = new jalsaRen.Core.GUI.jalsaRenRichEditWithToolBar();
            this.layoutControl = new jalsaRen.Core.GUI.WPF.ModernLayoutControl();
            this.lciPicture = new jalsaRen.Core.GUI.Layout.PictureLayoutControlItem();
            this.layoutControlItem5 = new jalsaRen.Core.GUI.jalsaRenGeneralCustomFieldsLayoutItem();
            this.lciDelegator = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.lciPriority = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.lciPercentComplete = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.layoutControlGroup1 = new jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup();
            this.layoutControlGroup2 = new jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup();
            this.lciStartDate = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.lciDueDate = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.lciReminder = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciSubject = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciSolver = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.lciTaskParent = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.lciCompany = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.lciContact = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            this.lcgNote = new jalsaRen.Core.GUI.Lang.PrintableLangLayoutControlGroup();
            this.lciBody = new jalsaRen.Core.GUI.Common.Lang.LangLayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.txtSubject.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.spnPercentComplete.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboTypeitem)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPicture.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
            this.layoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.lciPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciDelegator)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciPriority)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciPercentComplete)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciStartDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciDueDate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciReminder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSubject)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSolver)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciTaskParent)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCompany)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciContact)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgNote)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciBody)).BeginInit();
            this.SuspendLayout();
            // 
            // srtSolver
            // 
            this.srtSolver.Location = new System.Drawing.Point(14, 105);
            this.srtSolver.MinimumSize = new System.Drawing.Size(200, 20);
            this.srtSolver.Size = new System.Drawing.Size(247, 20);
            this.srtSolver.StyleController = this.layoutControl;
            // 
            // molTaskParent
            // 
            this.molTaskParent.Location = new System.Drawing.Point(273, 105);
            this.molTaskParent.Size = new System.Drawing.Size(201, 20);
            this.molTaskParent.StyleController = this.layoutControl;
            // 
            // srtCompany
            // 
            this.srtCompany.Location = new System.Drawing.Point(273, 152);
            this.srtCompany.Size = new System.Drawing.Size(201, 20);
            this.srtCompany.StyleController = this.layoutControl;
            // 
            // srtContact
            // 
            this.srtContact.Location = new System.Drawing.Point(273, 199);
            this.srtContact.Size = new System.Drawing.Size(201, 20);
            this.srtContact.StyleController = this.layoutControl;
            // 
            // cboType
            // 
            this.cboType.StyleController = this.layoutControl;
            // 
            // dteStartDate
            // 
            this.dteStartDate.ControlVisualStyle = jalsaRen.Core.GUI.Enums.ControlVisualStyle.Modern;
            this.dteStartDate.EditValue = null;
            this.dteStartDate.Location = new System.Drawing.Point(14, 152);
            this.dteStartDate.Size = new System.Drawing.Size(247, 20);
            this.dteStartDate.StyleController = this.layoutControl;
            // 
            // dteDueDate
            // 
            this.dteDueDate.ControlVisualStyle = jalsaRen.Core.GUI.Enums.ControlVisualStyle.Modern;
            this.dteDueDate.EditValue = null;
            this.dteDueDate.Location = new System.Drawing.Point(14, 199);
            this.dteDueDate.Size = new System.Drawing.Size(247, 20);
            this.dteDueDate.StyleController = this.layoutControl;
            // 
            // cboPriority
            // 
            this.cboPriority.Location = new System.Drawing.Point(360, 152);
            this.cboPriority.Size = new System.Drawing.Size(72, 20);
            this.cboPriority.StyleController = this.layoutControl;
            // 
            // txtSubject
            // 
            this.txtSubject.Location = new System.Drawing.Point(14, 58);
            this.txtSubject.Size = new System.Drawing.Size(460, 20);
            this.txtSubject.StyleController = this.layoutControl;
            // 
            // spnPercentComplete
            // 
            this.spnPercentComplete.Location = new System.Drawing.Point(360, 152);
            this.spnPercentComplete.Properties.Appearance.Options.UseTextOptions = true;
            this.spnPercentComplete.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
            this.spnPercentComplete.Properties.Mask.EditMask = "##0 %";
            this.spnPercentComplete.Properties.Mask.UseMaskAsDisplayFormat = true;
            this.spnPercentComplete.Properties.MaskSettings.Set("mask", "##0 %");
            this.spnPercentComplete.Size = new System.Drawing.Size(72, 20);
            this.spnPercentComplete.StyleController = this.layoutControl;
            // 
            // rmcReminder
            // 
            this.rmcReminder.ControlVisualStyle = jalsaRen.Core.GUI.Enums.ControlVisualStyle.Modern;
            this.rmcReminder.Location = new System.Drawing.Point(14, 246);
            this.rmcReminder.Size = new System.Drawing.Size(247, 20);
            // 
            // srtDelegator
            // 
            this.srtDelegator.Location = new System.Drawing.Point(406, 152);
            this.srtDelegator.MinimumSize = new System.Drawing.Size(200, 20);
            this.srtDelegator.Size = new System.Drawing.Size(200, 20);
            this.srtDelegator.StyleController = this.layoutControl;
            // 
            // picPicture
            // 
            this.picPicture.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.picPicture.Properties.Appearance.Options.UseBackColor = true;
            this.picPicture.StyleController = this.layoutControl;
            // 
            // txtBody
            // 
            this.txtBody.Field = "Body";
            this.txtBody.Location = new System.Drawing.Point(502, 35);
            this.txtBody.MinimumSize = new System.Drawing.Size(0, 80);
            this.txtBody.Name = "txtBody";
            this.txtBody.Size = new System.Drawing.Size(384, 331);
            this.txtBody.TabIndex = 14;
            // 
            // layoutControl
            // 
            this.layoutControl.AllowCustomization = false;
            this.layoutControl.Controls.Add(this.srtSolver);
            this.layoutControl.Controls.Add(this.molTaskParent);
            this.layoutControl.Controls.Add(this.dteStartDate);
            this.layoutControl.Controls.Add(this.dteDueDate);
            this.layoutControl.Controls.Add(this.txtSubject);
            this.layoutControl.Controls.Add(this.txtBody);
            this.layoutControl.Controls.Add(this.rmcReminder);
            this.layoutControl.Controls.Add(this.srtCompany);
            this.layoutControl.Controls.Add(this.srtContact);
            this.layoutControl.Controls.Add(this.cboType);
            this.layoutControl.Controls.Add(this.cboPriority);
            this.layoutControl.Controls.Add(this.spnPercentComplete);
            this.layoutControl.Controls.Add(this.srtDelegator);
            this.layoutControl.Controls.Add(this.picPicture);
            this.layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl.HiddenItems.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciPicture,
            this.cboTypeitem,
            this.layoutControlItem5,
            this.lciDelegator,
            this.lciPriority,
            this.lciPercentComplete});
            this.layoutControl.Location = new System.Drawing.Point(0, 0);
            this.layoutControl.Name = "layoutControl";
            this.layoutControl.OptionsItemText.TextAlignMode = DevExpress.XtraLayout.TextAlignMode.AlignInGroups;
            this.layoutControl.OptionsSerialization.RestoreLayoutItemCustomizationFormText = false;
            this.layoutControl.OptionsSerialization.RestoreLayoutItemText = false;
            this.layoutControl.OptionsView.UseDefaultDragAndDropRendering = false;
            this.layoutControl.OptionsView.UseParentAutoScaleFactor = true;
            this.layoutControl.Root = this.layoutControlGroup1;
            this.layoutControl.Size = new System.Drawing.Size(900, 380);
            this.layoutControl.TabIndex = 2;
            this.layoutControl.Controls.SetChildIndex(this.picPicture, 0);
            this.layoutControl.Controls.SetChildIndex(this.srtDelegator, 0);
            this.layoutControl.Controls.SetChildIndex(this.spnPercentComplete, 0);
            this.layoutControl.Controls.SetChildIndex(this.cboPriority, 0);
            this.layoutControl.Controls.SetChildIndex(this.cboType, 0);
            this.layoutControl.Controls.SetChildIndex(this.srtContact, 0);
            this.layoutControl.Controls.SetChildIndex(this.srtCompany, 0);
            this.layoutControl.Controls.SetChildIndex(this.rmcReminder, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtBody, 0);
            this.layoutControl.Controls.SetChildIndex(this.txtSubject, 0);
            this.layoutControl.Controls.SetChildIndex(this.dteDueDate, 0);
            this.layoutControl.Controls.SetChildIndex(this.dteStartDate, 0);
            this.layoutControl.Controls.SetChildIndex(this.molTaskParent, 0);
            this.layoutControl.Controls.SetChildIndex(this.srtSolver, 0);
            // 
            // lciPicture
            // 
            this.lciPicture.Control = this.picPicture;
            this.lciPicture.Location = new System.Drawing.Point(585, 0);
            this.lciPicture.Name = "picPreviewitem";
            this.lciPicture.Size = new System.Drawing.Size(177, 235);
            this.lciPicture.Text = "picPreviewitem";
            this.lciPicture.TextSize = new System.Drawing.Size(0, 0);
            this.lciPicture.TextVisible = false;
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Location = new System.Drawing.Point(666, 316);
            this.layoutControlItem5.Name = "layoutControlItem5";
            this.layoutControlItem5.Size = new System.Drawing.Size(273, 69);
            // 
            // lciDelegator
            // 
            this.lciDelegator.Control = this.srtDelegator;
            this.lciDelegator.Location = new System.Drawing.Point(392, 94);
            this.lciDelegator.Name = "lciDelegator";
            this.lciDelegator.Size = new System.Drawing.Size(204, 47);
            this.lciDelegator.Text = "Delegator";
            this.lciDelegator.TextLocation = DevExpress.Utils.Locations.Top;
            this.lciDelegator.TextSize = new System.Drawing.Size(62, 13);
            this.lciDelegator.Translate = "Delegator";
            // 
            // lciPriority
            // 
            this.lciPriority.Control = this.cboPriority;
            this.lciPriority.Location = new System.Drawing.Point(346, 94);
            this.lciPriority.Name = "lciPriority";
            this.lciPriority.Size = new System.Drawing.Size(76, 47);
            this.lciPriority.Text = "Priority";
            this.lciPriority.TextLocation = DevExpress.Utils.Locations.Top;
            this.lciPriority.TextSize = new System.Drawing.Size(62, 13);
            this.lciPriority.Translate = "Priority";
            // 
            // lciPercentComplete
            // 
            this.lciPercentComplete.Control = this.spnPercentComplete;
            this.lciPercentComplete.Location = new System.Drawing.Point(346, 94);
            this.lciPercentComplete.Name = "lciPercentComplete";
            this.lciPercentComplete.Size = new System.Drawing.Size(76, 241);
            this.lciPercentComplete.Text = "Completed";
            this.lciPercentComplete.TextLocation = DevExpress.Utils.Locations.Top;
            this.lciPercentComplete.TextSize = new System.Drawing.Size(62, 13);
            this.lciPercentComplete.Translate = "Completed";
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlGroup2,
            this.lcgNote});
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.OptionsItemText.TextToControlDistance = 10;
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(900, 380);
            this.layoutControlGroup1.Text = "Root";
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlGroup2
            // 
            this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciStartDate,
            this.lciDueDate,
            this.lciReminder,
            this.emptySpaceItem2,
            this.lciSubject,
            this.emptySpaceItem1,
            this.lciSolver,
            this.lciTaskParent,
            this.lciCompany,
            this.lciContact});
            this.layoutControlGroup2.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup2.Name = "lgbBonusitem";
            this.layoutControlGroup2.Size = new System.Drawing.Size(488, 380);
            this.layoutControlGroup2.Text = "BasicInformation";
            this.layoutControlGroup2.Translate = "BasicInformation";
            // 
            // lciStartDate
            // 
            this.lciStartDate.Control = this.dteStartDate;
            this.lciStartDate.Location = new System.Drawing.Point(0, 94);
            this.lciStartDate.Name = "lciStartDate";
            this.lciStartDate.Size = new System.Drawing.Size(251, 47);
            this.lciStartDate.Text = "StartDate";
            this.lciStartDate.TextLocation = DevExpress.Utils.Locations.Top;
            this.lciStartDate.TextSize = new System.Drawing.Size(62, 13);
            this.lciStartDate.Translate = "StartDate";
            // 
            // lciDueDate
            // 
            this.lciDueDate.Control = this.dteDueDate;
            this.lciDueDate.Location = new System.Drawing.Point(0, 141);
            this.lciDueDate.Name = "lciDueDate";
            this.lciDueDate.Size = new System.Drawing.Size(251, 47);
            this.lciDueDate.Text = "DueDate";
            this.lciDueDate.TextLocation = DevExpress.Utils.Locations.Top;
            this.lciDueDate.TextSize = new System.Drawing.Size(62, 13);
            this.lciDueDate.Translate = "DueDate";
            // 
            // lciReminder
            // 
            this.lciReminder.Control = this.rmcReminder;
            this.lciReminder.Location = new System.Drawing.Point(0, 188);
            this.lciReminder.Name = "lciReminder";
            this.lciReminder.Size = new System.Drawing.Size(251, 147);
            this.lciReminder.Text = "Reminder";
            this.lciReminder.TextLocation = DevExpress.Utils.Locations.Top;
            this.lciReminder.TextSize = new System.Drawing.Size(62, 13);
            this.lciReminder.Translate = "Reminder";
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(259, 188);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(205, 147);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciSubject
            // 
            this.lciSubject.Control = this.txtSubject;
            this.lciSubject.Location = new System.Drawing.Point(0, 0);
            this.lciSubject.Name = "lciSubject";
            this.lciSubject.Size = new System.Drawing.Size(464, 47);
            this.lciSubject.Text = "Subject";
            this.lciSubject.TextLocation = DevExpress.Utils.Locations.Top;
            this.lciSubject.TextSize = new System.Drawing.Size(62, 13);
            this.lciSubject.Translate = "TaskSubject";
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(251, 47);
            this.emptySpaceItem1.MaxSize = new System.Drawing.Size(8, 0);
            this.emptySpaceItem1.MinSize = new System.Drawing.Size(8, 10);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(8, 288);
            this.emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciSolver
            // 
            this.lciSolver.Control = this.srtSolver;
            this.lciSolver.Location = new System.Drawing.Point(0, 47);
            this.lciSolver.Name = "lciSolver";
            this.lciSolver.Size = new System.Drawing.Size(251, 47);
            this.lciSolver.Text = "Solver";
            this.lciSolver.TextLocation = DevExpress.Utils.Locations.Top;
            this.lciSolver.TextSize = new System.Drawing.Size(62, 13);
            this.lciSolver.Translate = "Solver";
            // 
            // lciTaskParent
            // 
            this.lciTaskParent.Control = this.molTaskParent;
            this.lciTaskParent.Location = new System.Drawing.Point(259, 47);
            this.lciTaskParent.Name = "lciTaskParent";
            this.lciTaskParent.Size = new System.Drawing.Size(205, 47);
            this.lciTaskParent.Text = "SuperiorItem";
            this.lciTaskParent.TextLocation = DevExpress.Utils.Locations.Top;
            this.lciTaskParent.TextSize = new System.Drawing.Size(62, 13);
            this.lciTaskParent.Translate = "SuperiorItem";
            // 
            // lciCompany
            // 
            this.lciCompany.Control = this.srtCompany;
            this.lciCompany.Location = new System.Drawing.Point(259, 94);
            this.lciCompany.Name = "lciCompany";
            this.lciCompany.Size = new System.Drawing.Size(205, 47);
            this.lciCompany.Text = "Company";
            this.lciCompany.TextLocation = DevExpress.Utils.Locations.Top;
            this.lciCompany.TextSize = new System.Drawing.Size(62, 13);
            this.lciCompany.Translate = "Company";
            // 
            // lciContact
            // 
            this.lciContact.Control = this.srtContact;
            this.lciContact.Location = new System.Drawing.Point(259, 141);
            this.lciContact.Name = "lciContact";
            this.lciContact.Size = new System.Drawing.Size(205, 47);
            this.lciContact.Text = "Contact";
            this.lciContact.TextLocation = DevExpress.Utils.Locations.Top;
            this.lciContact.TextSize = new System.Drawing.Size(62, 13);
            this.lciContact.Translate = "Contact";
            // 
            // lcgNote
            // 
            this.lcgNote.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciBody});
            this.lcgNote.Location = new System.Drawing.Point(488, 0);
            this.lcgNote.Name = "lcgNote";
            this.lcgNote.Size = new System.Drawing.Size(412, 380);
            this.lcgNote.Text = "Note";
            this.lcgNote.Translate = "Note";
            // 
            // lciBody
            // 
            this.lciBody.Control = this.txtBody;
            this.lciBody.Location = new System.Drawing.Point(0, 0);
            this.lciBody.Name = "lciBody";
            this.lciBody.Size = new System.Drawing.Size(388, 335);
            this.lciBody.Text = "Note";
            this.lciBody.TextSize = new System.Drawing.Size(0, 0);
            this.lciBody.TextVisible = false;
            this.lciBody.Translate = "Note";
            // 
            // ModernItemDetailContainer
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Controls.Add(this.layoutControl);
            this.MinimumSize = new System.Drawing.Size(850, 325);
            this.Name = "ModernItemDetailContainer";
            this.Size = new System.Drawing.Size(900, 380);
            ((System.ComponentModel.ISupportInitialize)(this.txtSubject.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.spnPercentComplete.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cboTypeitem)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.picPicture.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
            this.layoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lciPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciDelegator)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciPriority)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciPercentComplete)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciStartDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciDueDate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciReminder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSubject)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSolver)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciTaskParent)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCompany)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciContact)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lcgNote)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciBody)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
