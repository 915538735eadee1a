/*
 * A DevExpress search look-up editor for picking a database item by Guid, which adds "by user"
 * changing and changed events around the popup, the Clear button and the add-new-value path. The
 * value at popup opening is kept in previousEditValue and used as the old value for those events.
 * A changing handler can veto a change by setting Cancel. An optional unbound item stands for a
 * typed value with no record; its display text comes from the popup's search text. The nested
 * popup form keeps the view filter between openings, switches a row-count restriction on while
 * shown, and handles closing when hosted in a WPF item window.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using DevExpress.Utils.Win;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Editors;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Base.Filtering;
using jalsaRen.Core.GUI.Data;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.RepositoryItems;
using jalsaRen.Core.GUI.WPF;
using jalsaRen.Core.GUI.WPF.Forms;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Remoting;
using jalsaRen.Core.Skype;
using jalsaRen.Core.GUI.Managers;
using jalsaRen.Core.GUI.Common;
using ChangedEventArgs = jalsaRen.Core.GUI.EventArgs.ChangedEventArgs;
using ControlExtensions = jalsaRen.Core.GUI.Extensions.ControlExtensions;
using Size = System.Drawing.Size;
using jalsaRen.Core.Enums;
using DevExpress.XtraLayout;
using System.Runtime.InteropServices;

namespace jalsaRen.Core.GUI.Base
{    
    /// <summary>
    /// Represents the base class for edit controls that allow selecting among multiple database items.
    /// </summary>
    public abstract class GridLookUpEditBase : SearchLookUpEdit, IPrintableTextBox, IPrintableControl, IPopupControlHookPopupFactory
    {
        #region Constructors and Finalizers

        /// <summary>
        /// Runs once, before the first instance or static member is used, so the repository item
        /// named by EditorTypeName is registered before any editor asks for it.
        /// </summary>
        static GridLookUpEditBase()
        {
            // Performs the registration of the custom editor and related types (repository and its appearance).
            jalsaRenRepositoryItemGridLookUpEdit.Register();
        }
        

        /// <summary>
        /// Initializes a new instance of the <see cref="GridLookUpEditBase"/> class.
        /// </summary>
        public GridLookUpEditBase()
        {
            MinimumSize = new Size(160, 20);
            Properties.ImmediatePopup = true;
            Properties.TextEditStyle = TextEditStyles.Standard;
            // Lets OnGetCachedDisplayText supply the text for the unbound item and for the current
            // value.
            Properties.GetCachedDisplayText += OnGetCachedDisplayText;
            // Routes new-value requests through OnBeforeAddNewValue first, so a changing handler
            // can veto them.
            AddNewValue += OnBeforeAddNewValue;
        }

        #endregion

        #region Events

        /// <summary>
        /// Occurs when the <see cref="EditValue" /> member is changed.
        /// </summary>
        public event EventHandler<ChangingEventArgs> EditValueChangingByUser;

        /// <summary>
        /// Occurs after the <see cref="EditValue" /> member is changed.
        /// </summary>
        public event EventHandler<ChangedEventArgs> EditValueChangedByUser;

        /// <summary>
        /// Occurs when calculating of popup form size.
        /// </summary>
        public event EventHandler<SizeEventArgs> PopupFormSizeCalculating;

        /// <summary>
        /// Occurs before showing of popup form.
        /// </summary>
        public event EventHandler BeforeShowPopup;

        #endregion

        #region Properties        

        /// <summary>
        /// Gets the name of the edited editor
        /// </summary>
        /// <value>The name of the edited editor.</value>
        public override string EditorTypeName {
            get
            {
                // Must match the name the custom repository item is registered under in the static
                // constructor.
                return "jalsaRenRepositoryItemGridLookUpEdit";
            }
        }

        /// <summary>
        /// Gets or sets the display member.
        /// </summary>
        /// <value>The display member.</value>
        [Category("jalsaRen")]
        [Description("Gets or sets the display member.")]
        [Browsable(true)]
        [DefaultValue(null)]
        public virtual string DisplayMember { get; set; }

        /// <summary>
        /// Sent as "FolderName" with the OpenItem remote command, next to SelectedItemGuid.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility
            (DesignerSerializationVisibility.Hidden)]
        public abstract string SelectedItemFolderName { get; }

        /// <summary>
        /// The direct cast throws InvalidCastException if the repository item is of any other type.
        /// </summary>
        public new jalsaRenRepositoryItemGridLookUpEdit Properties {
            get {
                return (jalsaRenRepositoryItemGridLookUpEdit)((RepositoryItem)base.Properties);
            }
        }

        [System.ComponentModel.DesignerSerializationVisibility
            (DesignerSerializationVisibility.Hidden)]
        public IntPtr ParentWindowHandle {
            get;
            set;
        }

        /// <summary>
        /// Set by derived classes. When not null and EditValue equals its ItemGuid, the shown text
        /// comes from this item instead of a looked-up record.
        /// </summary>
        protected internal UnboundOutlookItem UnboundItem {
            get;
            protected set;
        }        

        [System.ComponentModel.DesignerSerializationVisibility
            (DesignerSerializationVisibility.Hidden)]
        public virtual Guid? SelectedItemGuid {
            get {
                return (Guid?)this.EditValue;
            }
        }

        /// <summary>
        /// Filled from the view's ActiveFilterString in HidePopupForm and reapplied in
        /// ShowingPopupForm, so a filter survives between openings until ClearPopupFilter resets
        /// it.
        /// </summary>
        [System.ComponentModel.DesignerSerializationVisibility
            (DesignerSerializationVisibility.Hidden)]
        protected string BeforePopupFilter {
            get;
            set;
        }

        #endregion

        #region Properties Overrides

        /// <summary>
        /// Called after EditValue is changed.
        /// </summary>
        protected override void OnEditValueChanged() {
            base.OnEditValueChanged();
            // Only while the editor is accepting a value does the unbound item's text get
            // refreshed from the search text the user typed.
            if (UnboundItem != null && Equals(this.EditValue, UnboundItem.ItemGuid) && 
                this.IsAcceptingEditValue) {
                UpdateUnboundItemDisplayText(GetSearchText());
            }

            // Runs on every value change, including programmatic ones, to keep the detail button
            // state in step.
            OnLookUpEditValueChanged(this, System.EventArgs.Empty);            
        }

        #endregion

        /// <summary>
        /// Old value for the by-user events: captured in DoShowPopup and before the Close button
        /// clears the value. It is used when no explicit old value is passed.
        /// </summary>
        private object previousEditValue = null;

        #region Methods      

        protected void ClearPopupFilter() {
            // Clearing the saved filter too stops ShowingPopupForm from restoring it on the next
            // opening.
            Properties.PopupView.ActiveFilterString = string.Empty;
            BeforePopupFilter = null;
        }

        /// <summary>
        /// Gets the text value of the control.
        /// </summary>
        public virtual string GetStringValue() {
            return this.Text;
        }

        #endregion

        #region Overrides

        protected override void OnClickButton(EditorButtonObjectInfoArgs buttonInfo) {
            base.OnClickButton(buttonInfo);
            switch (buttonInfo.Button.Kind)
            {
                // The kinds of the look-up's buttons (CreateOrOpenItemButton, ClearButton): Ellipsis
                // opens the selected record, Glyph creates a new one and Close clears the value.
                case ButtonPredefines.Ellipsis:
                    OpenItem();
                    break;
                case ButtonPredefines.Glyph:
                    if (this.IsPopupOpen)
                        this.ClosePopup();
                    // Closing the popup first keeps it from staying open while the new-item form
                    // is shown. The typed text is passed on.
                    CreateNewRelatedItemForm(this.GetStringValue());
                    break;
                case ButtonPredefines.Close:
                    // The changing event gets null as the new value and the current value as the
                    // old one. If a handler cancels, the value stays as it is.
                    if (!OnEditValueChangingByUser(null, this.EditValue))
                        return;

                    previousEditValue = this.EditValue;
                    this.EditValue = null;
                    OnEditValueChangedByUser(new ChangedEventArgs(previousEditValue));
                    break;
            }
        }

        protected override PopupBaseForm CreatePopupForm() {
            return new jalsaRenPopupGridLookUpEditForm(this);
        }

        public HookPopup CreateHookPopup(IPopupControl popup) {
            return new WpfAwareHookPopup(popup);
        }

        /// <summary>
        /// A null previousValue falls back to previousEditValue. The result is true unless a
        /// handler set Cancel.
        /// </summary>
        private bool OnEditValueChangingByUser(object newValue, object previousValue = null)
        {
            var e = new ChangingEventArgs(previousValue ?? previousEditValue, newValue);
            InvokeEditValueChangingByUser(e);
            return !e.Cancel;
        }

        private void OnGridLookUpEditPopupCloseUp(CloseUpEventArgs e)
        {
            // A close that already discards the value needs no veto. Otherwise a cancel sets
            // AcceptValue to false, so the popup closes without applying the selection.
            if (!e.AcceptValue)
                return;
            
            e.AcceptValue = OnEditValueChangingByUser(e.Value);
        }
        #endregion

        #region EventHandling       

        protected internal virtual void OnEditValueChangedByUser(ChangedEventArgs e)
        {
            InvokeEditValueChangedByUser(e);
        }

        public override void ShowPopup() {
            // A read-only editor never opens its popup, and BeforeShowPopup is not raised either.
            if (this.ReadOnly)
                return;

            if (BeforeShowPopup != null)
                BeforeShowPopup(this, System.EventArgs.Empty);

            base.ShowPopup();
        }

        protected override void DoShowPopup() {
            // Captured before the base opens the popup, so events raised at close compare against
            // the value from before the user's pick.
            previousEditValue = this.EditValue;
            base.DoShowPopup();
        }

        protected override void OnPopupClosed(PopupCloseMode closeMode) {
            base.OnPopupClosed(closeMode);
            // Cancelling the popup leaves the value as it was, so no changed event is raised.
            if (closeMode == PopupCloseMode.Cancel)
                return;

            // The unbound item was selected before and after, so only its text may have changed;
            // it is rewritten from the current search text.
            if (UnboundItem != null && Equals(UnboundItem.ItemGuid, this.EditValue) && 
                Equals(UnboundItem.ItemGuid, previousEditValue)) {
                UpdateUnboundItemDisplayText(GetSearchText());
            }

            OnEditValueChangedByUser(new ChangedEventArgs(previousEditValue));
        }

        protected override void OnPopupClosing(CloseUpEventArgs e) {
            base.OnPopupClosing(e);
            OnGridLookUpEditPopupCloseUp(e);
        }                       

        protected internal void InvokeEditValueChangedByUser(ChangedEventArgs changedEventArgs = null)
        {
            // The == on object compares references. The event is skipped only when both are null
            // or are the same boxed instance.
            if (previousEditValue == this.EditValue)
                return;

            if (EditValueChangedByUser != null) {
                // Without explicit arguments, previousEditValue is reported as the old value.
                EditValueChangedByUser(this, changedEventArgs ?? new ChangedEventArgs(previousEditValue));
            }
        }

        protected void InvokeEditValueChangingByUser(ChangingEventArgs e) {
            if (EditValueChangingByUser != null)                        
                EditValueChangingByUser(this, e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {               
            base.OnKeyDown(e);
            // Ctrl+C copies the displayed text and marks the key handled; an empty text leaves the
            // key to default handling.
            if (e.Control && e.KeyCode == Keys.C && !string.IsNullOrEmpty(this.Text))
            {
                Clipboard.SetText(this.Text);
                e.Handled = true;
            }
        }
        #endregion

        /// <summary>
        /// Called by derived classes' code after the unbound item's text is updated, so the
        /// mandatory check sees the new text.
        /// </summary>
        protected abstract void ValidateMandatoryRule();

        #region Open Item Methods

        

        /// <summary>
        /// Method called when clicked on the "Open item" button.
        /// </summary>
        protected virtual void OpenItem() {
            // With no selection there is nothing to open.
            if (!SelectedItemGuid.HasValue)
                return;

            GUI.Common.Design.DisplayWaitCursor(() => {                
                Hashtable parameters = new Hashtable(2) {
                   { "ItemId", SelectedItemGuid },
                   { "FolderName", SelectedItemFolderName }
                };

                // Sends the open request as a remote command, carrying the item Guid and the
                // folder name from SelectedItemFolderName.
                RemoteObjectCaller.ExecuteCommand(RemoteCommands.OpenItem, parameters);
            });
        }

        #endregion

        protected virtual void OnLookUpEditValueChanged(object sender, System.EventArgs e) {
            // The button is on only for a real record: a Guid is selected and it is not
            // UnboundOutlookItem.UnboundItemIdentifier.
            Properties.UpdateDetailButtonState(this.SelectedItemGuid.HasValue && SelectedItemGuid != UnboundOutlookItem.UnboundItemIdentifier);
        }

        /// <summary>
        /// Sets visibility and text of the <see cref="UnboundOutlookItem"/>
        /// </summary>
        /// <param name="displayText">The display text.</param>
        protected virtual void UpdateUnboundItemDisplayText(string displayText) {
            // Both changes are made inside one bulk data change. The text is stored under this
            // control's DisplayMember, and the item is made visible.
            UnboundItem.InvokeBulkDataChange(() =>
            {
                UnboundItem[DisplayMember] = displayText;
                UnboundItem.Visible = true;
            });

            // Repaints so the new unbound text shows at once.
            Refresh();

            ValidateMandatoryRule();
        }

        #region New Item methods
        
        protected abstract void CreateNewRelatedItemForm(string controlValue);

        public string GetSearchText()
        {
            // Trim removes every leading and trailing double quote, so "abc" wrapped in quotes by
            // UpdateDisplayFilter comes back as abc.
            return Properties.View.FindFilterText.Trim(new[] { '"' });
        }

        protected virtual string OnGetCachedDisplayText(object editValue) {
            if (UnboundItem != null && Equals(editValue, UnboundItem.ItemGuid)) {
                // The unbound item has no record to look up, so its text is read from the item
                // itself using Properties.DisplayMember.
                return UnboundItem.GetString(Properties.DisplayMember);
            } else {
                // For the current value the text in the mask box is returned; any other value
                // gives null.
                return Equals(editValue, this.EditValue) ? MaskBox.MaskBoxText : null;
            }
        }

        /// <summary>
        /// Called before performing default actions to verify AddNewValue could be performed
        /// </summary>
        private void OnBeforeAddNewValue(object sender, AddNewValueEventArgs e)
        {
            // A null new value skips the veto and goes straight to OnAddNewValue.
            if (e.NewValue != null)
            {
                e.Cancel = !OnEditValueChangingByUser(e.NewValue);
                if (e.Cancel)
                    return;
            }

            OnAddNewValue(sender, e);
        }

        protected void OnAddNewValue(object sender, AddNewValueEventArgs e)
        {           
            CreateNewRelatedItemForm(GetSearchText());
            // Cancelling stops the default add, so the typed text never becomes EditValue; the
            // new-item form takes over instead.
            e.Cancel = true;
        }
        

        #endregion

        #region Events manipulation

        /// <summary>
        /// Calls nest as a counter and must be paired with
        /// EndPreventPopupClosedOnPropertiesChanged. While the count is above zero,
        /// OnPropertiesChanged_SyncPopup skips the base sync.
        /// </summary>
        public void BeginPreventPopupClosedOnPropertiesChanged() {
            preventPopupCloseCounter++;
        }

        public void EndPreventPopupClosedOnPropertiesChanged() {
            preventPopupCloseCounter--;
        }

        protected override Size CalcPopupFormSize() {
            var size = base.CalcPopupFormSize();
            // Handlers may change Width and Height; the returned size is built from the arguments
            // after they run.
            var args = new SizeEventArgs() { Width = size.Width, Height = size.Height };
            if (PopupFormSizeCalculating != null) {
                PopupFormSizeCalculating(this, args);
            }

            return new Size(args.Width, args.Height);
        }

        private int preventPopupCloseCounter;
        protected override void OnPropertiesChanged_SyncPopup() {
            if (preventPopupCloseCounter > 0)
                return;

            base.OnPropertiesChanged_SyncPopup();
        }

        #endregion

        #region Mouse wheel

        /// <summary>
        /// Left empty so the mouse wheel never steps the value.
        /// </summary>
        protected override void ScrollEditValue(int delta)
        {
            // Disable mouse wheel scroll on edit value.
        }

        #endregion

        #region jalsaRenPopupGridLookUpEditForm class

        protected internal class jalsaRenPopupGridLookUpEditForm : PopupSearchLookUpEditForm {
            public jalsaRenPopupGridLookUpEditForm(GridLookUpEditBase ownerEdit)
                : base(ownerEdit) {
                // Computed once, at construction, from the grid's visible columns and the popup
                // layout.
                SetPopupFormMinimumSize();
            }

            private System.Drawing.Size? popupFormMinSize = null;
            protected override Size PopupFormMinSize
            {
                get
                {
                    // Before SetPopupFormMinimumSize succeeds, the base minimum applies.
                    return popupFormMinSize ?? base.PopupFormMinSize;
                }
            }

            private DataController DataController {
                get {
                    DataController dataController;
                    // The controller is read by reflection from the non-public "Controller"
                    // property declared on CustomBlogGridPopupForm. If that fails, an
                    // InvalidOperationException is thrown.
                    if (!ReflectionHelper.GetNonPublicPropertyValue(this, typeof(CustomBlogGridPopupForm), "Controller", out dataController))
                        throw new InvalidOperationException("Could not obtain data controller");
                    return dataController;
                }
            }

            private GridLookUpEditBase OwnerEdit {
                get {
                    return base.OwnerEdit as GridLookUpEditBase;
                }
            }

            protected override void ShowingPopupForm()
            {
                base.ShowingPopupForm();
                // A filter saved by HidePopupForm takes priority and is re-enabled; otherwise an
                // existing filter string is applied to the columns again.
                if (OwnerEdit.BeforePopupFilter != null) {
                    this.View.ActiveFilterString = OwnerEdit.BeforePopupFilter;
                    this.View.ActiveFilterEnabled = true;
                } else if (!string.IsNullOrEmpty(View.ActiveFilterString)) {
                    View.ApplyColumnsFilter();
                }
            }

            public override void ShowPopupForm()
            {
                ISelectTopNDataController dataController = DataController as ISelectTopNDataController;
                if (dataController != null) {
                    // The row-count restriction applies to the rows the popup shows; HidePopupForm
                    // suspends it again.
                    dataController.SuspendRowCountRestriction = false;
                    // Refreshing before the base shows the form reloads the rows under the
                    // restriction just turned on.
                    dataController.DoRefresh();
                }

                base.ShowPopupForm();
            }

            public override void HidePopupForm()
            {
                ISelectTopNDataController dataController = DataController as ISelectTopNDataController;
                if (dataController != null) {
                    // Runs before the base hides the form, so the restriction is off while the
                    // popup is closed.
                    dataController.SuspendRowCountRestriction = true;
                }

                // Saved for ShowingPopupForm to restore on the next opening.
                OwnerEdit.BeforePopupFilter = View.ActiveFilterString;
                base.HidePopupForm();
            }

            #region TweakDevExpress

            // TweakDevExpress: Popup form closes only if click is done in main window
            public override void CheckClosePopup(Control activeControl, IntPtr hWnd)
            {
                IntPtr wpfWindowHandle;
                // Outside a WPF item window, the base close check applies unchanged.
                if (!IsParentFormWpfWindow(out wpfWindowHandle)) {
                    base.CheckClosePopup(activeControl, hWnd);
                    return;
                }

                // if the method is re-entered somehow, the form could be already closing
                if (this.IsPopupFormClosing)
                    return;

                if (hWnd != wpfWindowHandle) {
                    Form activeForm = activeControl as Form;
                    // A click in another window is ignored when the active form is null, this
                    // popup, or a form it owns, unless that window is the main application window.
                    if ((null == activeForm || activeForm == this || activeForm.Owner == this) && !(jalsaRen.Core.Utility.GetMainWindowHandle() == hWnd))
                        return;
                }

                if (!this.IsPopupFormClosing) {
                    // Close popup is here done through Async action, because GridView.Click event sender is grid view - and this is detached from events when popup is hidden (actually grid view is "PopupToOwnerClonedGrid")
                    DevExpress.Utils.DTimer.Current.AddTimer((sender) => {
                        if (Visible && !this.IsPopupFormClosing)
                            ClosePopup();
                    }, this, 10);
                }
            }
            #endregion

            /// <summary>
            /// Finds the first ItemDetailContainerBase up the parent chain. Its
            /// ParentItemDetailForm must be an ItemDetailWindow for the handle to be returned.
            /// </summary>
            private bool IsParentFormWpfWindow(out IntPtr wpfWindowHandle) {
                wpfWindowHandle = IntPtr.Zero;
                ItemDetailWindow wpfWindow = OwnerEdit.GetFirstParentOfType<ItemDetailContainerBase>()?.ParentItemDetailForm as ItemDetailWindow;
                if (null == wpfWindow)
                    return false;
                wpfWindowHandle = wpfWindow.Handle;
                return true;
            }

            protected override void OnVisibleChanged(System.EventArgs e) {
                base.OnVisibleChanged(e);
                // On hiding, every form owned by the popup is closed too, so none is left open
                // without it.
                if (!Visible)
                    foreach (Form subForm in OwnedForms)
                        subForm.Close();
            }

            protected override void UpdateDisplayFilter(string displayFilter) {
                // A non-empty text is wrapped in double quotes, so abc becomes "abc" and is
                // searched as one phrase; GetSearchText strips the quotes again.
                if (!string.IsNullOrEmpty(displayFilter))
                    displayFilter = "\"" + displayFilter + "\"";

                base.UpdateDisplayFilter(displayFilter);
            }

            protected override void ClearClick() {
                // The Clear link raises the same changing event as the Close button, with the
                // popup's old value and null as the new value.
                ChangingEventArgs e = new ChangingEventArgs(OldEditValue, null);
                OwnerEdit.InvokeEditValueChangingByUser(e);
                if (e.Cancel) {
                    // A vetoed clear cancels the whole popup rather than leaving it open.
                    CancelPopup();
                } else {
                    base.ClearClick();
                    // Called without arguments, so previousEditValue is reported as the old value.
                    OwnerEdit.InvokeEditValueChangedByUser();
                }
            }

            private bool isAddingNewValueAsText = false;
            /// <summary>
            /// The flag is on only while ClosePopup runs, so QueryResultValue returns the unbound
            /// Guid for that one close; finally resets it even if closing throws.
            /// </summary>
            internal void AddAsTextClick() {
                try {
                    isAddingNewValueAsText = true;
                    OwnerEdit.ClosePopup();
                } finally {
                    isAddingNewValueAsText = false;
                }
            }

            protected override object QueryResultValue() {
                if (isAddingNewValueAsText) {
                    return ApplicationSettings.UNBOUND_ITEM_GUID;
                }
                return base.QueryResultValue();
            }

            private void SetPopupFormMinimumSize() {
                try {
                    // Single() throws unless exactly one SearchEditLookUpPopup is among the
                    // controls; the catch below turns any failure into InvalidOperationException.
                    SearchEditLookUpPopup popup = Controls.OfType<SearchEditLookUpPopup>().Single();

                    var columns = GridView.VisibleColumns.OfType<GridColumn>();
                    var w = columns.Sum(x => x.VisibleWidth);
                    // The column part is the sum of visible column widths by four rows; for
                    // example, columns of 100 and 150 at RowHeight 20 give 250 by 80.
                    var columnwidth = new Size(w, GridView.RowHeight * 4);


                    var cb1Size = popup.lcgAction.MinSize;
                    var lbl1Size = popup.lciLabelFind.Parent.MinSize;
                    // Width is the largest of the layout root, find-label group, action group and
                    // column widths. Height is the larger of the root height and label plus action
                    // plus column heights. With heights 30, 25, 80 and a root of 120, the result
                    // is 135.
                    Size newSize = new Size(
                                        Math.Max(Math.Max(Math.Max(popup.lc.Root.MinSize.Width, lbl1Size.Width),
                                                          cb1Size.Width), columnwidth.Width),
                                        Math.Max(popup.lc.Root.MinSize.Height, lbl1Size.Height + cb1Size.Height + columnwidth.Height)
                                        );

                    // Applied both to the form's MinimumSize and to the PopupFormMinSize override.
                    popupFormMinSize = MinimumSize = newSize;
                } catch {
                    throw new InvalidOperationException( "Could not set popup form mininim size");
                }
            }
        }
        #endregion        

        #region IPrintableTextBox Members
        public string PrintText {
            get {
                // Prints nothing when no value is selected, even if text has been typed.
                return EditValue == null ? null : this.Text;
            }
        }
        #endregion        
    }
}
