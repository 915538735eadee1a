/*
 * Shows a workflow's statuses as a row of toggle buttons and exposes the chosen status as a
 * field-editor value. Initialize binds the view to a WorkflowBusinessObject, which asks the view
 * to build each status model and reports when its list changes; the view then rewires click
 * handlers and sets visibility and edge styles. Clicks pass through a changing handler that may
 * veto them, then a changed handler that releases the other buttons and writes SelectedStatusGuid
 * through EditValue. An attached item-type combo box can veto or trigger workflow type changes,
 * and button width is recomputed from measured text on resize.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Data;
using jalsaRen.Core.GUI.Data.BusinessObjects;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.WPF.Forms.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace jalsaRen.Core.GUI.WPF.Forms.Views
{
    public partial class WorkflowPanelView : UserControl, IWorkflowView, ISimpleFieldControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Icon size plus margin (12 + 6 = 18) is added to a button's width estimate in
        /// WorkflowStateItemMaxWidth when its symbol is visible.
        /// </summary>
        private const int STATUS_ICON_SIZE = 12;
        private const int STATUS_ICON_MARGIN = 6;
        /// <summary>
        /// This size is used only to measure button text, so the width estimate fits only if it
        /// matches the size the buttons render with.
        /// </summary>
        private const int FONT_SIZE = 14;

        private WorkflowBusinessObject workflowBusinessObject;

        private ItemDetailWindow itemDetailWindow;
        private jalsaRenTypeComboBox itemTypeControl;

        private IEnumerable<WorkflowStateItemModel> workflowStateItems;

        /// <summary>
        /// Set once in Initialize from field permissions; while true, the panel stays collapsed
        /// whatever statuses arrive.
        /// </summary>
        private bool isPanelInvisibleDueToPermissions;

        /// <summary>
        /// Set while ResetAllCheckedStatusButtons releases buttons, so the IsClicked handlers
        /// ignore those programmatic changes. Without it, they would revert EditValue or raise
        /// EditValueChanging for each release.
        /// </summary>
        private bool suppressEditValueChangeRelatedEvents;

        public WorkflowPanelView()
        {
            InitializeComponent();

            // Bindings inside the items control resolve against this view (WorkflowStateItems,
            // WorkflowStateItemMaxWidth) rather than the inherited ItemDetailWindow context that
            // Initialize expects on the view itself.
            WorkflowStatusesItemsControl.DataContext = this;
        }

        public void SetControlValue(object value)
        {
            // Accepts only null or a boxed Guid. SingleOrDefault below then allows at most one
            // model with that StateGuid and throws if several match.
            if (value != null && !(value is Guid?))
            {
                throw new ArgumentException($"Value '{value}' is not Guid", nameof(value));
            }

            WorkflowStateItemModel workflowStateItemModel = WorkflowStateItems.SingleOrDefault(x => x.StateGuid == (Guid?)value);

            if (workflowStateItemModel == null)
            {
                throw new ArgumentException($"Could not found status with '{value}' identificator");
            }

            // For Active, pressing the button runs the IsClicked handlers, which may veto the
            // press and otherwise set EditValue. For Current, EditValue is written directly
            // without those handlers. Inactive statuses are ignored.
            switch (workflowStateItemModel.WorkflowItemType)
            {
                case GUI.Enums.WorkflowItemType.Active:
                    workflowStateItemModel.IsClicked = true;
                    break;

                case GUI.Enums.WorkflowItemType.Current:
                    EditValue = workflowStateItemModel.StateGuid;
                    break;

                case GUI.Enums.WorkflowItemType.Inactive:
                    break;

                default:
                    throw new NotImplementedException();
            }
        }

        #region Events

        /// <summary>
        /// The handlers read itemDetailWindow and workflowBusinessObject, which Initialize sets, so
        /// the combo box should not raise edits before Initialize has run.
        /// </summary>
        internal void AssignItemTypeControl(jalsaRenTypeComboBox itemTypeControl)
        {
            this.itemTypeControl = itemTypeControl;

            this.itemTypeControl.EditValueChanging += OnItemTypeChanging;
            this.itemTypeControl.EditValueChanged += OnItemTypeChanged;
        }

        private void OnCreateWorkflowStateItem(object sender, jalsaRen.Core.Events.GenericEventArgs<EnumValueItem, WorkflowStateItem> e)
        {
            // The business object raises this as a factory; returning WorkflowStateItemModel
            // instances is what lets OnWorkflowItemsChanged find them with OfType.
            e.Output = new WorkflowStateItemModel(e.Argument, workflowBusinessObject, this);
        }

        private void OnWorkflowItemsChanged(object sender, System.EventArgs e)
        {
            // Reassigning through the property moves the click handlers onto the new models and
            // notifies bindings.
            WorkflowStateItems = workflowBusinessObject.WorkflowItems?.OfType<WorkflowStateItemModel>();

            Visibility = isPanelInvisibleDueToPermissions || WorkflowStateItems.IsEmpty()
                ? Visibility.Collapsed
                : Visibility.Visible;

            // Only lists with two or more statuses get edge styles here; a single status keeps
            // whatever style its model already has.
            if (Visibility == Visibility.Visible && WorkflowStateItems.Count() > 1)
            {
                WorkflowStateItems.First().ButtonStyle = Enums.WorkflowStatusButtonStyle.LeftSide;
                WorkflowStateItems.Last().ButtonStyle = Enums.WorkflowStatusButtonStyle.RightSide;
            }

            // Raised even when the selected status is unchanged, so listeners re-read EditValue
            // after every list rebuild.
            EditValueChanged?.Invoke(this, System.EventArgs.Empty);
        }

        private void OnItemTypeChanging(object sender, DevExpress.XtraEditors.Controls.ChangingEventArgs e)
        {
            // No veto is requested before the data item exists or while the parent form loads its
            // controls; in those cases the type change always proceeds.
            if (!itemDetailWindow.DataItemCreated || itemDetailWindow.ParentItemDetailForm.IsLoadingControls)
            {
                return;
            }

            try
            {
                // A false result blocks the change, and a conflict exception also blocks it after
                // warning the user.
                e.Cancel = !workflowBusinessObject.OnWorkflowParentTypeChanging();
            }
            catch (jalsaRen.Core.Exceptions.ItemConflictException)
            {
                MessageBoxHelper.Warn(ResourceManager.GetResourceString("CANNOT_CHANGE_TYPE_DUE_TO_CONFLICT"));
                e.Cancel = true;
            }
        }

        private void OnItemTypeChanged(object sender, System.EventArgs e)
        {
            // All three conditions must hold to skip: while an existing item loads and already has
            // a workflow type, that type is kept. Any other change re-applies the combo box value
            // and then checks license restrictions.
            if (itemDetailWindow.DataItemCreated && itemDetailWindow.IsLoadingControls && workflowBusinessObject.IsWorkflowTypeSet())
            {
                return;
            }

            workflowBusinessObject.SetWorkflowParentType((Guid?)itemTypeControl.EditValue, true);
            this.CheckLicenseRestrictions();
        }

        private void OnWorkflowStatusCheckedChanged(object sender, System.EventArgs e)
        {
            if (suppressEditValueChangeRelatedEvents)
            {
                return;
            }

            WorkflowStateItemModel workflowStateItemModel = (WorkflowStateItemModel)sender;
            // Releasing a button falls back to the stored status; for example, releasing a chosen
            // next status makes SelectedStatusGuid equal CurrentStatusGuid again.
            if (!workflowStateItemModel.IsClicked)
            {
                EditValue = workflowBusinessObject.CurrentStatusGuid;
                return;
            }

            // Other pressed buttons are released under suppression first, so only this one stays
            // pressed when EditValue is set.
            ResetAllCheckedStatusButtons(workflowStateItemModel);
            EditValue = workflowStateItemModel.StateGuid;
        }

        private void OnWorkflowStatusCheckedChanging(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (suppressEditValueChangeRelatedEvents)
            {
                return;
            }

            WorkflowStateItemModel workflowStateItemModel = (WorkflowStateItemModel)sender;
            // With no current status, releasing the only pressed non-Inactive button is refused,
            // so one selection always remains.
            if (workflowBusinessObject.CurrentStatusGuid == null && workflowStateItemModel.IsClicked)
            {
                if (WorkflowStateItems.Count(x => x.IsClicked) == 1 && workflowStateItemModel.WorkflowItemType != GUI.Enums.WorkflowItemType.Inactive)
                {
                    e.Cancel = true;
                    return;
                }
            }

            WorkflowChangingEventArgs args = null;

            // With no EditValueChanging subscribers, the ?. skips evaluating the argument, so args
            // stays null and the null-conditional below leaves Cancel unchanged.
            EditValueChanging?.Invoke(this, args = new WorkflowChangingEventArgs(workflowStateItemModel.StateGuid));

            // The |= keeps a cancel already set by earlier IsClickedChanging subscribers.
            e.Cancel |= args?.Cancel ?? false;
        }

        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            UpdateWorkflowItemsMaxWidth();
        }
        #endregion Events

        #region jalsaRen interface handling

        public event PropertyChangedEventHandler PropertyChanged;

        public event System.EventHandler EditValueChanged;

        public event EventHandler<WorkflowChangingEventArgs> EditValueChanging;

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Guid? EditValue
        {
            // Returns null until Initialize has received a WorkflowBusinessObject.
            get => workflowBusinessObject?.SelectedStatusGuid;
            set
            {
                workflowBusinessObject.SelectedStatusGuid = value;
                EditValueChanged?.Invoke(this, System.EventArgs.Empty);
            }
        }

        object ISimpleFieldControl.EditValue => EditValue;

        public bool IsChanged
        {
            get
            {
                Guid? currentStatusGuid = workflowBusinessObject?.CurrentStatusGuid;
                Guid? selectedStatusGuid = workflowBusinessObject?.SelectedStatusGuid;

                // A current status of null with a selected status X gives true; both null gives
                // false; both equal to X gives false.
                if ((currentStatusGuid == null) != (selectedStatusGuid == null))
                    return true;

                if (currentStatusGuid == null)
                    return false;

                return currentStatusGuid != selectedStatusGuid; // Both not null
            }
        }

        public bool Enabled { get; set; }

        public bool Visible
        {
            get => Visibility == Visibility.Visible;
            set => throw new NotImplementedException();
        }

        [Category("jalsaRen")]
        [Description("Name of the field associated with the workflow.")]
        [Browsable(true)]
        [DefaultValue(null)]
        public string Field
        {
            get => "StateEn";
            set => throw new System.NotImplementedException();
        }
        #endregion jalsaRen interface handling

        public IEnumerable<WorkflowStateItemModel> WorkflowStateItems
        {
            get => workflowStateItems;
            // Handlers are detached from the old models before the new ones are attached, so stale
            // models stop driving EditValue; bindings are then told that the list changed.
            private set
            {
                workflowStateItems?.ForEach(x =>
                {
                    x.IsClickedChanging -= OnWorkflowStatusCheckedChanging;
                    x.IsClickedChanged -= OnWorkflowStatusCheckedChanged;
                });

                workflowStateItems = value;

                value?.ForEach(x =>
                {
                    x.IsClickedChanging += OnWorkflowStatusCheckedChanging;
                    x.IsClickedChanged += OnWorkflowStatusCheckedChanged;
                });

                PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(WorkflowStateItems)));
            }
        }

        public double WorkflowStateItemMaxWidth {
            get {
                // This is an equal share of the width plus an integer term; with a width of 600
                // and 3 items it is 200 + 26/3, which integer division makes 8, giving 208.
                double maxLabelWidth = ActualWidth / WorkflowStatusesItemsControl.Items.Count + (9 * WorkflowStatusesItemsControl.Items.Count - 1)
                        / WorkflowStatusesItemsControl.Items.Count;

                // This finds the widest button as text width plus style padding, icon and a fixed
                // 30. For example, text 50 wide in the Middle style with its symbol visible gives
                // 50 + 38 + 18 + 30 = 136.
                double maxButtonTextWidth= WorkflowStatusesItemsControl.Items.OfType<WorkflowStateItemModel>().Max(x => {
                    FormattedText formattedText = new FormattedText(x.Text, System.Globalization.CultureInfo.CurrentCulture, System.Windows.FlowDirection.LeftToRight, new Typeface(FontFamily, FontStyle, FontWeights.Normal, FontStretch), FONT_SIZE, Brushes.Black, DevExpress.Skins.DpiProvider.Default.DpiScaleFactor);

                    double textWidth = formattedText.Width;

                    switch (x.ButtonStyle)
                    {
                        case Enums.WorkflowStatusButtonStyle.LeftSide:
                            textWidth += 32;
                            break;

                        case Enums.WorkflowStatusButtonStyle.Middle:
                            textWidth += 38;
                            break;

                        case Enums.WorkflowStatusButtonStyle.RightSide:
                            textWidth += 34;
                            break;

                        default:
                            throw new NotImplementedException();
                    }

                    if (x.SymbolVisibility == Visibility.Visible)
                    {
                        textWidth += STATUS_ICON_MARGIN + STATUS_ICON_SIZE;
                    }

                    textWidth += 30;

                    return textWidth;
                });

                // The smaller value wins, so with the numbers above the width is min(208, 136) =
                // 136, and no button exceeds its share of the panel.
                return Math.Min(maxLabelWidth, maxButtonTextWidth);
            }
        }

        public bool IsFormLockedByAction => workflowBusinessObject?.IsFormLockedByAction ?? false;

        public IDataItemDetailForm ParentItemDetailForm => itemDetailWindow;
        internal Guid? SelectedStatusGuid => workflowBusinessObject?.SelectedStatusGuid;
        public WorkflowBusinessObject WorkflowItem => workflowBusinessObject;

        internal void Initialize(BusinessObject dataItem)
        {
            // A data item that is not a workflow object leaves the panel unbound, with EditValue
            // reading null.
            WorkflowBusinessObject workflowBusinessObject = dataItem as WorkflowBusinessObject;
            if (workflowBusinessObject == null)
            {
                return;
            }

            this.workflowBusinessObject = workflowBusinessObject;
            workflowBusinessObject.CreateWorkflowStateItem += OnCreateWorkflowStateItem;
            workflowBusinessObject.WorkflowItemsChanged += OnWorkflowItemsChanged;

            // The view's own DataContext must already be the hosting ItemDetailWindow when this
            // runs.
            ItemDetailWindow window = DataContext as ItemDetailWindow;
            if (window == null)
            {
                throw new InvalidOperationException($"WorkflowPanelView DataContext should be object of { nameof(ItemDetailWindow) } type");
            }

            itemDetailWindow = window;

            // Visibility is checked for the fixed field name returned by Field.
            isPanelInvisibleDueToPermissions = !new ControlPermissions(itemDetailWindow.ItemStore).IsFieldVisible(workflowBusinessObject.FolderName, Field);
        }

        internal string GetWorkflowStatusText(Guid workflowStatusItemGuid) => WorkflowStateItems?.FirstOrDefault(x => x.StateGuid == workflowStatusItemGuid)?.Text;

        /// <summary>
        /// List order decides the result: the first Active status in display order, or null when
        /// there is none or no items exist yet.
        /// </summary>
        internal Guid? GetFirstAvailableStatus() => workflowStateItems?.FirstOrDefault(x => x.WorkflowItemType == GUI.Enums.WorkflowItemType.Active)?.StateGuid;

        public bool CheckWorkflowExecutorInitializedStatus() => WorkflowItem.CheckWorkflowExecutorInitializedStatus();

        internal void ResetAllCheckedStatusButtons(WorkflowStateItemModel excludedWorkflowStateItemModel = null)
        {
            suppressEditValueChangeRelatedEvents = true;

            try
            {
                // The finally block clears the flag even if a setter throws; otherwise every later
                // click would be ignored.
                WorkflowStateItems.Where(x => x.IsClicked && x != excludedWorkflowStateItemModel).ForEach(x => x.IsClicked = false);
            }
            finally
            {
                suppressEditValueChangeRelatedEvents = false;
            }
        }

        /// <summary>
        /// Discards a pending selection: SelectedStatusGuid is reset to CurrentStatusGuid, and that
        /// value is reapplied to the buttons through SetControlValue.
        /// </summary>
        internal void ResetWorkflowStatus() => SetControlValue(workflowBusinessObject.SelectedStatusGuid = workflowBusinessObject.CurrentStatusGuid);

        internal void UpdateWorkflowItemsMaxWidth()
        {
            // Nothing is cached; the notification makes bindings call the getter again, which
            // recomputes the width from the current ActualWidth and texts.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(WorkflowStateItemMaxWidth)));
        }
    }
}
