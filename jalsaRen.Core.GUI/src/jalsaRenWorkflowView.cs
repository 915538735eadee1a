/*
 * Draws the workflow statuses of the bound business object as a row of arrow-shaped stages, and
 * lets the user pick a status by clicking a current or active stage. Each paint lays the stages
 * out and stores a Rectangle on each one, and the mouse handlers hit-test against those stored
 * rectangles, so clicks and hovering rely on an earlier paint. A click goes through DoClick: it
 * raises the cancellable EditValueChanging, moves the IsClicked highlight to the new stage, then
 * writes SelectedStatusGuid and raises EditValueChanged. When the control is placed on its form it
 * subscribes to the form's workflow type combo box, and a type change resets the workflow and
 * recomputes visibility. SaveIntoItem writes the selected status id into the item under Field.
 */
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.Skins;
using DevExpress.XtraRichEdit.Commands;
using jalsaRen.Core.Constants;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Common.Helpers;
using jalsaRen.Core.GUI.Data;
using jalsaRen.Core.GUI.Data.BusinessObjects;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Workflow;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using jalsaRen.Resources;
using DevExpress.Utils.Extensions;
using EnumerableExtensions = jalsaRen.Core.Extensions.IEnumerableExtensions;
using StringExtensions = jalsaRen.Core.Extensions.StringExtensions;
using ControlExtensions = jalsaRen.Core.GUI.Extensions.ControlExtensions;


namespace jalsaRen.Core.GUI
{
    [ToolboxItem(true)]
    [ToolboxBitmap(typeof(jalsaRenWorkflowView))]
    public class jalsaRenWorkflowView : jalsaRen.Core.GUI.Base.OutlookUserControl, jalsaRen.Core.GUI.Interfaces.IOutlookControl, jalsaRen.Core.GUI.Interfaces.IIsChanged, jalsaRen.Core.GUI.Interfaces.IFieldControl, jalsaRen.Core.GUI.Interfaces.ISimpleFieldControl, jalsaRen.Core.GUI.Interfaces.IPermissionEnabledControl, jalsaRen.Core.GUI.Interfaces.IPermissionEnabledControlBase, jalsaRen.Core.GUI.Interfaces.IWorkflowView
    {
        private const int DEFAULT_WORKFLOW_ITEM_WIDTH = 150;

        private const int DEFAULT_WORKFLOW_ITEM_HEIGHT = 20;

        /// <summary>
        /// Text form of the two constants above, needed because the DefaultValue attribute on
        /// WorkflowItemSize takes a constant; keep it equal to them.
        /// </summary>
        private const string DEFAULT_WORKFLOW_ITEM_SIZE = "150, 20";

        /// <summary>
        /// Local change flag. IsChanged also reports true when an existing item's status changed on
        /// the business object, even while this flag is false.
        /// </summary>
        private bool isChanged;

        private ToolTip toolTip;

        private IContainer components;

        /// <summary>
        /// Set in OnParentChanged when the form's type control is a workflow combo box; Dispose
        /// detaches the two handlers attached to it.
        /// </summary>
        private jalsaRenWorkflowTypeComboBox parentTypeComboBox;

        /// <summary>
        /// UpdateVisibility calls Any on this without a null check, so
        /// SetVisibilityBlockingControls must run before the first visibility update.
        /// </summary>
        private Control[] visibilityBlockingControls;

        /// <summary>
        /// The container's data item cast with as, so it is null for any other item type; most
        /// members below dereference it directly and need a workflow item to be bound.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public WorkflowBusinessObject WorkflowItem => ((IDataItemContainer)base.OutlookItemContainer).DataItem as WorkflowBusinessObject;
        
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Guid? EditValue
        {
            get
            {
                return WorkflowItem.SelectedStatusGuid;
            }
            // Every assignment, even of the same value, marks the control changed and raises
            // EditValueChanged.
            set
            {
                WorkflowItem.SelectedStatusGuid = value;
                OnEditValueChanged();
            }
        }

        /// <summary>
        /// Logical size of one stage. DrawView scales it by the DPI factor and narrows the width
        /// when all stages would not fit the client width.
        /// </summary>
        [Category("jalsaRen")]
        [Description("Size of the workflow item.")]
        [Browsable(true)]
        [DefaultValue(typeof(Size), DEFAULT_WORKFLOW_ITEM_SIZE)]
        public Size WorkflowItemSize
        {
            get;
            set;
        }

        /// <summary>
        /// A Guid's text is never empty, so this is true exactly when a status is selected.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool IsFilled
        {
            get
            {
                if (EditValue.HasValue)
                {
                    return EditValue.ToString().Trim().Length >= 1;
                }
                return false;
            }
        }

        /// <summary>
        /// For a new item only the local flag counts, because the status comparison is skipped for
        /// new items.
        /// </summary>
        public override bool IsChanged
        {
            get
            {
                if (!WorkflowItem.IsNewItem && WorkflowItem.IsStatusChanged())
                {
                    return true;
                }
                return isChanged;
            }
            protected set
            {
                isChanged = value;
            }
        }

        /// <summary>
        /// Follows Enabled, so LockItem and read-only permissions also make the control report
        /// itself as not editable.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool IsEditable => Enabled;
    
        /// <summary>
        /// Fill colours by stage type: current, active (clickable) and inactive. The active colour
        /// also marks a clicked stage's outline and text.
        /// </summary>
        private static readonly Color _currentStateColor = Color.FromArgb(1, 115, 199);

        private static readonly Color _activeStateColor = Color.FromArgb(33, 155, 70);

        private static readonly Color _inactiveStateColor = Color.FromArgb(179, 179, 179);
        
        /// <summary>
        /// Field that SaveIntoItem writes and the key used for permissions. When it is empty,
        /// LoadItem and InitUserPermissions do nothing for it.
        /// </summary>
        [Category("jalsaRen")]
        [Description("Name of the field associated with the workflow.")]
        [Browsable(true)]
        [DefaultValue("StateEn")]
        public string Field { get; set; } = "StateEn";
    

        /// <summary>
        /// When false, UpdateVisibility hides the control whatever the statuses and blocking
        /// controls are.
        /// </summary>
        [DefaultValue(true)]
        public bool IsEditAreaVisible { get; set; } = true;

        /// <summary>
        /// Explicit interface members map straight onto the control's own Enabled and Visible.
        /// </summary>
        bool jalsaRen.Core.GUI.Interfaces.IFieldControl.Enabled
        {
            get
            {
                    return Enabled;
            }
            set
            {
                Enabled = value;
            }
        }

        bool jalsaRen.Core.GUI.Interfaces.IOutlookControl.Visible => Visible;

        object jalsaRen.Core.GUI.Interfaces.ISimpleFieldControl.EditValue => EditValue;

        public string PermissionKey => Field;

        public bool IsFormLockedByAction => WorkflowItem.IsFormLockedByAction;

        bool jalsaRen.Core.GUI.Interfaces.IWorkflowView.Enabled
        {
            get
            {
                return Enabled;
            }
            set
            {
                Enabled = value;
            }
        }

        bool jalsaRen.Core.GUI.Interfaces.IWorkflowView.Visible
        {
            get
            {
                return Visible;
            }
            set
            {
                Visible = value;
            }
        }

        public event EventHandler EditValueChanged;

        public event EventHandler<jalsaRen.Core.GUI.EventArgs.WorkflowChangingEventArgs> EditValueChanging;

        public IDataItemDetailForm ParentItemDetailForm => base.OutlookItemContainer.ParentItemDetailForm;

        /// <summary>
        /// ResizeRedraw makes a resize repaint the whole control, so the stage layout, which
        /// depends on the client size, is recomputed; double buffering avoids flicker while the
        /// stages are redrawn.
        /// </summary>
        public jalsaRenWorkflowView()
        {
            WorkflowItemSize = new Size(DEFAULT_WORKFLOW_ITEM_WIDTH, DEFAULT_WORKFLOW_ITEM_HEIGHT);
            ResizeRedraw = true;
            DoubleBuffered = true;
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.SuspendLayout();
            // 
            // jalsaRenWorkflowView
            // 
            this.Name = "jalsaRenWorkflowView";
            this.Size = new System.Drawing.Size(296, 40);
            this.ParentChanged += new System.EventHandler(this.OnParentChanged);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Detaching the handlers stops the combo box's events from holding a reference to a
        /// disposed view.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && parentTypeComboBox != null)
            {
                ((BaseEdit)parentTypeComboBox).EditValueChanging -= new ChangingEventHandler(OnItemTypeChanging);
                ((BaseEdit)parentTypeComboBox).EditValueChanged -= new EventHandler(OnItemTypeChanged);
            }
            base.Dispose(disposing);
        }

        public bool CheckWorkflowExecutorInitializedStatus()
        {
            return WorkflowItem.CheckWorkflowExecutorInitializedStatus();
        }

        /// <summary>
        /// Hooks the new container's detail form: after a refresh the stages are repainted, and
        /// after a load the visibility rules are evaluated again.
        /// </summary>
        public override void OnParentOutlookItemContainerChanged()
        {
            base.OnParentOutlookItemContainerChanged();
            base.OutlookItemContainer.ParentItemDetailForm.AfterRefreshed += delegate
            {
                Invalidate();
            };
            base.OutlookItemContainer.ParentItemDetailForm.AfterLoaded += delegate
            {
                UpdateVisibility();
            };
        }

        /// <summary>
        /// Permission is only recomputed when a field and an item are present; otherwise the
        /// current value stays.
        /// </summary>
        public override void InitUserPermissions(OutlookItem diItem, bool isNew)
        {
            if (!string.IsNullOrEmpty(Field) && diItem != null)
            {
                Permission = ControlPermissions.GetControlPermissionType(diItem, Field, isNew);
            }
            // Read-only and disabled permissions switch the control off. Other permission types do
            // not switch it back on here.
            if (Permission == ControlPermissionType.ReadOnly || Permission == ControlPermissionType.Disabled)
            {
                Enabled = false;
            }
        }

        /// <summary>
        /// Reads no value from the item, since the selection lives on the bound workflow business
        /// object. This only checks that ItemStore exists and clears the change flag.
        /// </summary>
        public override void LoadItem(OutlookItem diItem, bool isUpdating)
        {
            if (string.IsNullOrEmpty(Field))
            {
                return;
            }
            if (ItemStore == null)
            {
                throw new NullReferenceException("ItemStore cannot be null.");
            }
            IsChanged = false;
        }

        /// <summary>
        /// Writes the selected status id, possibly null, typed as Guid under Field, then clears the
        /// change flag; it reports success in every case.
        /// </summary>
        public override bool SaveIntoItem(OutlookItem diItem)
        {
            diItem.SetFieldValue(Field, typeof(Guid), EditValue);
            IsChanged = false;
            return true;
        }

        public override bool SaveAdditionalData(OutlookItem item)
        {
            return true;
        }

        /// <summary>
        /// Sealed and empty, so mandatory state never changes this control's look, and derived
        /// classes cannot override it.
        /// </summary>
        public sealed override void SetMandatoryState(ColumnMandatoryType? forcedMandatoryType = null)
        {
        }

        /// <summary>
        /// Only a boxed Guid passes the type test. Null fails it and throws, so DoClick always
        /// receives a value here.
        /// </summary>
        public override void SetControlValue(object value)
        {
            if (!(value is Guid?))
            {
                throw new ArgumentException(string.Format("Value '{0}' is not Guid", value), "value");
            }
            DoClick((Guid?)value);
        }

        public override void SetControlValueFromString(string value)
        {
            SetControlValue(jalsaRen.Core.Extensions.StringExtensions.ToNullableGuid(value));
        }

        public override void SetControlBackColor(Color color)
        {
        }

        public override event EventHandler<bool> ItemLocked;

        /// <summary>
        /// Passing true disables the control and passing false re-enables it. The repaint shows the
        /// new state before ItemLocked is raised with the same flag.
        /// </summary>
        public override void LockItem(bool performLockAction = true)
        {
            Enabled = !performLockAction;
            Invalidate();
            ItemLocked?.Invoke(this, performLockAction);
        }

        /// <summary>
        /// The state's id as text, the form SetControlValueFromString reads.
        /// </summary>
        public override string GetStringValue()
        {
            return EditValue?.ToString();
        }

        private void OnEditValueChanged()
        {
            IsChanged = true;
            this.EditValueChanged?.Invoke(this, System.EventArgs.Empty);
        }

        /// <summary>
        /// The arguments are created only while invoking subscribers, so with no subscriber they
        /// stay null and the change is allowed; it is refused only when a handler sets Cancel.
        /// </summary>
        private bool OnEditValueChanging(object newValue)
        {
            jalsaRen.Core.GUI.EventArgs.WorkflowChangingEventArgs workflowChangingEventArgs = null;
            this.EditValueChanging?.Invoke(this, workflowChangingEventArgs = new jalsaRen.Core.GUI.EventArgs.WorkflowChangingEventArgs(newValue));
            return workflowChangingEventArgs?.Cancel != true;
        }

        /// <summary>
        /// Vetoes or allows a change of the item type on the form's combo box before it takes
        /// effect.
        /// </summary>
        private void OnItemTypeChanging(object sender, ChangingEventArgs e)
        {
            // No check is made before the data item exists or while the form is loading its
            // controls, so loading a type never triggers a veto.
            if (!((IDataItemContainer)base.OutlookItemContainer).DataItemCreated || ((IOutlookItemContainer)base.OutlookItemContainer.ParentItemDetailForm).IsLoadingControls)
            {
                return;
            }
            try
            {
                // The business object decides whether the type may change; a conflict becomes a
                // warning to the user and a cancelled change.
                e.Cancel = !WorkflowItem.OnWorkflowParentTypeChanging();
            }
            catch (jalsaRen.Core.Exceptions.ItemConflictException)
            {
                MessageBoxHelper.Warn(ResourceManager.GetResourceString("CANNOT_CHANGE_TYPE_DUE_TO_CONFLICT"));
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Applies a new item type to the workflow and refreshes what is shown.
        /// </summary>
        private void OnItemTypeChanged(object sender, System.EventArgs e)
        {
            // Skipped only during loading of a created item whose workflow type is already set; a
            // load with no type yet still applies the combo box value.
            if (((IDataItemContainer)base.OutlookItemContainer).DataItemCreated && base.OutlookItemContainer.IsLoadingControls && WorkflowItem.IsWorkflowTypeSet())
            {
                return;
            }
            // Reads the combo box value as a Guid id. Visibility is updated after this call
            // because the type can change the set of statuses.
            WorkflowItem.SetWorkflowParentType((Guid?)((BaseEdit)parentTypeComboBox).EditValue, true);
            this.CheckLicenseRestrictions();
            UpdateVisibility();
            if (!base.Visible)
            {
                return;
            }
            base.Invalidate();
        }

        /// <summary>
        /// Shows the control only when the edit area is on, none of the blocking controls is
        /// visible, and the current type yields statuses.
        /// </summary>
        public void UpdateVisibility()
        {
            base.Visible = IsEditAreaVisible && !visibilityBlockingControls.Any((System.Windows.Forms.Control x) => x.Visible) && !GetWorkflowStatuses().IsEmpty();
        }

        /// <summary>
        /// Null is rejected; an empty array is allowed and means that no control blocks visibility.
        /// </summary>
        public void SetVisibilityBlockingControls(System.Windows.Forms.Control[] visibilityBlockingControls)
        {
            if (visibilityBlockingControls == null)
            {
                throw new System.ArgumentNullException("visibilityBlockingControls");
            }
            this.visibilityBlockingControls = visibilityBlockingControls;
        }

        /// <summary>
        /// Runs when the control is added to or removed from a parent. Removal (null parent) is
        /// ignored.
        /// </summary>
        private void OnParentChanged(object sender, System.EventArgs e)
        {
            if (base.Parent == null)
            {
                return;
            }
            // ParentForm is the containing form, not necessarily the direct parent, and it must be
            // an OutlookForm or this throws.
            jalsaRen.Core.GUI.Forms.OutlookForm outlookForm = base.ParentForm as jalsaRen.Core.GUI.Forms.OutlookForm;
            if (outlookForm == null)
            {
                throw new System.InvalidOperationException("Parent of the jalsaRenWorkflowView object is supposed to be of OutlookForm type");
            }
            // Folders that do not support item types need no combo box link, so nothing is hooked.
            if (!jalsaRen.Core.Constants.EnumTypes.IsTypesSupportedByFolder(outlookForm.ItemDetailContainer.FolderName))
            {
                return;
            }
            jalsaRenWorkflowTypeComboBox jalsaRenWorkflowTypeComboBox = outlookForm.ItemDetailContainer.ItemTypeControl as jalsaRenWorkflowTypeComboBox;
            // A missing or different type control is accepted only for folders whose workflow does
            // not depend on the type; otherwise it is an error.
            if (jalsaRenWorkflowTypeComboBox == null)
            {
                if (!BasicWorkflowManager.IsWorkflowTypeDependent(outlookForm.ItemStore, outlookForm.ItemDetailContainer.FolderName))
                {
                    return;
                }
                throw new InvalidOperationException("ItemTypeControl object is supposed to be of jalsaRenWorkflowTypeComboBox type");
            }
            parentTypeComboBox = jalsaRenWorkflowTypeComboBox;
            ((BaseEdit)parentTypeComboBox).EditValueChanged += new EventHandler(OnItemTypeChanged);
            ((BaseEdit)parentTypeComboBox).EditValueChanging += new ChangingEventHandler(OnItemTypeChanging);
        }

        /// <summary>
        /// Painting also refreshes each stage's Rectangle, which the mouse handlers depend on.
        /// </summary>
        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            base.OnPaint(e);
            DrawView(e.Graphics);
        }

        /// <summary>
        /// Updates the cursor and hover state, repainting only stages whose hover state changed.
        /// </summary>
        protected override void OnMouseMove(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseMove(e);
            jalsaRen.Core.GUI.Data.WorkflowStateItem[] workflowStatuses = GetWorkflowStatuses();
            if (workflowStatuses == null)
            {
                return;
            }
            // Hit-tests every stage against the rectangles stored by the last paint. Current and
            // active stages show a hand cursor, and the hover flags are updated per stage.
            bool handCursorSet = false;
            bool mouseOverChanged = false;
            int leftIndex = -1;
            int enteredIndex = -1;
            for (int i = 0; i < workflowStatuses.Length; i++)
            {
                if (workflowStatuses[i].Rectangle.Contains(e.X, e.Y))
                {
                    if (workflowStatuses[i].WorkflowItemType == jalsaRen.Core.GUI.Enums.WorkflowItemType.Active || workflowStatuses[i].WorkflowItemType == jalsaRen.Core.GUI.Enums.WorkflowItemType.Current)
                    {
                        if (System.Windows.Forms.Cursor.Current != System.Windows.Forms.Cursors.Hand)
                        {
                            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Hand;
                            handCursorSet = true;
                        }
                    }
                    if (!workflowStatuses[i].IsMouseOver)
                    {
                        mouseOverChanged = true;
                        workflowStatuses[i].IsMouseOver = true;
                        enteredIndex = i;
                    }
                }
                else if (workflowStatuses[i].IsMouseOver)
                {
                    mouseOverChanged = true;
                    workflowStatuses[i].IsMouseOver = false;
                    leftIndex = i;
                }
            }
            // Restores the default cursor when the pointer has left every clickable stage but the
            // hand is still shown.
            if (!handCursorSet && System.Windows.Forms.Cursor.Current == System.Windows.Forms.Cursors.Hand)
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
            // Only the stage left and the stage entered are invalidated, using the rectangle that
            // includes the arrow overlay, instead of redrawing the whole row.
            if (mouseOverChanged)
            {
                if (leftIndex > -1)
                {
                    Invalidate(workflowStatuses[leftIndex].GetRectangleWithOverlay());
                }
                if (enteredIndex > -1)
                {
                    Invalidate(workflowStatuses[enteredIndex].GetRectangleWithOverlay());
                }
            }
        }

        /// <summary>
        /// Acts on the first stage under the pointer and stops there.
        /// </summary>
        protected override void OnMouseDown(System.Windows.Forms.MouseEventArgs e)
        {
            base.OnMouseDown(e);
            jalsaRen.Core.GUI.Data.WorkflowStateItem[] workflowStatuses = GetWorkflowStatuses();
            if (workflowStatuses == null)
            {
                return;
            }
            for (int i = 0; i < workflowStatuses.Length; i++)
            {
                if (!workflowStatuses[i].Rectangle.Contains(e.X, e.Y))
                {
                    continue;
                }
                jalsaRen.Core.GUI.Data.WorkflowStateItem workflowStateItem = workflowStatuses[i];
                // Inactive stages cannot be clicked.
                if (workflowStateItem.WorkflowItemType == jalsaRen.Core.GUI.Enums.WorkflowItemType.Inactive)
                {
                    break;
                }
                // Clicking an already selected stage while the item has no current status is
                // ignored, since there would be no status to fall back to.
                if (workflowStateItem.IsClicked && !WorkflowItem.CurrentStatusGuid.HasValue)
                {
                    break;
                }
                // For example, clicking an already selected active stage yields the current status
                // id, so the selection returns to the current stage.
                DoClick(GetNewEditValue(workflowStateItem));
                break;
            }
        }

        /// <summary>
        /// Selects a status as if its stage were clicked. The new value must not be null, because
        /// its Value is read.
        /// </summary>
        public void DoClick(System.Guid? newEditValue)
        {
            // The previous selection is read before the changing event, which lets a handler
            // inspect both values.
            Guid? selectedStatusGuid = WorkflowItem.SelectedStatusGuid;
            if (!OnEditValueChanging(newEditValue))
            {
                return;
            }
            // Only active stages are found by id, so highlights on current or inactive stages are
            // neither set nor cleared here.
            if (selectedStatusGuid.HasValue)
            {
                DeselectPreviousSelectedWorkflowItem(selectedStatusGuid.Value);
            }
            // The highlight moves first; the EditValue setter then writes the id to the business
            // object and raises EditValueChanged.
            SelectNewWorkflowItem(newEditValue.Value);
            EditValue = newEditValue;
        }

        /// <summary>
        /// Lays out the stages left to right, fits their text, and draws each one.
        /// </summary>
        private void DrawView(Graphics graphics)
        {
            if (base.DesignMode)
            {
                return;
            }
            jalsaRen.Core.GUI.Data.WorkflowStateItem[] workflowStatuses = GetWorkflowStatuses();
            if (workflowStatuses != null)
            {
                // Example: a 150×20 stage at a scale factor of 1.25 becomes 187×25, and the height
                // then goes up to 26.
                int width = (int)((float)WorkflowItemSize.Width * DpiProvider.Default.DpiScaleFactor);
                int height = (int)((float)WorkflowItemSize.Height * DpiProvider.Default.DpiScaleFactor);
                // An even height makes Height/2 exact, so the arrow tips sit on the middle line.
                if (height % 2 != 0) height++;
                // Centres the row vertically in the client area.
                int itemTop = (base.ClientRectangle.Height - height) / 2;
                int itemWidth = width;
                // Example: four 187-pixel stages in a 600-pixel client need 748, so each stage
                // gets 600/4 = 150 pixels.
                if (itemWidth * workflowStatuses.Length > base.ClientRectangle.Width)
                {
                    itemWidth = base.ClientRectangle.Width / workflowStatuses.Length;
                }
                int itemNumber = 0;
                jalsaRen.Core.GUI.Data.WorkflowStateItem[] array = workflowStatuses;
                foreach (jalsaRen.Core.GUI.Data.WorkflowStateItem workflowStateItem in array)
                {
                    // Stages are placed edge to edge from x = 0, with no spacing.
                    int itemLeft = itemNumber++ * itemWidth;
                    workflowStateItem.Rectangle = new System.Drawing.Rectangle(itemLeft, itemTop, itemWidth, height);
                    string text = workflowStateItem.Text;
                    System.Drawing.SizeF sizeF = graphics.MeasureString(text, Font);
                    // Shortens the text one character at a time until it plus "..." fits within 5
                    // pixels less than the stage width. If nothing fits, the result is just "...".
                    if (sizeF.Width > (float)(itemWidth - 5))
                    {
                        for (; text.Length > 0 && graphics.MeasureString(text + "...", Font).Width > (float)(itemWidth - 5); text = text.Substring(0, text.Length - 1))
                        {
                        }
                        text += "...";
                    }
                    workflowStateItem.DisplayText = text;
                    // itemNumber has already been incremented, so 1 marks the first stage and Length
                    // marks the last.
                    DrawWorkflowItem(graphics, new System.Drawing.Point(itemLeft, itemTop), workflowStateItem, itemNumber == 1, itemNumber == workflowStatuses.Length);
                }
            }
        }

        /// <summary>
        /// Callers treat a null result as meaning there are no stages.
        /// </summary>
        private jalsaRen.Core.GUI.Data.WorkflowStateItem[] GetWorkflowStatuses()
        {
            return WorkflowItem.WorkflowItems;
        }

        /// <summary>
        /// Draws one stage: the fill comes from the stage type, an icon shows its state, and a
        /// clicked stage becomes white with coloured outlines.
        /// </summary>
        private void DrawWorkflowItem(Graphics graphics, System.Drawing.Point position, jalsaRen.Core.GUI.Data.WorkflowStateItem workflowItem, bool beginWorkflow, bool endWorkflow)
        {
            jalsaRen.Core.GUI.Enums.WorkflowItemType workflowItemType = workflowItem.WorkflowItemType;
            // Text colour: the active colour on a clicked (white) stage, white on the coloured
            // fills.
            Color color = workflowItem.IsClicked ? System.Drawing.Color.FromArgb(33, 155, 70) : Color.White;
            Color color2;
            string text = null;
            // The icon key follows the type: current always has an icon, active has one only when
            // visited, and inactive shows visited or locked.
            switch (workflowItemType)
            {
                case jalsaRen.Core.GUI.Enums.WorkflowItemType.Current:
                    color2 = _currentStateColor;
                    text = "WorkflowCurrent";
                    break;
                case jalsaRen.Core.GUI.Enums.WorkflowItemType.Active:
                    color2 = _activeStateColor;
                    if (WorkflowItem.IsWorkflowStatusVisited(workflowItem.StateGuid))
                    {
                        text = "WorkflowVisited";
                    }
                    break;
                case jalsaRen.Core.GUI.Enums.WorkflowItemType.Inactive:
                    color2 = _inactiveStateColor;
                    text = ((!WorkflowItem.IsWorkflowStatusVisited(workflowItem.StateGuid)) ? "WorkflowLocked" : "WorkflowVisited");
                    break;
                default:
                    throw new System.InvalidOperationException($"{workflowItemType} is unknown WorkflowItemType");
            }
            // Outline colour, used only on a clicked stage, where it is the active colour.
            Color color3 = workflowItem.IsClicked ? _activeStateColor : color2;
            if (workflowItem.IsClicked)
            {
                color2 = Color.White;
            }
            // Hovering darkens the fill and sets the control's tooltip to the stage text, with the
            // localized state name on a second line when there is an icon.
            if (workflowItem.IsMouseOver)
            {
                // Example: a white fill (255, 255, 255) becomes (235, 235, 235).
                color2 = GetColorWithAdjustedBrightnes(color2);
                string toolTipText = (string.IsNullOrEmpty(text) ? workflowItem.Text : (workflowItem.Text + Environment.NewLine + "(" + ResourceManager.GetResourceString(text) + ")"));
                toolTip.SetToolTip(this, toolTipText);
            }
            using (System.Drawing.SolidBrush brush = new System.Drawing.SolidBrush(color2))
            {
                System.Drawing.Point[] workflowItemPolygonPoints = GetWorkflowItemPolygonPoints(workflowItem.Rectangle, beginWorkflow, endWorkflow);
                // The outline in the fill colour covers the polygon's edge pixels as well as its
                // inside.
                graphics.DrawPolygon(new System.Drawing.Pen(brush), workflowItemPolygonPoints);
                graphics.FillPolygon(brush, workflowItemPolygonPoints);
                // A clicked stage gets a solid outline and a faint inner outline (alpha 50) on the
                // polygon inset by one pixel.
                if (workflowItem.IsClicked)
                {
                    using (System.Drawing.Pen pen = new System.Drawing.Pen(color3, 1f))
                    {
                        graphics.DrawPolygon(pen, workflowItemPolygonPoints);
                    }
                    using (System.Drawing.Pen pen2 = new System.Drawing.Pen(System.Drawing.Color.FromArgb(50, color3), 1f))
                    {
                        graphics.DrawPolygon(pen2, GetWorkflowItemPolygonPoints(GetShrinkedRectangle(workflowItem.Rectangle), beginWorkflow, endWorkflow));
                    }
                }
                // Text starts 4 scaled pixels in, or that much after the icon's width when an icon
                // is drawn.
                int textLeft = DevExpressGuiHelper.GetDpiScaledSize(4);
                if (!string.IsNullOrEmpty(text))
                {
                    System.Drawing.Bitmap bitmap = ResourceManager.Instance.GetIconAsBitmap(text, IconSizes.Size16);
                    int iconLeft = DevExpressGuiHelper.GetDpiScaledSize(3);
                    // Centres the icon vertically. Example: a height of 20 with a 16-pixel icon
                    // gives (21 − 16) / 2 = 2.
                    int y = (workflowItem.Rectangle.Height + 1 - bitmap.Height) / 2;
                    if (workflowItem.IsClicked)
                    {
                        // Recolours the white icon to the active colour so it shows on the white
                        // fill of a clicked stage.
                        ColorizeImage(bitmap, Color.White, _activeStateColor);
                    }
                    graphics.DrawImage(bitmap, new System.Drawing.Rectangle(position.X + iconLeft, position.Y + y, bitmap.Width, bitmap.Height));
                    textLeft += bitmap.Width;
                }
                // The right margin is 3 scaled pixels on the last stage and 12 on the others,
                // which keeps the text clear of the arrow tip; EndEllipsis trims whatever still
                // overflows.
                System.Drawing.Rectangle proposedBounds = new System.Drawing.Rectangle(position.X + textLeft, position.Y + 1, workflowItem.Rectangle.Width - textLeft - DevExpressGuiHelper.GetDpiScaledSize(endWorkflow ? 3 : 12), workflowItem.Rectangle.Height);
                System.Windows.Forms.TextFormatFlags flags = System.Windows.Forms.TextFormatFlags.EndEllipsis | System.Windows.Forms.TextFormatFlags.SingleLine | System.Windows.Forms.TextFormatFlags.VerticalCenter;
                System.Windows.Forms.TextRenderer.DrawText(graphics, workflowItem.DisplayText, Font, proposedBounds, color, flags);
            }
        }

        /// <summary>
        /// Builds the chevron outline of a stage. Example: a middle stage at X=150, Y=10, W=150,
        /// H=20 gives (140,30), (150,20), (140,10), (284,10), (294,20), (284,30).
        /// </summary>
        private System.Drawing.Point[] GetWorkflowItemPolygonPoints(System.Drawing.Rectangle workflowItemRectangle, bool beginWorkflow, bool endWorkflow)
        {
            List<System.Drawing.Point> list = new List<System.Drawing.Point>();
            int x = workflowItemRectangle.X;
            // Stages other than the last stop 6 pixels short of their rectangle, leaving a gap
            // before the next stage's notch.
            int right = workflowItemRectangle.X + workflowItemRectangle.Width - (endWorkflow ? 0 : 6);
            int y = workflowItemRectangle.Y;
            int bottom = workflowItemRectangle.Y + workflowItemRectangle.Height;
            // The first stage has a flat left edge. The others have a notch whose corners lie
            // Height/2 left of their Rectangle.
            if (beginWorkflow)
            {
                list.Add(new System.Drawing.Point(x, bottom));
                list.Add(new System.Drawing.Point(x, y));
            }
            else
            {
                list.Add(new System.Drawing.Point(x - workflowItemRectangle.Height / 2, bottom));
                list.Add(new System.Drawing.Point(x, workflowItemRectangle.Y + workflowItemRectangle.Height / 2));
                list.Add(new System.Drawing.Point(x - workflowItemRectangle.Height / 2, y));
            }
            // The last stage has a flat right edge. The others end in a tip at mid-height.
            if (endWorkflow)
            {
                list.Add(new System.Drawing.Point(right, y));
                list.Add(new System.Drawing.Point(right, bottom));
            }
            else
            {
                list.Add(new System.Drawing.Point(right - workflowItemRectangle.Height / 2, y));
                list.Add(new System.Drawing.Point(right, workflowItemRectangle.Y + workflowItemRectangle.Height / 2));
                list.Add(new System.Drawing.Point(right - workflowItemRectangle.Height / 2, bottom));
            }
            return list.ToArray();
        }

        /// <summary>
        /// Adds step to each channel and clamps it to 0–255. The result is opaque, because the
        /// three-argument FromArgb is used.
        /// </summary>
        private Color GetColorWithAdjustedBrightnes(Color color, int step = -20)
        {
            return Color.FromArgb(Math.Min(Math.Max(color.R + step, 0), 255), Math.Min(Math.Max(color.G + step, 0), 255), Math.Min(Math.Max(color.B + step, 0), 255));
        }

        /// <summary>
        /// Changes the bitmap in place by moving every pixel's channels by the difference between
        /// original and target, with alpha kept.
        /// </summary>
        private void ColorizeImage(Bitmap image, Color original, Color target)
        {
            // Example: white to (33, 155, 70) gives shifts of 222, 100 and 185, so a white pixel
            // becomes exactly the target and darker pixels are clamped at 0.
            int redShift = original.R - target.R;
            int greenShift = original.G - target.G;
            int blueShift = original.B - target.B;
            for (int i = 0; image.Height > i; i++)
            {
                for (int j = 0; image.Width > j; j++)
                {
                    Color pixel = image.GetPixel(j, i);
                    image.SetPixel(j, i, Color.FromArgb(pixel.A, Math.Max(pixel.R - redShift, 0), Math.Max(pixel.G - greenShift, 0), Math.Max(pixel.B - blueShift, 0)));
                }
            }
        }

        /// <summary>
        /// Insets by one pixel on each side: (10, 10, 150, 20) becomes (11, 11, 148, 18).
        /// </summary>
        private System.Drawing.Rectangle GetShrinkedRectangle(System.Drawing.Rectangle rectangle)
        {
            return new System.Drawing.Rectangle(rectangle.X + 1, rectangle.Y + 1, rectangle.Width - 2, rectangle.Height - 2);
        }

        /// <summary>
        /// Clears the highlight of the active stage with this id and repaints it; unknown ids are
        /// ignored.
        /// </summary>
        private void DeselectPreviousSelectedWorkflowItem(System.Guid stateGuid)
        {
            jalsaRen.Core.GUI.Data.WorkflowStateItem activeWorkflowItemFromGuid = GetActiveWorkflowItemFromGuid(stateGuid);
            if (activeWorkflowItemFromGuid != null)
            {
                activeWorkflowItemFromGuid.IsClicked = false;
                Invalidate(activeWorkflowItemFromGuid.GetRectangleWithOverlay());
            }
        }

        /// <summary>
        /// Highlights the active stage with this id and repaints it; unknown ids are ignored.
        /// </summary>
        private void SelectNewWorkflowItem(System.Guid stateGuid)
        {
            jalsaRen.Core.GUI.Data.WorkflowStateItem activeWorkflowItemFromGuid = GetActiveWorkflowItemFromGuid(stateGuid);
            if (activeWorkflowItemFromGuid != null)
            {
                activeWorkflowItemFromGuid.IsClicked = true;
                Invalidate(activeWorkflowItemFromGuid.GetRectangleWithOverlay());
            }
        }

        /// <summary>
        /// Maps a clicked stage to the status id to select.
        /// </summary>
        private Guid? GetNewEditValue(jalsaRen.Core.GUI.Data.WorkflowStateItem workflowItem)
        {
            if (workflowItem.WorkflowItemType == jalsaRen.Core.GUI.Enums.WorkflowItemType.Current)
            {
                return WorkflowItem.CurrentStatusGuid;
            }
            if (workflowItem.WorkflowItemType == jalsaRen.Core.GUI.Enums.WorkflowItemType.Active)
            {
                // Clicking the selected active stage again deselects it by falling back to the
                // item's current status.
                if (workflowItem.IsClicked)
                {
                    return WorkflowItem.CurrentStatusGuid;
                }
                return workflowItem.StateGuid;
            }
            throw new System.InvalidOperationException("Clicked workflow state cannot be resolved.");
        }

        /// <summary>
        /// Returns the first active stage with the given id, or null when there are no stages or
        /// none matches.
        /// </summary>
        private jalsaRen.Core.GUI.Data.WorkflowStateItem GetActiveWorkflowItemFromGuid(System.Guid stateGuid)
        {
            jalsaRen.Core.GUI.Data.WorkflowStateItem[] workflowStatuses = GetWorkflowStatuses();
            if (workflowStatuses == null)
            {
                return null;
            }
            return workflowStatuses.FirstOrDefault((jalsaRen.Core.GUI.Data.WorkflowStateItem x) => x.WorkflowItemType == jalsaRen.Core.GUI.Enums.WorkflowItemType.Active && x.StateGuid == stateGuid);
        }
    }
}
