/*
 * Provides a DevExpress search-lookup repository item that registers itself under a custom editor
 * name and supplies its own popup, grid control, grid view and data controller. The popup relabels
 * the find and clear buttons, can add an "add as text" button beside the add-new button, and
 * re-enables add-new on each showing from the owner's relation control. Button indices are fixed
 * by CreateDefaultButton, and ReadOnly and UpdateDetailButtonState rely on them. Display text can
 * fall back to a cached text from an internal event while a server-mode lookup has not yet found
 * the row. A read-only check box item shows a licence-restriction super tip.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.Data.Async.Helpers;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraEditors.Registrator;
using DevExpress.XtraEditors.ViewInfo;
using DevExpress.XtraGrid;

using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Editors;
using DevExpress.XtraGrid.Localization;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraGrid.Views.BandedGrid;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Base.Filtering;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Common.DataGrid;
using jalsaRen.Core.GUI.Common.Helpers;
using jalsaRen.Core.GUI.Common.RepositoryItems.EditorButtons;
using jalsaRen.Core.GUI.Data.DatabaseObjectDescriptors;
using static jalsaRen.Core.GUI.Data.DatabaseObjectDescriptors.XpoSessionHelper;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.WPF.Forms;
using jalsaRen.Core.Resources;
using jalsaRen.Core.Xml.TableDefinition;
using jalsaRen.Core.Licence.Restrictions;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Grid;
using GridLookUpEditBase = jalsaRen.Core.GUI.Base.GridLookUpEditBase;

namespace jalsaRen.Core.GUI.RepositoryItems
{
	/// <summary>
	/// Custom grid lookup edit editor.
	/// </summary>
	[UserRepositoryItem("Register")]
    public class jalsaRenRepositoryItemGridLookUpEdit : RepositoryItemSearchLookUpEdit
    {
        /// <summary>
        /// Top and bottom padding, in pixels, given to the popup grid's layout item when the modern
        /// visual style is active.
        /// </summary>
        private const int MODERN_STYLE_GRID_VERTICAL_PADDING = 8; // px
        /// <summary>
        /// Left and right padding, in pixels, given to every button layout item in the popup under
        /// the modern style.
        /// </summary>
        private const int MODERN_STYLE_HORIZONTAL_PADDING = 4; // px

        /// <summary>
        /// Backing field for ShowAddAsText; the popup constructor reads it once to decide whether
        /// the add-as-text button is created at all.
        /// </summary>
        private bool showAddAsText;
	    /// <summary>
	    /// Resource text loaded on first need by GetDisplayText and then reused for every later
	    /// call.
	    /// </summary>
	    private string itemUnavailableText;

		#region Constructors

        /// <summary>
        /// Registers the editor with the DevExpress registry before the type is first used, so
        /// CustomEditName can be resolved.
        /// </summary>
        static jalsaRenRepositoryItemGridLookUpEdit()
        {
	        Register();
        }

        /// <summary>
        /// Creates new instance of the jalsaRenRepositoryItemGridLookUpEdit class
        /// </summary>
        public jalsaRenRepositoryItemGridLookUpEdit()
        {
            // The 256 limit is also checked against the find text when "add as text" is clicked.
            fMaxLength = 256;
            fAllowMouseWheel = false;
            fNullText = "";
            SelectFirstRowOnEnterKey = DefaultBoolean.True;
			ShowAddNewButton = true;
        }

		#endregion //Constructors

		#region Custom event handling for grid data

        /// <summary>
        /// Maps an edit value to a display text the owner already knows; the result may be null
        /// when nothing is cached.
        /// </summary>
        internal delegate string GetCachedDisplayTextDelegate(object editValue);

	    /// <summary>
	    /// Raised only from GetDisplayText, in server mode, when the base lookup returns empty text
	    /// for the owner's current value.
	    /// </summary>
	    internal event GetCachedDisplayTextDelegate GetCachedDisplayText;

		#endregion //Custom event handling for grid data

        /// <summary>
        /// Depends on OwnerEdit implementing IRelationControlBase; otherwise
        /// OwnerEditRelationControl throws InvalidOperationException.
        /// </summary>
        protected internal virtual bool CanCreateNewItem()
        {
            return OwnerEditRelationControl.CanCreateItemInAnyRelatedFolder();
        }

	    /// <summary>
	    /// Null before the popup exists, or if the base popup is of another type; callers use
	    /// null-conditional access for that reason.
	    /// </summary>
	    private AddAsTextSearchEditLookUpPopup LookUpPopup => base.LookUpPopup as AddAsTextSearchEditLookUpPopup;

        /// <summary>
        /// Setting this before the popup is created decides whether the button exists; after
        /// creation it can only show or hide a button that was already created, and does nothing if
        /// none was.
        /// </summary>
        public bool ShowAddAsText
        {
            get => showAddAsText;
            set
            {
                showAddAsText = value;
                LookUpPopup?.UpdateAddAsTextButtonVisibility(value);
            }
        }

        /// <summary>
        /// Matches the empty NullText set in the constructor, so the designer does not serialize
        /// the default.
        /// </summary>
        [DefaultValue("")]
        public override string NullText
        {
            get => base.NullText;
            set => base.NullText = value;
        }

        public override bool ReadOnly
        {
            get => base.ReadOnly;
            set
            {
                // Returning early keeps ReadOnlyChanged from firing when the value does not
                // change.
                if (base.ReadOnly == value)
                    return;

                base.ReadOnly = value;
                ReadOnlyChanged?.Invoke(this, System.EventArgs.Empty);

                // In design mode only the base property and the event are updated, and the buttons
                // stay as they are.
                if (DesignMode)
                    return;

                // Index 2 is the ClearButton: the base adds the default button at index 0, then
                // CreateDefaultButton appends CreateOrOpenItemButton and ClearButton.
                Buttons[2].Enabled = !value;
            }
        }

        /// <summary>
        /// Hidden from the designer and its serializer, so the button set comes from
        /// CreateDefaultButton at run time rather than from persisted designer code.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override EditorButtonCollection Buttons => base.Buttons;

        /// <summary>
        /// The cast throws if the base view is of another type; CreateViewInstance only ever
        /// returns this GridView or throws.
        /// </summary>
        public new GridView PopupView => (GridView)base.PopupView;

        public BaseGridController DataController => Controller;

	    class AddAsTextSearchEditLookUpPopup : SearchEditLookUpPopup
        {
            /// <summary>
            /// The repository item that owns this popup; it supplies ShowAddAsText, MaxLength,
            /// PopupView and the create permission.
            /// </summary>
            private readonly jalsaRenRepositoryItemGridLookUpEdit ownerEdit;
	        private LayoutControlItem addAsTextLayoutControlItem;
	        private LayoutControlItem addNewLayoutControlItem;

			public AddAsTextSearchEditLookUpPopup(jalsaRenRepositoryItemGridLookUpEdit ownerEdit)
            {
                if (ownerEdit == null) throw new ArgumentNullException(nameof(ownerEdit));
                this.ownerEdit = ownerEdit;
                // Writes the owner into the base class's private "owner" field through reflection,
                // so base popup logic works with this repository item.
                ReflectionHelper.SetPrivateMemberOfClass(this, typeof(SearchEditLookUpPopup), "owner", ownerEdit);
				// SetButtonText throws if the named layout item is absent, so a changed base
				// layout fails here instead of leaving buttons unlabeled.
				SetButtonText("lciButtonFind", GridLocalizer.Active.GetLocalizedString(GridStringId.FindControlFindButton));
                SetButtonText("lciClear", GridLocalizer.Active.GetLocalizedString(GridStringId.FindControlClearButton));
                AddNewButtonLayoutControlItem.Control.Text = StaticCachedResourceStringManager.GetSharedResourceString("CreateItem");
                // The button is created only when the flag is already true at construction; later
                // changes to ShowAddAsText just toggle its visibility.
                if (ownerEdit.ShowAddAsText)
                {
                    CreateAddAsTextButton(AddNewButtonLayoutControlItem);
                }

                if (ApplicationSettings.ApplicationVisualStyle == ApplicationVisualStyle.Modern)
                    FixModernStyleAppearance();
			}

            /// <summary>
            /// Looked up once and cached. SingleOrDefault also throws if two items share the name,
            /// and a missing item or control raises InvalidOperationException.
            /// </summary>
            private LayoutControlItem AddNewButtonLayoutControlItem
            {
                get
                {
                    if (addNewLayoutControlItem == null)
                    {
                        addNewLayoutControlItem = lc.Items.SingleOrDefault(x => x.Name == "lciAddNew") as LayoutControlItem;
                        if (addNewLayoutControlItem == null || addNewLayoutControlItem.Control == null)
                        {
                            throw new InvalidOperationException("Unable to find btAddNew button");
                        }
                    }
                    return addNewLayoutControlItem;
                }
            }

	        /// <summary>
	        /// Clones the add-new button's minimum size, margin and row position, then inserts the
	        /// new layout item immediately to its left inside the same parent group.
	        /// </summary>
	        private void CreateAddAsTextButton(LayoutControlItem addNewLayoutControlItem)
            {
                // Layout updates are suspended while the control and item are added, and the
                // finally block resumes them even if creation throws.
                lc.BeginUpdate();
                try
                {
                    SimpleButton addAsTextButton = new SimpleButton
                    {
						Name = "btAddAsText",
						Text = ResourceManager.GetResourceString("AddAsText"),
						AutoWidthInLayoutControl = true,
						MinimumSize = addNewLayoutControlItem.Control.MinimumSize,
						Margin = addNewLayoutControlItem.Control.Margin,
						Location = new Point(0, addNewLayoutControlItem.Control.Top),
						StyleController = lc
                    };

					addAsTextButton.Click += OnAddAsTextButtonClick;

					lc.Controls.Add(addAsTextButton);

                    // The item is created by the same owner and in the same parent group as
                    // add-new, so Move can place it beside that button.
                    addAsTextLayoutControlItem = (LayoutControlItem)addNewLayoutControlItem.Owner.CreateLayoutItem(addNewLayoutControlItem.Parent);
                    addAsTextLayoutControlItem.Control = addAsTextButton;
                    addAsTextLayoutControlItem.TextVisible = false;
                    addAsTextLayoutControlItem.MinSize = addNewLayoutControlItem.MinSize;
                    addAsTextLayoutControlItem.Move(addNewLayoutControlItem, InsertType.Left);
                    addAsTextLayoutControlItem.Padding = addNewLayoutControlItem.Padding;
					}
                    finally
                    {
                        lc.EndUpdate();
                    }
                }

                /// <summary>
                /// Finds a layout item by name and sets its control's text; a duplicate name makes
                /// SingleOrDefault throw.
                /// </summary>
                private void SetButtonText(string layoutControlitemName, string translation)
                {
                    var layoutControlItem = lc.Items.SingleOrDefault(x => x.Name == layoutControlitemName) as LayoutControlItem;
                    if(layoutControlItem == null)
                        throw new InvalidOperationException("Could not find layoutcontrol item with name = '" + layoutControlitemName + "'");

                    layoutControlItem.Control.Text = translation;
                }

                /// <summary>
                /// Keeps the grid's left and right padding but sets 8 px top and bottom. It hides
                /// label controls that draw a line, gives buttons 4 px side padding, and raises
                /// their minimum height to the find label's control height.
                /// </summary>
                private void FixModernStyleAppearance()
                {
                    lciGrid.Padding = new DevExpress.XtraLayout.Utils.Padding(lciGrid.Padding.Left, lciGrid.Padding.Right, MODERN_STYLE_GRID_VERTICAL_PADDING, MODERN_STYLE_GRID_VERTICAL_PADDING); //padding between grid edge and actual grid
                    foreach (var item in lc.Items)
                    {
                        LayoutControlItem layoutControlItem = item as LayoutControlItem;
                        if(layoutControlItem == null)
                            continue;

                        LabelControl dynamicLabelControl = layoutControlItem.Control as LabelControl;
                        if (dynamicLabelControl != null && dynamicLabelControl.LineVisible)
                        {
                            layoutControlItem.Visibility = LayoutVisibility.Never;
                        }
                        else if(layoutControlItem.Control is SimpleButton)
                        {
                            layoutControlItem.Padding = new DevExpress.XtraLayout.Utils.Padding(MODERN_STYLE_HORIZONTAL_PADDING, MODERN_STYLE_HORIZONTAL_PADDING, layoutControlItem.Padding.Top, layoutControlItem.Padding.Bottom);
                            layoutControlItem.Control.MinimumSize = new Size(layoutControlItem.Control.MinimumSize.Width, lciLabelFind.Control.Height);
                        }
                    }
                }

                /// <summary>
                /// Does nothing when the button was never created, that is, when ShowAddAsText was
                /// false at popup construction.
                /// </summary>
                internal void UpdateAddAsTextButtonVisibility(bool value)
                {
                    if(addAsTextLayoutControlItem == null)
                        return;

                    addAsTextLayoutControlItem.Visibility = value ? LayoutVisibility.Always : LayoutVisibility.Never;
                }
                
				/// <summary>
				/// Run on each showing, so the add-new button reflects the owner's current create
				/// permission rather than its state when the popup was built.
				/// </summary>
				protected override void BeforeShowing()
				{
					base.BeforeShowing();

                    AddNewButtonLayoutControlItem.Control.Enabled = ownerEdit.CanCreateNewItem();
				}

				private void OnAddAsTextButtonClick(object sender, System.EventArgs e)
				{
					// With the default MaxLength of 256, a 300-character find text only shows a
					// warning and adds nothing, while 256 characters go through.
					if (ownerEdit.PopupView.FindFilterText.Length > ownerEdit.MaxLength)
					{
						MessageBoxHelper.Warn(ResourceManager.GetResourceString("EnteredValueIsTooLong"));
						return;
					}

					((GridLookUpEditBase.jalsaRenPopupGridLookUpEditForm)OwnerForm).AddAsTextClick();
				}
        }

        /// <summary>
        /// jalsaRen grid view.
        /// </summary>
        public class GridView : GridViewBase
        {
            /// <summary>
            /// Raised by the drag-drop handler when a column dropped on the view ends up visible.
            /// </summary>
            public event ColumnEventHandler NewColumnAdded;

            /// <summary>
            /// Creates new instance of the jalsaRenRepositoryItemGridLookUpEdit.GridView class.
            /// </summary>
            public GridView()
			{
				FocusRectStyle = DrawFocusRectStyle.CellFocus;
				// Columns are not auto-populated; they come from CreateGridColumnByType.
				IsOnlyVisibleColumnsMode = true;
				OptionsBehavior.AutoPopulateColumns = false;
				OptionsSelection.EnableAppearanceFocusedCell = false;
				OptionsView.ShowGroupPanel = false;
				OptionsView.ShowIndicator = false;
			    OptionsView.RowAutoHeight = true;
				// The auto-filter row is shown only under the classic visual style.
				OptionsView.ShowAutoFilterRow = ApplicationSettings.ApplicationVisualStyle == ApplicationVisualStyle.Classic ? true : false;
                DragObjectDrop += GridView_DragObjectDrop;
			}

            /// <summary>
            /// Gets value indicating whether footer panel can be shown.
            /// </summary>
            public override bool CanShowFooterPanel => false;

            /// <summary>
            /// Creates data controller for data grid.
            /// </summary>
            /// <returns>BaseGridController instance.</returns>
            protected override BaseGridController CreateDataController()
            {
                BaseGridController useClonedDataController;
                // Reads ColumnView's private useClonedDataController through reflection. A
                // controller stored there is reused; otherwise the base creates one. If the field
                // cannot be read, an exception is thrown.
                if (!(ReflectionHelper.GetNonPublicFieldValue(this, typeof(ColumnView), "useClonedDataController", out useClonedDataController)))
                    throw new InvalidOperationException("Could not obtain useClonedDataController");

                if (useClonedDataController != null)
                    return useClonedDataController;

                return base.CreateDataController();
            }

            /// <summary>
            /// Fires the event when a visible column has been dropped
            /// </summary>
            private void GridView_DragObjectDrop(object sender, DragObjectDropEventArgs e)
            {
                // Canceled drops and non-column drag objects raise nothing.
                if (e.Canceled)
                    return;

                GridColumn gridColumn = e.DragObject as GridColumn;
                if (gridColumn == null)
                    return;

                //Do not fire event when field has been removed from the end bucket
                if (gridColumn.Visible == false)
                    return;

                NewColumnAdded?.Invoke(this, new ColumnEventArgs(gridColumn));
            }
            
            protected override GridColumn CreateGridColumnByType(GridViewColumnsBuilder columnsBuilder, TableColumn column, int visibleIndex)
            {
                GridColumn gridColumn = base.CreateGridColumnByType(columnsBuilder, column, visibleIndex);
                // Linked columns and memo-type columns are given a plain text-edit repository item
                // instead of the editor their type would get from the base.
                if (column.LinkType != LinkTypes.None || column.Type == ColumnType.Memo || column.Type == ColumnType.SEMemo)
                {
                    gridColumn.ColumnEdit = RepositoryItemBuilder.CreateRepositoryItemTextEditBase(GridControl);
                }

                return gridColumn;
            }

            /// <summary>
            /// Resolves the folder in order: a jalsaRenDataGrid defers to the base; a single-type
            /// instant-feedback source gives its FolderName; otherwise it uses the loaded row's
            /// descriptor ObjectType if it is a valid folder name. Every other case throws
            /// InvalidOperationException.
            /// </summary>
            public override string GetFolderName(int rowHandle, DevExpress.XtraGrid.GridControl gridControl = null)
            {
                if (gridControl == null)
                {
                    gridControl = GridControl;
                    if (gridControl == null) throw new InvalidOperationException("Grid control was not initialized");
                }

                if (gridControl is jalsaRenDataGrid jalsaRenDataGrid) return base.GetFolderName(rowHandle, jalsaRenDataGrid);

                WindowsFormsXPInstantFeedbackSource instantFeedbackSource = gridControl.DataSource as WindowsFormsXPInstantFeedbackSource;
                if (instantFeedbackSource == null)
                    throw new InvalidOperationException("DataSource of WindowsFormsXPInstantFeedbackSource type is expected");
                
                if (instantFeedbackSource.IsSingleObjectTypeDataSource)
                {
                    return instantFeedbackSource.FolderName;
                }

                // In an instant-feedback source rows load in the background, so an unloaded row
                // cannot be inspected and the method throws instead of waiting.
                if (!gridControl.DefaultView.DataController.IsRowLoaded(rowHandle))
                {
                    throw new InvalidOperationException("Row has to be loaded.");
                }

                // Rows arrive wrapped in a read-only proxy; the descriptor is taken from its
                // OriginalRow.
                var readonlyThreadSafeProxyForObjectFromAnotherThread = gridControl.DefaultView.DataController.GetRow(rowHandle) as ReadonlyThreadSafeProxyForObjectFromAnotherThread;
                if (readonlyThreadSafeProxyForObjectFromAnotherThread == null)
                {
                    throw new InvalidOperationException("Row object of 'ReadonlyThreadSafeProxyForObjectFromAnotherThread' type is expected");
                }

                var iDatabaseObjectDescriptor = readonlyThreadSafeProxyForObjectFromAnotherThread.OriginalRow as IDatabaseObjectDescriptor;
                if (iDatabaseObjectDescriptor == null)
                    throw new InvalidOperationException("OriginalRow object should implement 'IDatabaseObjectDescriptor' interface.");

                if (!string.IsNullOrEmpty(iDatabaseObjectDescriptor.ObjectType) && ObjectTypeItem.IsFolderNameCorrect(iDatabaseObjectDescriptor.ObjectType))
                {
                    return iDatabaseObjectDescriptor.ObjectType;
                }

                throw new InvalidOperationException("Could not determine data folder name");
            }
        }

        protected override DevExpress.XtraGrid.GridControl CreateGrid()
        {
            return new Core.GUI.Common.DataGrid.GridControl();
        }
        
		/// <summary>
		/// Each popup gets handlers that pick a menu manager for its layout control from the
		/// hosting form whenever the popup's parent changes.
		/// </summary>
		protected override SearchEditLookUpPopup CreateLookUpPopup()
		{
			SearchEditLookUpPopup popup = new AddAsTextSearchEditLookUpPopup(this);
	        popup.ParentChanged += OnPopupParentChanged;
	        popup.Disposed += OnPopupDisposed;
			return popup;

			// Unsubscribes ParentChanged once the popup is disposed; the Disposed handler itself
			// stays attached.
			void OnPopupDisposed(object sender, System.EventArgs e)
			{
				popup.ParentChanged -= OnPopupParentChanged;
			}

			void OnPopupParentChanged(object sender, System.EventArgs e)
			{
				// Ignored while disposing or before the popup is hosted on a form, since no menu
				// manager can be chosen then.
				if (popup.Disposing || popup.IsDisposed || popup.ParentForm == null) return;
				
				if (OwnerEdit.FindForm() is OutlookForm outlookForm)
				{
					popup.lc.MenuManager = outlookForm.MenuManager;
				}
				else if (OutlookForm.IsWpfPresent)
				{
					SetItemDetailWindowMenuManager(popup);
				}
			}
		}

		// The WPF window is looked at apart so that the drop-down opens where WPF is absent (Mono).
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void SetItemDetailWindowMenuManager(SearchEditLookUpPopup popup)
		{
			// Walks up to the first ItemDetailContainerBase; with no container or no
			// ItemDetailWindow the menu manager is left unchanged.
			ItemDetailWindow itemDetailWindow = OwnerEdit.GetFirstParentOfType<ItemDetailContainerBase>()?.ParentItemDetailForm as ItemDetailWindow;
			if (itemDetailWindow != null)
				popup.lc.MenuManager = itemDetailWindow.LayoutControl.MenuManager;
		}
        
		/// <summary>
		/// Also throws when OwnerEdit is null, because the "as" cast then gives null.
		/// </summary>
		private IRelationControlBase OwnerEditRelationControl => OwnerEdit as IRelationControlBase ?? throw new InvalidOperationException("OwnerEdit object has to implement IRelationControlBase interface");
        
        /// <summary>
		/// Gets a value indicating whether the editor can create new records.
		/// </summary>
		protected virtual bool IsCreateNewItemsAllowed()
		{
			return OwnerEditRelationControl.AllowCreateNewItems;
		}
        
		/// <summary>
		/// Raised by the ReadOnly setter only when the value actually changes.
		/// </summary>
		internal event EventHandler ReadOnlyChanged;

        /// <summary>
        /// Returns the same name that Register used, so the registry entry is matched to this item.
        /// </summary>
        public override string EditorTypeName => CustomEditName;

		/// <summary>
		/// When true, GetDisplayText returns the item-unavailable resource text for every value and
		/// skips all other lookups.
		/// </summary>
		public bool ShowItemUnavailableText { get; set; }

        public override void ResetEvents()
        {

            object eventKey;
            // Reads the key under which the base stores AddNewValue handlers; an unreadable key
            // throws.
            if (!ReflectionHelper.GetNonPublicFieldValue(typeof(RepositoryItemSearchLookUpEdit), "addNewValue", out eventKey))
                throw new InvalidOperationException("Add new value event handler key could be obtained.");

            // The handler is saved before base.ResetEvents clears the event list, then re-added,
            // so AddNewValue subscribers survive a reset.
            Delegate eventHandler = Events[eventKey];
            base.ResetEvents();

            if (eventHandler == null)
                return;

            Events.AddHandler(eventKey, eventHandler);
        }

        /// <summary>
        /// Both permission checks go through OwnerEditRelationControl and throw if OwnerEdit lacks
        /// IRelationControlBase. For example, itemExists false with creation allowed on an enabled,
        /// editable editor gives an enabled Glyph button.
        /// </summary>
        public void UpdateDetailButtonState(bool itemExists)
        {
            EditorButton detail = Buttons[1];
            // When an item is already linked, or new items cannot be created, button 1 becomes an
            // ellipsis that is enabled only if an item exists. Otherwise it becomes the create
            // (glyph) button that follows the editor's Enabled and ReadOnly state.
            if (itemExists || !this.IsCreateNewItemsAllowed() || !CanCreateNewItem())
            {
                detail.Kind = ButtonPredefines.Ellipsis;
                detail.Enabled = itemExists;
                return;
            }
            if (!itemExists)
            {
                detail.Kind = ButtonPredefines.Glyph;
                detail.Enabled = Enabled && !ReadOnly;
            }
        }

		protected override BaseGridController CreateDataControllerInstance()
		{
			// Design mode always uses the base controller.
			if (IsDesignMode) return base.CreateDataControllerInstance();
			
			if (DataSource is WindowsFormsXPInstantFeedbackSource)
			{
				// An instant-feedback source gets a row-count-restricting controller registered as
				// a thread client of this item, and it does not keep the focused row across
				// updates.
				RowCountRestrictionInstantFeedbackSourceDataController dataController = new RowCountRestrictionInstantFeedbackSourceDataController(View as GridViewBase);
				dataController.AddThreadClient(this);
                dataController.KeepFocusedRowOnUpdate = false;
				return dataController;
			}
            
			// The base controller is built first so its type can decide what is returned.
			var baseGridController = base.CreateDataControllerInstance(); // creates some dataControllers

			if (!(View is GridView)) throw new InvalidOperationException("View has to be GridView");
			// Multi-object lookups keep the base controller unchanged; plain GridDataControllers
			// are replaced by a SelectTopN controller, and any other type throws.
			if ((OwnerEdit is MultiObjectLookupBase)) return baseGridController;
			
			if (baseGridController is GridDataController)
                return new SelectTopNGridDataController(View as GridView, this);

			throw new InvalidOperationException("Unsupported data controller type");
		}

        public override void BeginInit()
        {
            // IsFirstInit is read before base.BeginInit runs, and buttons are added only on the
            // first initialization; CreateDefaultButton appends on every call.
            bool firstInit = IsFirstInit;
            
            base.BeginInit();

            if (firstInit)
                CreateDefaultButton();
        }

        public override void CreateDefaultButton()
        {
            base.CreateDefaultButton();
            // The order fixes the indices: 1 is the create/open button used by
            // UpdateDetailButtonState, and 2 is the clear button used by ReadOnly.
            Buttons.AddRange(new EditorButton[]
                       {
                           new CreateOrOpenItemButton(),
                           new ClearButton()
                       });
        }

        protected override EditorButtonCollection CreateButtonCollection()
        {
            // Returns the custom collection type that every button of this item is held in.
            return new EditorButtonTypePreservingButtonCollection();
        }

        public override string GetDisplayText(FormatInfo format, object editValue)
        {
            // The resource text is loaded on the first call and returned unchanged afterwards.
            if(ShowItemUnavailableText)
                return itemUnavailableText ?? (itemUnavailableText = this.GetResourceString("ItemUnavailableText"));

            string realDisplayText = base.GetDisplayText(format, editValue);

            // The cached-text fallback applies only to a non-null value in server mode that equals
            // the owner's current EditValue; every other case returns the base text.
            if (editValue == null)
                return realDisplayText;

            if(Controller == null)
                return realDisplayText;

            if (OwnerEdit == null)
                return realDisplayText;

            if (!Controller.IsServerMode)
                return realDisplayText;
            
            if (!object.Equals(OwnerEdit.EditValue, editValue))
                return realDisplayText;

            // Example: value 42, row not loaded, base text "", cache gives "Invoice 42". The texts
            // differ, so FindRowByValue starts with an empty callback; it returns
            // OperationInProgress or InvalidRow, and "Invoice 42" is shown. If the row is found,
            // the empty base text is returned.
            if (string.IsNullOrEmpty(realDisplayText))
            {
                string cachedDisplayText = GetCachedDisplayText?.Invoke(editValue);
                
                if (!string.Equals(realDisplayText, cachedDisplayText))
                {
                    void OnFindRowByValueCompleted(object arguments) { }

                    int findRowByValueReturnValue = Controller.FindRowByValue(ValueMember, editValue, OnFindRowByValueCompleted);
                    if(findRowByValueReturnValue == DevExpress.Data.DataController.OperationInProgress || findRowByValueReturnValue == DevExpress.Data.DataController.InvalidRow)
                        return cachedDisplayText;
                }
            }
            
            return  realDisplayText;
        }

        /// <summary>
        /// Clears the values cache behind display texts; fireRefresh is passed on to
        /// ResetValuesCache.
        /// </summary>
        public void ResetDisplayTextCache(bool fireRefresh)
        {
            ResetValuesCache(fireRefresh);
        }

        protected override ColumnView CreateViewInstance()
        {
            ColumnView view;
            bool notSupported = false;
            // Banded view types are instantiated and then rejected with NotSupportedException;
            // only the default case returns a usable view.
            switch (ViewType)
            {
                case GridLookUpViewType.BandedView:
                    view = new BandedGridView();
                    notSupported = true;
                    break;
                case GridLookUpViewType.AdvBandedView:
                    view = new AdvBandedGridView();
                    notSupported = true;
                    break;
                default:
                    view = new GridView();
                    break;
            }
            if (notSupported)
                throw new NotSupportedException("jalsaRenGUI: Grid ViewType is not supported for custom filtering");

            return view;
        }

        public static void Register()
        {
            // Maps CustomEditName to GridLookUpEditBase as the editor, this class as its
            // repository item, the search-lookup view info and a button painter.
            EditorRegistrationInfo.Default.Editors.Add(new EditorClassInfo(CustomEditName,
                                                                     typeof(GridLookUpEditBase), typeof(jalsaRenRepositoryItemGridLookUpEdit),
																	 typeof(SearchLookUpEditBaseViewInfo),
                                                                     new ButtonEditPainter(), true, null,
                                                                     typeof(DevExpress.Accessibility.PopupEditAccessible)));
        }

        /// <summary>
        /// Used both as the registry key and as EditorTypeName.
        /// </summary>
        public const string CustomEditName = "jalsaRenRepositoryItemGridLookUpEdit";
    }

    /// <summary>
    /// A read-only check box for licence-restricted functionality; every editor it creates carries
    /// a super tip describing the restriction.
    /// </summary>
    internal class FunctionalityLockedCheckBoxRepositoryItem : RepositoryItemCheckEdit
    {
        private readonly LicenseRestriction restriction;
        private readonly string restrictionTip;

        public FunctionalityLockedCheckBoxRepositoryItem(LicenseRestriction restriction, string restrictionTip = null)
        {
            this.restriction = restriction;
            this.restrictionTip = restrictionTip;
            ReadOnly = true;
        }
        public override BaseEdit CreateEditor()
        {
            BaseEdit editor = base.CreateEditor();
            // An explicit non-empty tip wins; otherwise the restriction supplies its own
            // user-friendly text without a more-info hint.
            var tip = !string.IsNullOrEmpty(restrictionTip) ?
                      restrictionTip : restriction.GetRestrictionUserFriendlyString(LicenseRestriction.MoreInfoTypeHint.None);
            editor.SuperTip = LicenseRestrictionsHelper.CreateRestrictedFunctionalitySuperToolTip(tip);
            ToolTipControllerShowEventArgs toolTipControllerShowEventArgs = new ToolTipControllerShowEventArgs();
            toolTipControllerShowEventArgs.ToolTipType = ToolTipType.SuperTip;
            toolTipControllerShowEventArgs.SuperTip = editor.SuperTip;

            // A new ToolTipController is created for each editor and shows the hint at once;
            // clicking its hyperlink opens the licence upgrade dialog for this restriction.
            ToolTipController toolTipController = new ToolTipController();
            toolTipController.ShowHint(toolTipControllerShowEventArgs);
            toolTipController.HyperlinkClick += (sender, e) =>
            {
                Dialogs.UpgradeUserLicenseDialog.Show(restriction, null);
            };
            return editor;
        }
    }
}
