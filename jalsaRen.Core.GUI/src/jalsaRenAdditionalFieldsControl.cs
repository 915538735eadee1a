/*
 * Hosts a nested, categorized layout control that is filled on demand with editor controls for the
 * additional fields of the current item's folder. InitializeOutlookControl must run first: it
 * stores the item container and creates the enumerations manager that supplies category names and
 * ranks. InitializeControls then runs once. It reads the folder's fields, filters them by control
 * type and visibility permission, sorts them by category rank and then field rank, and adds one
 * categorized layout item per field. Under higher DPI it also rescales the layout. Most value,
 * save and lock members of the OutlookControl contract are empty or return true. The nested layout
 * control uses a focus helper that scrolls the outer form layout to a focused field when this
 * control sits inside a general fields control.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Utils.Controls;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Helpers;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Common.Editors;
using jalsaRen.Core.GUI.Common.Extensions;
using jalsaRen.Core.GUI.Common.Helpers;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Layout;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.GUI
{
	public class jalsaRenAdditionalFieldsControl : OutlookUserControl, ISkipChildControls
	{
		/// <summary>
		/// Null until InitializeOutlookControl runs; GetCategoryName and the sort comparer both
		/// depend on it, so fields cannot be created before that call.
		/// </summary>
		private EnumerationsManager enumerationsManager;

		protected internal NestedLayoutControl layoutControl = null; 

		protected IOutlookItemContainer outlookItemContainer;

		/// <summary>
		/// Set in the finally block of InitializeControls even if creation threw, so creation is
		/// tried only once; it also decides how HasAdditionalControls answers.
		/// </summary>
		protected bool controlsCreated;

        /// <summary>
        /// Derived controls can turn this off to skip the DPI rescale that InitializeControls does
        /// after creating the fields.
        /// </summary>
        protected bool ScaleInnerControls { get; set; } = true;

		#region Outlook Form UI Designer Variables

		protected LayoutControlGroup lcMainGroup;
        #endregion

		#region Constructors, Dispose

		public jalsaRenAdditionalFieldsControl()
		{
			// This call is required by the Windows Form Designer.
			InitializeComponent();
		}

		#endregion

        /// <summary>
		/// Not used
		/// </summary>
		public override event EventHandler<bool> ItemLocked
        {
            // Handlers are dropped on add and ignored on remove, so ItemLocked is never raised to
            // subscribers of this control.
            add { }
            remove { }
        }

        /// <summary>
        /// Used prevents attempts to walk the control tree looking for child controls/fields that would otherwise end the Lock function prematurely
        /// </summary>
        public virtual bool SkipChildControls
	    {
	        get { return true; }
	    }

		public bool IsInitialized
		{
			get { return controlsCreated; }
		}

	    protected virtual AdditionalFieldsControlType AdditionalFieldsType
	    {
	        get { return AdditionalFieldsControlType.Regular; }
	    }

		protected override IXtraResizableControl GetInnerIXtraResizableControl()
		{
            // While disposing or with the proxy disabled, no inner resizable control is exposed;
            // otherwise the first child is used, which InitializeComponent makes the nested layout
            // control.
            if (Disposing || !EnableIXtraResizeableControlInterfaceProxy)
			{
				return null;
			}

            return Controls[0] as IXtraResizableControl;
		}

		private IEnumerable<AdditionalFieldItem> GetFields()
		{
			// The container must also implement IItemIdentificator, or this cast throws
			// InvalidCastException.
			string folderName = ((IItemIdentificator) OutlookItemContainer).FolderName;

            AdditionalFieldsManager additionalFieldsManager = new AdditionalFieldsManager(ItemStore);

			AdditionalFieldItem[] list = additionalFieldsManager.GetFields(folderName);

		    // An empty list gives null rather than an empty sequence; InitializeControls handles
		    // that with the null-conditional ToArray.
		    if (list.IsEmpty())
		    {
                return null;
		    }
            
            // A Regular control keeps every field and a General control keeps only fields flagged
            // General; both then drop fields hidden by permissions for this folder. The Where is
            // lazy, so permissions are checked when the result is enumerated.
            return
				list.Where(
					x => (AdditionalFieldsType == AdditionalFieldsControlType.Regular || x.General) && this.ControlPermissions.IsFieldVisible(folderName, x.ColumnName));
		}

		public void SetClassicStyle()
		{
			// Relies on layoutControl created by InitializeComponent in the constructor.
			ClassicStyleController.SetClassicStyle(this.Appearance);
			layoutControl.SetClassicStyle();
		}

        /// <summary>
        /// Initializes the controls once
        /// </summary>
        public void InitializeControls()
			{
            // Later calls return at once, so fields are read and controls built only on the first
            // call.
            if (controlsCreated)
            {
                return;
            }

            try 
            {
                // CreateControls receives null when GetFields found no fields.
                GUI.Common.Design.DisplayWaitCursor(() => CreateControls(GetFields()?.ToArray()));
			}
			finally
			{
                // Fix for DevEx's control rescaling
                // Cannot use .NET DpiScale for rescaling those controls, because DevEx uses its own DPI update mechanism. This forces the use of DevExpressGuiHelper.IsHigherDpiScaledUsed
                if (ScaleInnerControls && DevExpressGuiHelper.IsHigherDpiScaledUsed())
                {
				    // Begin/EndUpdate bracket the rescale so the layout is recalculated once
				    // instead of once per control.
				    this.layoutControl.BeginUpdate();
				    this.layoutControl.RescaleControls();
				    this.layoutControl.EndUpdate();
                }
                this.controlsCreated = true;
			}
		}

        /// <summary>
        /// Creates the controls for the fields, ordered by category and rank
        /// </summary>
        protected virtual void CreateControls(AdditionalFieldItem[] additionalFields)
			{
            if (additionalFields.IsEmpty())
			{
                return;
			}

            // Sorting example: field A (category rank 2, rank 1), B (category rank 1, rank 5) and
            // C (no category, rank 0) come out as B, A, C, because a missing category ranks as
            // int.MaxValue.
            additionalFields = additionalFields.OrderBy(x => x, new AdditionalFieldsComparer(enumerationsManager)).ToArray();

            // The layout control calls the callback once per position from 0 to Length-1. Each
            // call builds the field's editor, labels it with the field name and groups it by
            // category name; the cast throws if the helper returns something that is not a
            // Control.
            layoutControl.CreateControls(additionalFields.Length, position => 
                            {
                                  AdditionalFieldItem item = additionalFields[position];

                                  return new CategorizedLayoutControlItemInfo(
                                        (Control)AdditionalFieldsHelper.CreateAdditionalFieldControl(ItemStore, outlookItemContainer, ResourcesProvider, item),
                                        item.Name,
                				GetCategoryName(item.Category));
                            });
		}

        private string GetCategoryName(Guid? categoryGuid)
        {
            if (!categoryGuid.HasValue)
            {
                // All fields without a category share one group, named by the NotCategorized
                // resource.
                return ResourceManager.GetResourceString("NotCategorized");
            }
            return enumerationsManager.GetEnumValueItem(categoryGuid.Value).Text;
        }

		public LayoutControlItem GetLayoutControlItem(Control control)
		{
			return layoutControl.GetItemByControl(control);
		}

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override bool IsFilled
        {
            get
            {
                return true;
            }
        }

        public override bool IsEditable
        {
            get
            {
                return true;
            }
        }

        public bool HasAdditionalControls
		{
            get
            {
                // Before creation this queries fields and permissions without building anything;
                // after creation it counts the items in the root group.
                if (controlsCreated)
                {
                    return this.lcMainGroup.Items.Count > 0;
                }
                else
                {
                    return !GetFields().IsEmpty();
                }
            }
		}

		#region OutlookControl Methods

		public override void LoadItem(OutlookItem item, bool isUpdating)
		{
		}

		public override string GetStringValue()
		{
			// Returns the root group's caption, which InitializeComponent sets to lcMainGroup.
			return lcMainGroup.Text;
		}

		public override void InitializeOutlookControl(IUserLicenseLocalItemStore itemStore, IOutlookItemContainer outlookItemContainer, IResourcesProvider resourcesProvider)
		{
			base.InitializeOutlookControl(itemStore, outlookItemContainer, resourcesProvider);

			this.outlookItemContainer = outlookItemContainer;

            // Must run before InitializeControls, since field sorting and category names use this
            // manager.
            this.enumerationsManager = new EnumerationsManager(itemStore, true);
        }

		public override void InitUserPermissions(OutlookItem diItem, bool isNew)
		{
		}

		public override bool SaveIntoItem(OutlookItem diItem)
		{
			return true;
		}

		public override bool SaveAdditionalData(OutlookItem item)
		{
			return true;
		}

		public override void SetControlValue(object value)
		{ }

		public override void SetControlValueFromString(string value)
		{ }

		/// <summary>
		/// Sealed, so derived additional-field controls cannot add mandatory-state handling.
		/// </summary>
		public sealed override void SetMandatoryState(ColumnMandatoryType? forcedMandatoryType = null)
		{
		}

		public override void SetControlBackColor(Color color)
		{ }

		public override void LockItem(bool performLockAction = true)
		{ }

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.layoutControl = new NestedLayoutControl();
			this.lcMainGroup = new DevExpress.XtraLayout.LayoutControlGroup();
			((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.lcMainGroup)).BeginInit();
			this.SuspendLayout();
			// 
			// layoutControl
			// 
			this.layoutControl.AllowCustomization = false;
			this.layoutControl.AllowWheelScrollProcessing = true;
			this.layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.layoutControl.CategorizedLayout = true;
			this.layoutControl.Location = new System.Drawing.Point(0, 20);
			this.layoutControl.Margin = new System.Windows.Forms.Padding(0);
			this.layoutControl.Name = "layoutControl";
			this.layoutControl.OptionsFocus.EnableAutoTabOrder = false;
			this.layoutControl.OptionsView.EnableTransparentBackColor = false;
			this.layoutControl.OptionsView.UseParentAutoScaleFactor = false;
			this.layoutControl.Root = this.lcMainGroup;
			this.layoutControl.Size = new System.Drawing.Size(150, 130);
			this.layoutControl.TabIndex = 0;
			// 
			// lcMainGroup
			// 
			this.lcMainGroup.AllowCustomizeChildren = false;
			this.lcMainGroup.CustomizationFormText = "lcMainGroup";
			this.lcMainGroup.DefaultLayoutType = DevExpress.XtraLayout.Utils.LayoutType.Vertical;
			this.lcMainGroup.GroupBordersVisible = false;
			this.lcMainGroup.Location = new System.Drawing.Point(0, 0);
			this.lcMainGroup.Name = "lcMainGroup";
			this.lcMainGroup.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.lcMainGroup.ShowInCustomizationForm = false;
			this.lcMainGroup.Size = new System.Drawing.Size(150, 130);
			this.lcMainGroup.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.lcMainGroup.Text = "lcMainGroup";
			this.lcMainGroup.TextVisible = false;
			// 
			// jalsaRenAdditionalFieldsControl
			// 
			this.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.Appearance.Options.UseBackColor = true;
			this.Controls.Add(this.layoutControl);
			this.Name = "jalsaRenAdditionalFieldsControl";
			((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.lcMainGroup)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Embedded classes

        /// <summary>
        /// Chosen through the AdditionalFieldsType override; GetFields uses it to keep all fields
        /// or only those flagged General.
        /// </summary>
        protected enum AdditionalFieldsControlType
        {
            Regular,

            General
        }

	    /// <summary>
	    /// Replaces the layout implementor only to supply a focus helper that understands nesting
	    /// inside another layout control.
	    /// </summary>
	    protected internal class NestedLayoutControl : jalsaRenLayoutControl
        {
            protected override LayoutControlImplementor CreateILayoutControlImplementorCore()
            {
                return new NestedLayoutControlImplementor(this);
            }

            private class NestedLayoutControlImplementor : LayoutControlImplementor
            {
                private FocusHelperBase focusHelper;

                public override FocusHelperBase FocusHelper
                {
                    // Created lazily on first read and reused afterwards.
                    get { return focusHelper ?? (focusHelper = new NestedLayoutControlFocusHelper(this.owner)); }
                    set { base.FocusHelper = value; }
                }

                public NestedLayoutControlImplementor(ILayoutControlOwner owner) : base(owner)
                {
                }

                /// <summary>
                /// Custom LayoutControl focus helper for internal layout control
                ///
                /// Ensures the general fields control is scrolled into view when
                /// the focus is placed in nested controls.
                /// </summary>
                private class NestedLayoutControlFocusHelper : jalsaRenFocusHelper
                {
                    private readonly ILayoutControlOwner layoutControlOwner;

                    public NestedLayoutControlFocusHelper(ILayoutControlOwner layoutControlOwner) : base(layoutControlOwner as ILayoutControl)
                    {
                        this.layoutControlOwner = layoutControlOwner;
                    }

                    /// <summary>
                    /// Throws InvalidCastException if the grandparent is not an ILayoutControl;
                    /// PlaceItemIntoView reads it only after IsNestedLayoutControl confirmed a
                    /// LayoutControl grandparent.
                    /// </summary>
                    private ILayoutControl ParentLayoutControl
                    {
                        // owner=LayoutControl, Parent=GeneralCustomFieldsControl, ParentParent=jalsaRenOutlookFormLayoutControl
                        get { return (ILayoutControl)layoutControlOwner.Parent.Parent; }
                    }

                    private jalsaRenGeneralAdditionalFieldsControl GeneralCustomFieldsControl
                    {
                        get { return (jalsaRenGeneralAdditionalFieldsControl)layoutControlOwner.Parent; }
                    }

                    /// <inheritdoc />
                    public override void PlaceItemIntoView(BaseLayoutItem layoutItem)
                    {
                        // Outside the nesting, the default focus scrolling within this layout
                        // control is used.
                        if (!IsNestedLayoutControl())
                        {
                            base.PlaceItemIntoView(layoutItem);
                            return;
                        }

                        if (layoutItem == null)
                        {
                            return;
                        }

                        // The target rectangle is refined in steps: item bounds, then a control
                        // item's client area, then the hosted control's own Bounds when there is
                        // one, all relative to the nested layout control.
                        Rectangle rectangle = layoutItem.ViewInfo.BoundsRelativeToControl;

                        if (layoutItem is LayoutControlItem)
                        {
                            LayoutControlItem currentLayoutControlItem = (LayoutControlItem)layoutItem;
                            rectangle = currentLayoutControlItem.ViewInfo.ClientAreaRelativeToControl;
                        }

                        if ((layoutItem is LayoutControlItem) && ((LayoutControlItem)layoutItem).Control != null)
                        {
                            rectangle = ((LayoutControlItem)layoutItem).Control.Bounds;
                        }

                        ILayoutControl parent = ParentLayoutControl;
                        LayoutControlItem layoutControlItem = parent.GetItemByControl(GeneralCustomFieldsControl);
                        // Converts to the outer layout's coordinates by adding this control's item
                        // offset. Example: item Y 300, field Y 40 gives 340; with VScrollPos 100
                        // and ClientHeight 200 the visible range ends at 300, so the outer layout
                        // scrolls to 340.
                        int layoutItemBoundsTop = layoutControlItem.Bounds.Y + rectangle.Y;

                        if (parent.Scroller.VScrollPos > layoutItemBoundsTop || layoutItemBoundsTop > (parent.Scroller.VScrollPos + parent.ClientHeight))
                        {
                            parent.Scroller.VScrollPos = layoutItemBoundsTop;
                        }

                        // Same check horizontally: the outer layout scrolls only when the field's
                        // left edge lies outside the visible width.
                        int layoutItemBoundsLeft = layoutControlItem.Bounds.X + rectangle.X;

                        if (parent.Scroller.HScrollPos > layoutItemBoundsLeft || layoutItemBoundsLeft > (parent.Scroller.HScrollPos + parent.ClientWidth))
                        {
                            parent.Scroller.HScrollPos = layoutItemBoundsLeft;
                        }
                    }

                    /// <summary>
                    /// Returns false when the direct parent is exactly
                    /// jalsaRenAdditionalFieldsControl (derived types do not match the GetType
                    /// test). It throws when the parent is not a general fields control, and
                    /// returns false when there is no LayoutControl grandparent to scroll.
                    /// </summary>
                    private bool IsNestedLayoutControl()
                    {
                        // Hack, but needed. Attributes are set after assigning it to the Page
                        // OR it doesn't work out of the box.
                        if (this.layoutControl.Parent != null &&
                            this.layoutControl.Parent.GetType() == typeof(jalsaRenAdditionalFieldsControl))
                        {
                            return false;
                        }

                        if (!(layoutControlOwner.Parent is jalsaRenGeneralAdditionalFieldsControl))
                        {
                            throw new InvalidOperationException("Parent has to be of jalsaRenGeneralAdditionalFieldsControl type");
                        }

                        if (layoutControlOwner.Parent.Parent == null || !(layoutControlOwner.Parent.Parent is LayoutControl))
                        {
                            return false;
                        }

                        return true;
                    }
                }
            }
        }

        /// <summary>
        /// Orders fields by the rank of their category enumeration value, then by the field's own
        /// Rank.
        /// </summary>
        private class AdditionalFieldsComparer : IComparer<AdditionalFieldItem>
	    {
	        private readonly EnumerationsManager enumerationsManager;

            internal AdditionalFieldsComparer(EnumerationsManager enumerationsManager)
            {
                this.enumerationsManager = enumerationsManager;
            }

            public int Compare(AdditionalFieldItem itemA, AdditionalFieldItem itemB)
            {
                int resultByCategoryRank = this.GetCategoryRank(itemA.Category).CompareTo(this.GetCategoryRank(itemB.Category));

                if (resultByCategoryRank != 0)
                {
                    return resultByCategoryRank;
                }
                else
                {
                    return itemA.Rank.CompareTo(itemB.Rank);
                }
            }

            private int GetCategoryRank(Guid? categoryGuid)
            {
                if (!categoryGuid.HasValue)
                {
                    // Fields without a category sort after all categorized ones; a category ranked
                    // int.MaxValue ties with them and falls back to the field rank.
                    return int.MaxValue;
                }

                return this.enumerationsManager.GetEnumValueItem(categoryGuid.Value).Rank;
            }
	    }

        #endregion
        #endregion
    }
}
