/*
 * Hosts the layout of an item detail form and ties the saved layout to that form: the form's size
 * and splitter state are read and written through the layout's serializable properties. The
 * constructor opens BeginInit/BeginUpdate, and OnHandleCreated closes them. Initialize must supply
 * the container before any size or splitter property is used. Once the form layout is initialized,
 * OnFormLayoutChanged finds the custom-fields item and initializes its control one time. The
 * nested implementor supplies custom groups, splitters and focus handling. It also keeps a
 * compressed default layout per folder name in a static dictionary, which SetDefaultLayout fills
 * and RestoreDefaultLayout reads back.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Skins;
using DevExpress.Utils;
using DevExpress.Utils.Serializing;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Customization;
using DevExpress.XtraLayout.Helpers;
using DevExpress.XtraLayout.Utils;
using jalsaRen.Core.Events;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Common.Lang;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Layout;
using jalsaRen.Core.GUI.Lang;
using jalsaRen.Core.GUI.SmartControls;

using jalsaRen.Core.Enums;
using jalsaRen.Core.GUI.WPF;

namespace jalsaRen.Core.GUI
{
    /// <summary>
    /// Represents overriden <see cref="RescaleableLayoutControl"/> control with added opportunity to prevent/cancel layout item removing through customization window.
    /// Overrides <see cref="LayoutControlImplementor"/> class only to use <see cref="OutlookFormLayoutControlImplementor"/> class.
    /// Raises <see cref="LayoutItemRemoving"/> event, when user wants to remove some item from layout. User has a chance to inhibit this.
    /// </summary>
    public class jalsaRenOutlookFormLayoutControl : RescaleableLayoutControl
    {
        #region constants

        /// <summary>
        /// Must equal the names of the two splitter properties below, because
        /// CanDeserializeProperty switches on incoming property names against these values.
        /// </summary>
        protected const string GRID_TAB_SPLITTER_POSITION_PROPERTY_NAME = "GridTabControlSplitterPosition";
        protected const string GRID_TAB_SPLITTER_COLLAPSED_PROPERTY_NAME = "GridTabControlSplitterCollapsed";

        #endregion

        #region variables

        /// <summary>
        /// Assigned only by Initialize. The size and splitter accessors dereference it without a
        /// null check, except for the design-mode getters.
        /// </summary>
        protected ItemDetailContainerBase layoutContainer;
        /// <summary>
        /// Set as a side effect of CreateILayoutControlImplementorCore, so it stays null until the
        /// base class asks for its implementor.
        /// </summary>
        protected OutlookFormLayoutControlImplementor implementor;
        /// <summary>
        /// One-shot latch for OnFormLayoutChanged. It is set in a finally block, so a failed
        /// initialization is not retried.
        /// </summary>
        private bool isGeneralAdditionalFieldsControlsLoaded;

        #endregion

        #region constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public jalsaRenOutlookFormLayoutControl()
        {
            // These are balanced by EndInit/EndUpdate in OnHandleCreated, so layout updates stay
            // suspended from construction until the window handle exists.
            this.BeginInit();
            this.BeginUpdate();

            // Stops simple label items from being offered as fixed items in customization.
            // SimpleLabelItemHidingRightButtonMenuManager removes the matching context-menu
            // command.
            this.UnRegisterFixedItemType(typeof(SimpleLabelItem));

            // Saved items that no longer exist in the control are dropped. Item texts and
            // customization texts keep the values from code instead of the values in the stored
            // layout.
            OptionsSerialization.DiscardOldItems = true;
            OptionsSerialization.RestoreLayoutItemText = false;
            OptionsSerialization.RestoreLayoutItemCustomizationFormText = false;

            // A freshly loaded default layout may now contain the custom-fields item, so its
            // initialization is attempted again.
            this.DefaultLayoutLoaded += (sender, e) => this.OnFormLayoutChanged();
        }

        #endregion

        #region properties

        /// <summary>
        /// Passed to the implementor as its initial LayoutDefinitionOrigin. CanDeserializeProperty
        /// compares the two to decide whether stored splitter values apply.
        /// </summary>
        protected virtual ApplicationVisualStyle VisualStyle => ApplicationVisualStyle.Classic;

        /// <summary>
        /// Gates both OnFormLayoutChanged and CanDeserializeProperty; while false, stored form size
        /// values may be restored.
        /// </summary>
        internal bool IsFormLayoutInitialized { get; set; }

        internal new LayoutCustomizationDialog CustomizationForm => (LayoutCustomizationDialog)base.CustomizationForm;

        public LayoutControlImplementor LayoutControlImplementor => implementor;

        /// <summary>
        /// Gets or sets the width of the item detail container, which contains the layout control instance. This property is not visible in the Visual Studio Properties window.
        /// </summary>
        /// <value>The width of the form.</value>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [XtraSerializableProperty]
        [XtraSerializablePropertyId(2)]
        public int FormWidth
        {
            // Stored DPI-independent: the pixel width is divided by the scale factor, and the
            // setter multiplies it back. For example, at a factor of 1.5 a 1500 px form stores
            // 1000, and restoring 1000 gives 1500 px again. Convert.ToInt32 rounds the result.
            get => DesignMode ? 0 : Convert.ToInt32(((ILayoutCustomizableForm)layoutContainer.ParentItemDetailForm).Size.Width / DpiProvider.Default.DpiScaleFactor);

            set => ((ILayoutCustomizableForm)layoutContainer.ParentItemDetailForm).Size = new System.Drawing.Size(Convert.ToInt32(value * DpiProvider.Default.DpiScaleFactor), ((ILayoutCustomizableForm)layoutContainer.ParentItemDetailForm).Size.Height);
        }

        /// <summary>
        /// Gets or sets the height of the item detail container, which contains the layout control instance. This property is not visible in the Visual Studio Properties window.
        /// </summary>
        /// <value>The height of the form.</value>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [XtraSerializableProperty]
        [XtraSerializablePropertyId(2)]
        public int FormHeight
        {
            get => DesignMode ? 0 : Convert.ToInt32(((ILayoutCustomizableForm)layoutContainer.ParentItemDetailForm).Size.Height / DpiProvider.Default.DpiScaleFactor);

            // Only the height changes; the current width is read back and kept.
            set => ((ILayoutCustomizableForm)layoutContainer.ParentItemDetailForm).Size = new System.Drawing.Size(((ILayoutCustomizableForm)layoutContainer.ParentItemDetailForm).Size.Width, Convert.ToInt32(value * DpiProvider.Default.DpiScaleFactor));
        }

        /// <summary>
        /// Gets or sets the grid tab control splitter position. This property is not visible in the Visual Studio Properties window.
        /// </summary>
        /// <value>The grid tab control splitter position.</value>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [XtraSerializableProperty]
        [XtraSerializablePropertyId(2)]
        public int GridTabControlSplitterPosition
        {
            // In design mode the getter returns 0 without touching layoutContainer. The setter has
            // no such branch.
            get => DesignMode ? 0 : ((ILayoutCustomizableForm)layoutContainer.ParentItemDetailForm).FormSplitterPosition;

            set => ((ILayoutCustomizableForm)layoutContainer.ParentItemDetailForm).FormSplitterPosition = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the collapsed. This property is not visible in the Visual Studio Properties window.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [XtraSerializableProperty]
        [XtraSerializablePropertyId(2)]
        public bool GridTabControlSplitterCollapsed
        {
            // Forwards the collapsed state to the form's splitter, so a restored layout can
            // collapse or expand it.
            get => DesignMode ? false : ((ILayoutCustomizableForm)layoutContainer.ParentItemDetailForm).IsFormSplitterCollapsed;

            set => ((ILayoutCustomizableForm)layoutContainer.ParentItemDetailForm).IsFormSplitterCollapsed = value;
        }

        /// <summary>
        /// False when the implementor has not been created yet.
        /// </summary>
        internal bool HasUndoManager => implementor?.HasUndoManager == true;

        #endregion

        #region events

        /// <summary>
        /// Occurs when one or more layout items are of pending to be removed from the layout.
        /// </summary>
        public event EventHandler<LayoutItemRemovingArgs> LayoutItemRemoving;

        public event EventHandler LayoutFinalizating;

        public event EventHandler LayoutFinalized;

        public event EventHandler<GenericEventArgs<Control>> GiveFocusToCustomControl;

        #endregion

        #region methods

        /// <summary>
        /// The order is: base handling, then LayoutFinalizating, then EndInit/EndUpdate in a
        /// finally block, so the suspension from the constructor ends even if a handler throws.
        /// </summary>
        protected override void OnHandleCreated(System.EventArgs e)
        {
            try
            {
                base.OnHandleCreated(e);
                this.LayoutFinalizating?.Invoke(this, System.EventArgs.Empty);
            }
            finally
            {
                this.EndInit();
                this.EndUpdate();
            }

            if (DesignMode)
                return;
            // Without a parent form, LayoutFinalized is never raised.
            if (layoutContainer?.ParentItemDetailForm == null)
                return;

            // LayoutFinalized fires on the form's Load, which comes after this handle-creation
            // step.
            layoutContainer.ParentItemDetailForm.Load += (sender, g) =>
            {
                this.LayoutFinalized?.Invoke(this, System.EventArgs.Empty);
            };
        }

        /// <summary>
        /// Initializes this instance of the layout control with the specified layout container.
        /// </summary>
        /// <param name="layoutContainer">The layout container to be used.</param>
        internal void Initialize(ItemDetailContainerBase layoutContainer)
        {
            this.layoutContainer = layoutContainer;
        }

        #endregion

        internal virtual DevExpress.Utils.Serializing.Helpers.SerializationContext CreateSerializationContext(FormLayoutDeserializeHelper formLayoutDeserializeHelper) => new LayoutSerializationContext(formLayoutDeserializeHelper);
        /// <summary>
        /// Filters which stored properties are applied on restore. Names other than the four listed
        /// are always accepted.
        /// </summary>
        internal virtual bool CanDeserializeProperty(string name)
        {
            switch (name)
            {
                case GRID_TAB_SPLITTER_POSITION_PROPERTY_NAME:
                case GRID_TAB_SPLITTER_COLLAPSED_PROPERTY_NAME:
                    // Splitter values apply only when the layout's origin style, which the
                    // serializer may change during restore, matches this control's VisualStyle.
                    // For example, a Classic control restoring a layout marked with another style
                    // skips them.
                    if (VisualStyle != implementor.LayoutDefinitionOrigin)
                        return false;
                    break;
                case nameof(FormHeight):
                case nameof(FormWidth):
                    break;
                default:
                    return true;
            }

            // During customization, size and splitter values are always applied.
            if (layoutContainer.IsLayoutCustomizing)
                return true;
            // Otherwise they are applied only before the form layout is initialized and when the
            // window size was not already restored from the registry. A null PersistState counts
            // as not restored.
            return !IsFormLayoutInitialized && !(layoutContainer.ParentItemDetailForm.PersistState?.IsWindowSizeRestoredFromRegistry ?? false);
        }

        /// <summary>
        /// Outside design mode the customization form is a LayoutCustomizationDialog bound to the
        /// parent form, which the CustomizationForm cast above relies on.
        /// </summary>
        public override UserCustomizationForm CreateCustomizationForm()
        {
            if (DesignMode)
            {
                return base.CreateCustomizationForm();
            }

            LayoutCustomizationDialog form = new LayoutCustomizationDialog((ILayoutCustomizableForm)this.layoutContainer.ParentItemDetailForm);
            ((ICustomizationContainer)form).Register(this);
            return form;
        }

        protected override RightButtonMenuManager CreateRightButtonMenuManager()
        {
            return new SimpleLabelItemHidingRightButtonMenuManager(this);
        }

        public BaseLayoutItem[] GetSelectedItems()
        {
            // Collects the selected items starting from Root; ShouldBeProcessCanceled passes them
            // to LayoutItemRemoving.
            return new SelectionHelper().GetItemsList(Root).ToArray();
        }

        internal void GiveFocusToFirstEditableControl(out Control focusedControl)
        {
            // The args object is created only when the event has subscribers, because the
            // null-conditional call skips evaluating its argument. So a non-null g means some
            // handler ran, and its Argument, even if null, replaces the default search.
            GenericEventArgs<Control> g = null;
            this.GiveFocusToCustomControl?.Invoke(this, g = new GenericEventArgs<Control>());
            if (g != null)
            {
                focusedControl = g.Argument;
                return;
            }

            LayoutControlExtensions.GiveFocusToFirstEditableControl(this, out focusedControl);
        }

        /// <summary>
        /// Records the current layout as the default for the parent form's folder. Only the first
        /// call per folder has any effect.
        /// </summary>
        public void SetDefaultLayout()
        {
            implementor.SetDefaultLayout();
        }

        public override LayoutGroup CreateLayoutGroup(LayoutGroup parent)
        {
            return new PrintableLangLayoutControlGroup(parent);
        }

        public override TabbedGroup CreateTabbedGroup(LayoutGroup parent)
        {
            return new LangTabbedControlGroup(parent);
        }

        public override SplitterItem CreateSplitterItem(LayoutGroup parent)
        {
            return new OutlookFormLayoutSplitterItem((LayoutControlGroup)parent);
        }

        /// <summary>
        /// Serializes to memory, rewinds to the start and reads the whole stream back as text. This
        /// is the string that SetDefaultLayout compresses.
        /// </summary>
        public string GetLayoutDefinition()
        {
            using (MemoryStream stream = new MemoryStream())
            {
                SaveLayoutToStream(stream);
                stream.Position = 0;

                using (StreamReader reader = new StreamReader(stream))
                {
                    return reader.ReadToEnd();
                }
            }
        }

        public override void RestoreLayoutFromStream(Stream stream)
        {
            // After any restore, custom-field initialization is attempted, since the restored
            // layout may make that item visible.
            base.RestoreLayoutFromStream(stream);
            this.OnFormLayoutChanged();
        }

        internal IDataItemDetailForm GetParentItemDetailForm()
        {
            return this.layoutContainer?.ParentItemDetailForm;
        }

        internal string GetParentFormFolderName()
        {
            // Returns null when no container has been set.
            return this.layoutContainer?.ParentItemDetailForm.FolderName;
        }

        protected override LayoutControlImplementor CreateILayoutControlImplementorCore()
        {
            // The implementor is remembered here, so the field and the base class share the same
            // instance.
            return implementor = new OutlookFormLayoutControlImplementor(this, this.VisualStyle);
        }

        protected override bool ProcessKeyMessage(ref Message m)
        {
            // Returning true consumes the key message, so the base processing never sees a removal
            // the handler cancelled.
            if (this.ShouldBeProcessCanceled(m))
                return true;

            return base.ProcessKeyMessage(ref m);
        }

        protected override bool ProcessKeyPreview(ref Message m)
        {
            if (this.ShouldBeProcessCanceled(m))
                return true;

            return base.ProcessKeyPreview(ref m);
        }

        /// <summary>
        /// Acts only in customization mode and only for the single message/key code pair tested
        /// below. It raises LayoutItemRemoving with the selected items and reports the handler's
        /// Cancel flag.
        /// </summary>
        private bool ShouldBeProcessCanceled(Message m)
        {
            if (!((ILayoutControl)this).EnableCustomizationMode)
                return false;
            if (m.Msg != 0x0100 || (int)m.WParam != 0x2e)
                return false;

            LayoutItemRemovingArgs args = new LayoutItemRemovingArgs(this.GetSelectedItems());
            this.LayoutItemRemoving?.Invoke(this, args);
            return args.Cancel;
        }

        /// <summary>
        /// Does nothing until the form layout is initialized, and after the one successful or
        /// failed attempt. It also skips items that are not always visible, items without a parent,
        /// and items whose parent is named Customization.
        /// </summary>
        internal void OnFormLayoutChanged()
        {
            if (!this.IsFormLayoutInitialized || this.isGeneralAdditionalFieldsControlsLoaded == true)
                return;

            LayoutControlItem item = this.GetGeneralCustomFieldsControlRelatedLayoutItem(this.Items);
            if (item == null)
                return;

            if (item.Visibility != LayoutVisibility.Always)
                return;

            // visible is not really visible without parent
            if (item.Parent == null)
                return;
            if (item.ParentName == "Customization")
                return;

            try
            {
                // The latch is set in finally, so an exception here leaves the fields
                // uninitialized for the rest of this control's life.
                this.OnInitializeGeneralAdditionalFields(item);
            }
            finally
            {
                this.isGeneralAdditionalFieldsControlsLoaded = true;
            }
        }

        /// <summary>
        /// Casts the item's control directly, so the item found must host a
        /// jalsaRenGeneralAdditionalFieldsControl, or an exception is thrown.
        /// </summary>
        protected virtual void OnInitializeGeneralAdditionalFields(LayoutControlItem generalCustomFieldsLayoutItem)
        {
            ((jalsaRenGeneralAdditionalFieldsControl)generalCustomFieldsLayoutItem.Control).InitializeControls();
        }

        /// <summary>
        /// Looks first for a jalsaRenGeneralCustomFieldsLayoutItem directly in the collection.
        /// Failing that, it walks the items in order and returns the first
        /// NoteAndCustomFieldsSplitterItem's item, or recurses into control groups depth-first.
        /// </summary>
        protected virtual LayoutControlItem GetGeneralCustomFieldsControlRelatedLayoutItem(BaseItemCollection baseLayoutItems)
        {
            LayoutControlItem result = baseLayoutItems.FirstOrDefault((g) => g is jalsaRenGeneralCustomFieldsLayoutItem) as LayoutControlItem;
            if (result != null)
                return result;

            foreach (var item in baseLayoutItems)
            {
                var split = item as NoteAndCustomFieldsSplitterItem;
                if (split != null)
                {
                    // Returns even when this property is null, which ends the search without
                    // checking later items.
                    return split.CustomFieldsLayoutControl;
                }

                var group = item as LayoutControlGroup;
                if (group != null)
                {
                    result = this.GetGeneralCustomFieldsControlRelatedLayoutItem(group.Items);
                    if (result != null)
                    {
                        return result;
                    }
                }
            }

            return null;
        }

        protected internal class OutlookFormLayoutControlImplementor : LayoutControlImplementor
        {
            /// <summary>
            /// Static, so defaults are shared by every instance in the process and live as long as
            /// it does. Keys are folder names and values are compressed layout strings.
            /// </summary>
            private static readonly Dictionary<string, byte[]> _defaultLayouts = new Dictionary<string, byte[]>();

            private readonly jalsaRenOutlookFormLayoutControl layoutControl;

            private FocusHelperBase focusHelper;

            public OutlookFormLayoutControlImplementor(jalsaRenOutlookFormLayoutControl owner, ApplicationVisualStyle visualStyle) : base(owner)
            {
                if (owner == null)
                    throw new ArgumentNullException("owner");

                this.layoutControl = owner;
                this.LayoutDefinitionOrigin = visualStyle;
            }

            /// <summary>
            /// Used only when restoring; saving passes null instead.
            /// </summary>
            protected virtual string AlternativeAppName => nameof(ModernLayoutControl);

            public override LayoutSerializationOptions OptionsSerialization
            {
                get
                {
                    // Created lazily on first access. Appearance, enabled state and print options
                    // are left out of saved layouts.
                    return this.optionsSerializationCore ?? (this.optionsSerializationCore = new LayoutSerializationOptions
                    {
                        StoreAppearance = DefaultBoolean.False,
                        StoreEnabledState = DefaultBoolean.False,
                        StorePrintOptions = DefaultBoolean.False,
                    });
                }
            }

            public override FocusHelperBase FocusHelper
            {
                // Created lazily for the owning control; assigning a value throws.
                get => this.focusHelper ?? (this.focusHelper = new jalsaRenFocusHelper(layoutControl));
                // The focus helper is fixed to jalsaRenFocusHelper and cannot be replaced from
                // outside.
                set => throw new InvalidOperationException();
            }

            /// <summary>
            /// Starts as the control's VisualStyle. RestoreLayoutFromStream updates it when the
            /// serializer reports a different origin.
            /// </summary>
            internal virtual ApplicationVisualStyle LayoutDefinitionOrigin { get; private set; }

            protected override void UpdateDefaultValues(LayoutControlDefaultsPropertyBag defaults)
            {
                base.UpdateDefaultValues(defaults);
                this.UpdateDefaultValues();
            }

            /// <summary>
            /// All styles align text across the whole layout control. Non-Classic styles also set a
            /// text-to-control distance of 10 and place the root group's text on top.
            /// </summary>
            protected virtual void UpdateDefaultValues()
            {
                this.OptionsItemText.TextAlignMode = TextAlignMode.AlignInLayoutControl;
                if (this.LayoutDefinitionOrigin == ApplicationVisualStyle.Classic)
                    return;

                this.OptionsItemText.TextToControlDistance = 10;
                this.RootGroup.TextLocation = Locations.Top;
            }

            public void SetDefaultLayout()
            {
                var folderName = this.layoutControl.GetParentFormFolderName();
                // Keeps the first captured layout for a folder, so later calls never overwrite it.
                if (_defaultLayouts.ContainsKey(folderName))
                    return;

                var layout = this.layoutControl.GetLayoutDefinition();
                _defaultLayouts.Add(folderName, StringCompressionHelper.CompressString(layout));
            }

            public override void RestoreDefaultLayout()
            {
                // DefaultLayoutLoading is raised before the lookup, so a missing folder raises
                // Loading, then throws, and never raises Loaded.
                owner.RaiseOwnerEvent_DefaultLayoutLoading(owner, System.EventArgs.Empty);

                var folderName = this.layoutControl.GetParentFormFolderName();
                if (!_defaultLayouts.TryGetValue(folderName, out var compressedLayout))
                    throw new InvalidOperationException($"Default layout not defined for folder '{folderName}'");

                // The decompressed stream is disposed after restoring. The owner's
                // DefaultLayoutLoaded then triggers OnFormLayoutChanged through the constructor's
                // handler.
                using (Stream stream = StringCompressionHelper.DecompressString(compressedLayout))
                {
                    this.RestoreLayoutFromStream(stream);
                }

                owner.RaiseOwnerEvent_DefaultLayoutLoaded(owner, System.EventArgs.Empty);
            }

            public override void RestoreLayoutFromStream(Stream stream)
            {
                var serializer = new LayoutXmlXtraSerializer(this.layoutControl, this.AlternativeAppName);
                // Each restore uses a new serializer with its own subscription, which updates the
                // origin that CanDeserializeProperty checks.
                serializer.LayoutDefinitionOriginChanged += (sender, e) => LayoutDefinitionOrigin = e;

                this.RestoreLayoutCore(serializer, stream);
            }

            public override void SaveLayoutToStream(Stream stream)
            {
                this.SaveLayoutCore(new LayoutXmlXtraSerializer(this.layoutControl, null), stream);
            }

            /// <summary>
            /// Created lazily; while the owner is deserializing, StartChange reports false, so
            /// stored focus options do not go through a change.
            /// </summary>
            public override OptionsFocus OptionsFocus => this.focusOptions ?? (this.focusOptions = new DeserializationDisabledOptionsFocus(as_I));

            protected override LayoutControlGroup CreateRoot()
            {
                return new PrintableLangLayoutControlGroup(null);
            }

            public override SplitterItem CreateSplitterItem(LayoutGroup parent)
            {
                return new OutlookFormLayoutSplitterItem((LayoutControlGroup)parent);
            }

            public override LayoutGroup CreateLayoutGroup(LayoutGroup parent)
            {
                // Unlike the control's own CreateLayoutGroup, which returns a
                // PrintableLangLayoutControlGroup, this returns the user-defined group whose texts
                // come from the stored layout.
                return new UserDefinedLangLayoutControlGroup(parent);
            }

            public override TabbedGroup CreateTabbedGroup(LayoutGroup parent)
            {
                return new LangTabbedControlGroup(parent);
            }

            /// <summary>
            /// Maps the plain SplitterItem type to OutlookFormLayoutSplitterItem, so registration
            /// matches what CreateSplitterItem actually produces; UnRegisterFixedItemType mirrors
            /// this.
            /// </summary>
            public override void RegisterFixedItemType(Type itemType)
            {
                if (itemType == typeof(SplitterItem))
                {
                    base.RegisterFixedItemType(typeof(OutlookFormLayoutSplitterItem));
                    return;
                }

                base.RegisterFixedItemType(itemType);
            }

            public override void UnRegisterFixedItemType(Type itemType)
            {
                if (itemType == typeof(SplitterItem))
                {
                    base.UnRegisterFixedItemType(typeof(OutlookFormLayoutSplitterItem));
                    return;
                }

                base.UnRegisterFixedItemType(itemType);
            }

            public override void OnEndDeserializing(string restoredVersion)
            {
                base.OnEndDeserializing(restoredVersion);
                // Runs after every deserialization, so old layouts are adjusted each time they are
                // loaded.
                this.CheckObsoleteControlsAndProvideBackwardCompatibility();
            }

            public override void CheckControlsWithoutItems()
            {
                // Gives the custom-fields item its control before the base check runs, so that
                // item is not left without a control.
                jalsaRenGeneralCustomFieldsLayoutItem jalsaRenGeneralCustomFieldsLayoutItem = this.Items.FirstOrDefault((BaseLayoutItem x) => x is jalsaRenGeneralCustomFieldsLayoutItem) as jalsaRenGeneralCustomFieldsLayoutItem;
                if (jalsaRenGeneralCustomFieldsLayoutItem != null && jalsaRenGeneralCustomFieldsLayoutItem.Control == null)
                {
                    jalsaRenGeneralCustomFieldsLayoutItem.ResetControl();
                }

                base.CheckControlsWithoutItems();
            }

            private void CheckObsoleteControlsAndProvideBackwardCompatibility()
            {
                // Checkbox items with empty control text and a hidden label get their label shown.
                // ToList is not needed because only a property changes, not the collection.
                foreach (LayoutControlItem item in this.Items.OfType<LayoutControlItem>().Where((LayoutControlItem x) => x.Control is jalsaRenCheckBox && string.IsNullOrEmpty(x.Control.Text) && !x.TextVisible))
                {
                    item.TextVisible = true;
                }
            }
        }

        internal class UserDefinedLangLayoutControlGroup : PrintableLangLayoutControlGroup
        {
            public UserDefinedLangLayoutControlGroup(LayoutGroup parent)
                : base(parent) { }

            protected override void XtraDeserializeText(XtraEventArgs e)
            {
                // Takes the stored text as it is, so a non-string value becomes null. This
                // counters RestoreLayoutItemText being false for these groups.
                Text = e.Info.Value as string;
            }

            protected override void XtraDeserializeCustomizationFormText(XtraEventArgs e)
            {
                CustomizationFormText = e.Info.Value as string;
            }
        }

        internal class DeserializationDisabledOptionsFocus : OptionsFocus
        {
            public DeserializationDisabledOptionsFocus(ILayoutControl owner)
                : base(owner)
            {
            }

            protected override bool StartChange()
            {
                if (owner.IsDeserializing)
                    return false;

                return base.StartChange();
            }
        }

        internal class SimpleLabelItemHidingRightButtonMenuManager : RightButtonMenuManager
        {
            public SimpleLabelItemHidingRightButtonMenuManager(ILayoutControl control) : base(control)
            {
            }

            /// <summary>
            /// Removes every menu entry whose handler method is named OnCreateSimpleLabelItem,
            /// recursing into header and parent entries. Each level iterates over a ToArray copy,
            /// so removing from n inside the loop is allowed.
            /// </summary>
            protected override void CreateItemPopUpMenuData(System.Collections.ArrayList menuItemInfoList)
            {
                base.CreateItemPopUpMenuData(menuItemInfoList);
                RemoveMenuItemWithHandler(menuItemInfoList, "OnCreateSimpleLabelItem");

                void RemoveMenuItemWithHandler(System.Collections.ArrayList n, string handlerMethodName)
                {
                    foreach (MenuItemInfo item in n.ToArray())
                    {
                        if (item is HeaderMenuItemInfo headerMenuItemInfo)
                        {
                            RemoveMenuItemWithHandler(headerMenuItemInfo.MenuItems, handlerMethodName);
                        }

                        if (item is ParentMenuItemInfo parentMenuItemInfo)
                        {
                            RemoveMenuItemWithHandler(parentMenuItemInfo.MenuItems, handlerMethodName);
                        }

                        if (item.Handler?.Method?.Name == handlerMethodName)
                        {
                            n.Remove(item);
                        }
                    }
                }
            }
        }
    }
}
