/*
 * Describes the buttons shown in an item window's header and the context-menu items they offer, as
 * objects that bindings read and that raise PropertyChanged when their values change.
 * HeaderButtonDescriptor resolves its caption, tooltip and image from resource keys on first read
 * and caches them. Its click goes through a licence check, then the optional canExecute predicate,
 * then the click action. An optional licence Functionality also changes what Checked, Enabled,
 * ToolTip and Visibility report. ToggleHeaderButtonDescriptor switches the button kind to Toggle,
 * and ContextMenuHeaderButtonDescriptor adds a menu with an empty click action. The categorize
 * button builds its menu on demand from the item's category relations in the window's ItemStore.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Common.Interfaces;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.WPF.Forms.Models.MenuItemDescriptors;
using jalsaRen.Core.GUI.WPF.Interfaces;
using jalsaRen.Core.Licence;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.Licence.Restrictions;
using jalsaRen.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace jalsaRen.Core.GUI.WPF.Forms.Models.HeaderObjectsDescriptors
{
    /// <summary>
    /// Header button that lists every category with the current item's membership checked, plus
    /// entries to create a new group and to manage the list.
    /// </summary>
    internal class CategorizeItemContextMenuHeaderButtonDescriptor : ContextMenuHeaderButtonDescriptor
    {
        private readonly ItemDetailWindow parentForm;

        /// <summary>
        /// The base call passes "Groups" as the image key and no fixed menu items, so the menu
        /// comes only from GetCategorizeMenuItemsSource.
        /// </summary>
        internal CategorizeItemContextMenuHeaderButtonDescriptor(ItemDetailWindow parentForm)
            : base("MI_Categorize", "Groups", null, "MI_Categorize_TOOLTIP")
        {
            if (parentForm == null)
            {
                throw new ArgumentNullException(nameof(parentForm));
            }

            this.parentForm = parentForm;

            // For a type that cannot be categorized, the button is collapsed and the refresh
            // subscription is skipped. No licence Functionality is passed to the base, so
            // GetVisibility keeps returning Collapsed.
            if (!ObjectTypeItem.GetObjectTypeItem(parentForm.ItemStore, parentForm.FolderName).Categorizable)
            {
                Visibility = Visibility.Collapsed;
                return;
            }

            UpdateEnabledStatus();
            // Enabled is recomputed each time the window raises RefreshWindowControlsStatus,
            // because editability can change while the window is open.
            this.parentForm.RefreshWindowControlsStatus += () => UpdateEnabledStatus();
        }

        /// <summary>
        /// Each read returns a new iterator, so the list is rebuilt from the store whenever the
        /// menu enumerates it.
        /// </summary>
        public override IEnumerable<MenuItemDescriptor> MenuItemsSource => GetCategorizeMenuItemsSource();

        private IEnumerable<MenuItemDescriptor> GetCategorizeMenuItemsSource()
        {
            if (!ObjectTypeItem.GetObjectTypeItem(parentForm.ItemStore, parentForm.FolderName).Categorizable)
            {
                yield break;
            }

            // Collects the Guids of categories already linked to this item by a Categorized
            // relation. A null result becomes an empty array, so the set is never null and the
            // lookups below simply find nothing.
            HashSet<Guid> categorizedListGuids = (new jalsaRen.Core.Data.RelationsManager(parentForm.ItemStore).GetRelatedItemIdentifiers(parentForm.ItemGuid, Constants.RelationTypes.Categorized, "Groups") ?? new Guid[0]).ToHashSet();

            foreach (CategoryItem category in new CategoriesManager(parentForm.ItemStore, parentForm.PermissionsManager).GetCategoriesList().Values.OrderBy(x => x.CategoryName))
            {
                // isChecked is also passed as the "remove" flag. Clicking a checked category
                // removes its relation, and clicking an unchecked one adds it.
                bool isChecked = categorizedListGuids.Contains(category.ItemGuid);
                yield return new MenuItemDescriptor(onClickAction: () => OnCategoryMenuItemClick(category.ItemGuid, isChecked), captionResourceString: null, imageResourceName: null, stringResourcesAssembly: null)
                {
                    Caption = category.CategoryName,
                    Checked = isChecked
                };
            }
            // Uses the same rule as UpdateEnabledStatus. The manage-categories entry below has no
            // such condition.
            yield return new MenuItemDescriptor(onClickAction: OnCreateNewCategoryMenuItemClick, captionResourceString: "MI_Categorize_CREATE_NEW_GROUP_TO")
            {
                Enabled = parentForm.IsEditable() || new GlobalSettingsManager(parentForm.ItemStore).AllowAddRelationsToNonEditableItems == AddRelationsToNonEditableItemsTypes.Allow,
            };
            yield return new MenuItemDescriptor(onClickAction: OnManageCategoriesList, captionResourceString: "MESS_MANAGE_CATEGORIES");
        }

        /// <summary>
        /// The button is enabled when the item is editable, or when the global setting allows
        /// relations on non-editable items.
        /// </summary>
        private void UpdateEnabledStatus()
        {
            Enabled = parentForm.IsEditable() || new GlobalSettingsManager(parentForm.ItemStore).AllowAddRelationsToNonEditableItems == AddRelationsToNonEditableItemsTypes.Allow;
        }

        private void OnCategoryMenuItemClick(Guid categoryGuid, bool remove)
        {
            // The cast to ItemIdentificator throws InvalidCastException if DataItem is of another
            // type.
            new CategorizationHelper(parentForm.ItemStore, parentForm.PermissionsManager).AddOrRemoveCategoryRelation(categoryGuid, (ItemIdentificator)parentForm.DataItem, remove);
        }

        private void OnCreateNewCategoryMenuItemClick()
        {
            parentForm.OnLinkWithNew(this, new LinkEventArgs(parentForm, "Groups", "GROUP", null));
        }

        private void OnManageCategoriesList()
        {
            // The using block disposes the dialog once the modal ShowDialog call returns.
            using (jalsaRenManageCategoriesDialog form = new jalsaRenManageCategoriesDialog(parentForm.ItemStore))
            {
                form.ShowDialog();
            }
        }
    }

    /// <summary>
    /// Toggle-style header button whose content is a menu. Its click does nothing beyond the
    /// licence check in InvokeButtomClickAction.
    /// </summary>
    public class ContextMenuHeaderButtonDescriptor : ToggleHeaderButtonDescriptor
    {
        private readonly MenuItemDescriptor[] menuItems;

        public ContextMenuHeaderButtonDescriptor(string captionResourceKey, string imageResourceKey = null, IEnumerable<MenuItemDescriptor> menuItems = null, string toolTipResourceKey = null)
            : base(captionResourceKey, imageResourceKey, toolTipResourceKey)
        {
            // ToArray takes one snapshot of the given sequence. A null argument stays null, so
            // MenuItemsSource then returns null.
            this.menuItems = menuItems?.ToArray();
        }

        protected ContextMenuHeaderButtonDescriptor()
        {
        }

        /// <summary>
        /// Virtual so that subclasses can produce items on demand instead of using the fixed
        /// snapshot.
        /// </summary>
        public virtual IEnumerable<MenuItemDescriptor> MenuItemsSource => menuItems;

        /// <summary>
        /// The empty override is needed because the base version throws NotImplementedException
        /// when no click action is set, and these constructors never set one.
        /// </summary>
        protected override void InvokeButtomClickActionCore()
        {
        }
    }

    /// <summary>
    /// Bindable header button. Display values are resolved lazily from resources, and a licence
    /// Functionality can override Checked, Enabled, ToolTip and Visibility.
    /// </summary>
    public class HeaderButtonDescriptor : IHeaderObjectDescriptor, IFunctionalityRestrictingElement
    {
        /// <summary>
        /// Null when built through the protected constructors. In that case the base
        /// InvokeButtomClickActionCore throws unless a subclass overrides it.
        /// </summary>
        protected readonly Action clickAction;
        /// <summary>
        /// Null means the click is never blocked by a predicate.
        /// </summary>
        private readonly Func<bool> canExecute;
        private readonly string captionResourceKey;
        private readonly string toolTipResourceKey;
        protected string imageResourceKey;
        private readonly System.Reflection.Assembly stringResourcesAssembly;
        /// <summary>
        /// Null means the button is never licence-restricted, and the licence helper is not
        /// consulted.
        /// </summary>
        private readonly Functionality? restrictedByFunctionality;
        protected string caption;
        private string toolTip;
        private ImageSource imageSource;
        private bool isChecked;
        /// <summary>
        /// Starts at Visibility.Visible, the enum's default value, until a setter or GetVisibility
        /// changes it.
        /// </summary>
        private Visibility visibility;
        private bool isEnabled = true;

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public HeaderButtonDescriptor(Action onClickAction, string captionResourceKey = null, string imageResourceKey = null, string toolTipResourceKey = null, System.Reflection.Assembly stringResourcesAssembly = null, int? orderIndex = null, Func<bool> canExecute = null, Functionality? restrictedByFunctionality = null)
            : this(captionResourceKey, imageResourceKey, toolTipResourceKey, stringResourcesAssembly, orderIndex, canExecute, restrictedByFunctionality)
        {
            clickAction = onClickAction;
        }

        protected HeaderButtonDescriptor(string captionResourceKey = null, string imageResourceKey = null, string toolTipResourceKey = null, System.Reflection.Assembly stringResourcesAssembly = null, int? orderIndex = null, Func<bool> canExecute = null, Functionality? restrictedByFunctionality = null)
        {
            this.captionResourceKey = captionResourceKey;
            this.toolTipResourceKey = toolTipResourceKey;
            this.imageResourceKey = imageResourceKey;
            this.stringResourcesAssembly = stringResourcesAssembly;
            OrderIndex = orderIndex;
            this.canExecute = canExecute;
            this.restrictedByFunctionality = restrictedByFunctionality;
        }

        protected HeaderButtonDescriptor()
        {
        }
        
        public virtual DevExpress.Xpf.Editors.ButtonKind ButtonKind => DevExpress.Xpf.Editors.ButtonKind.Simple;

        public string Caption
        {
            // A null result is not cached. For example, with no caption key GetCaption returns
            // null, and every read calls it again. Assigning null also makes the next read resolve
            // from resources.
            get { return caption ?? (caption = GetCaption()); }
            set
            {
                // Skipping equal values avoids raising PropertyChanged when nothing changed.
                if (caption == value)
                {
                    return;
                }

                caption = value;
                RaisePropertyChanged(nameof(Caption));
            }
        }

        public string ToolTip
        {
            get 
            {
                // While restricted, the restriction message replaces the stored tooltip, with a
                // line break after each ". ". For example, "A. B." becomes "A." and "B." on two
                // lines.
                if (IsFunctionalityRestricted(out LicenseRestriction restriction))
                {
                    return restriction.GetRestrictionUserFriendlyString(LicenseRestriction.MoreInfoTypeHint.ClickOnLockIcon).Replace(". ", "." + Environment.NewLine);
                }

                return toolTip ?? (toolTip = GetToolTip()); 
            }
            set
            {
                if (toolTip == value)
                {
                    return;
                }

                toolTip = value;
                RaisePropertyChanged(nameof(ToolTip));
            }
        }

        /// <summary>
        /// WARNING: This property always returns false, if the restriction is activated
        /// </summary>
        public bool Checked
        {
            get 
            {
                if (IsFunctionalityRestricted())
                {
                    return false;
                }
                
                return isChecked; 
            }
            // The setter still stores the value, so it shows again once the restriction no longer
            // applies.
            set
            {
                if (isChecked == value)
                {
                    return;
                }

                isChecked = value;
                RaisePropertyChanged(nameof(Checked));
            }
        }

        /// <summary>
        /// WARNING: This property always returns true, if the restriction is activated
        /// </summary>
        public bool Enabled
        {
            get
            {
                // Keeping a restricted button enabled lets the click reach
                // InvokeButtomClickAction, which then shows the upgrade dialog.
                if (IsFunctionalityRestricted())
                {
                    return true;
                }

                return isEnabled;
            }
            set
            {
                if (isEnabled == value)
                {
                    return;
                }

                isEnabled = value;
                PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(nameof(Enabled)));
            }
        }

        public Visibility Visibility
        {
            get
            {
                // Every read recomputes through GetVisibility and writes the result into the
                // backing field, so the setter's equality check compares against the last value
                // that was read.
                return visibility = GetVisibility();
            }
            set
            {
                if (visibility == value)
                {
                    return;
                }

                visibility = value;
                PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(nameof(Visibility)));
            }
        }

        /// <summary>
        /// The SVG is rendered once and cached. With an empty key the result is null, and the check
        /// runs again on every read.
        /// </summary>
        public ImageSource ImageSource => imageSource ?? (imageSource = !string.IsNullOrEmpty(imageResourceKey) ? GetImageSource() : null);

        public virtual bool ColorizeImage => true;

        /// <summary>
        /// Set only through the protected constructor. The parameterless constructors leave it
        /// null.
        /// </summary>
        public int? OrderIndex { get; }

        public bool IsFunctionalityRestrictedByLicence => IsFunctionalityRestricted();

        /// <summary>
        /// Only the IsFunctionalityRestrictedByLicence notification is raised here. The other
        /// restriction-dependent getters pick up the change only when they are read again.
        /// </summary>
        public void RefreshLicenceFunctionalityRestriction()
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(nameof(IsFunctionalityRestrictedByLicence)));
        }

        protected virtual string GetCaption()
        {
            if (string.IsNullOrEmpty(captionResourceKey))
            {
                return null;
            }

            return GetResourceString(captionResourceKey);
        }

        private string GetToolTip()
        {
            if (string.IsNullOrEmpty(toolTipResourceKey))
            {
                return null;
            }

            return GetResourceString(toolTipResourceKey);
        }

        /// <summary>
        /// The base rule collapses the button only when it is restricted and the application hides
        /// restricted features. Otherwise it returns the stored value.
        /// </summary>
        protected virtual Visibility GetVisibility()
        {
            if (!ApplicationSettings.ShowFeaturesRestrictedByCurrentLicence && IsFunctionalityRestricted())
            {
                return Visibility.Collapsed;
            }

            return visibility;
        }

        /// <summary>
        /// The order matters. A restricted button shows the upgrade dialog and returns before
        /// canExecute is evaluated or any action runs.
        /// </summary>
        internal void InvokeButtomClickAction()
        {
            if (IsFunctionalityRestricted(out LicenseRestriction restriction))
            {
                Dialogs.UpgradeUserLicenseDialog.Show(restriction);
                return;
            }

            // Comparing with false lets a null predicate through, because the null-conditional
            // call yields null rather than false.
            if (canExecute?.Invoke() == false)
            {
                return;
            }

            InvokeButtomClickActionCore();
        }

        protected virtual void InvokeButtomClickActionCore()
        {
            if (clickAction == null)
            {
                throw new NotImplementedException("Button click action is not defined");
            }

            clickAction();
        }

        private ImageSource GetImageSource()
        {
            // Renders the named Fluent UI SVG at a fixed 16x16 size.
            return DevExpress.Xpf.Core.Native.WpfSvgRenderer.CreateImageSource(jalsaRen.Resources.ResourceManager.Instance.GetFluentUIScalableBitmap(imageResourceKey).SvgImage, new Size(16, 16));
        }

        private string GetResourceString(string translateKey)
        {
            // When no assembly is given, keys are looked up in the assembly that declares this
            // class.
            return Core.Resources.StaticCachedResourceStringManager.GetResourceString(stringResourcesAssembly ?? typeof(HeaderButtonDescriptor).Assembly, translateKey);
        }

        protected void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
        }

        /// <summary>
        /// Clears the cached caption so that the next read calls GetCaption again. Subclasses whose
        /// GetCaption result changes use this.
        /// </summary>
        protected void InvalidateCaption()
        {
            caption = null;
            RaisePropertyChanged(nameof(Caption));
        }

        private bool IsFunctionalityRestricted()
        {
            return IsFunctionalityRestricted(out _);
        }

        /// <summary>
        /// Virtual so that a subclass can narrow when the restriction applies.
        /// </summary>
        protected virtual bool IsFunctionalityRestricted(out LicenseRestriction restriction)
        {
            if (restrictedByFunctionality == null)
            {
                restriction = null;
                return false;
            }

            return UserLicenseLocalHelper.Instance.IsFunctionalityRestrictedByLoadedLicense(restrictedByFunctionality.Value, out restriction);
        }
    }

    /// <summary>
    /// Header button shown with the Toggle kind. Its protected constructors set no click action, so
    /// subclasses built through them need their own InvokeButtomClickActionCore.
    /// </summary>
    public class ToggleHeaderButtonDescriptor : HeaderButtonDescriptor
    {
        protected ToggleHeaderButtonDescriptor(string captionResourceKey, string imageResourceKey = null, string toolTipResourceKey = null)
            : base(captionResourceKey, imageResourceKey, toolTipResourceKey)
        {
        }

        protected ToggleHeaderButtonDescriptor()
        {
        }

        /// <summary>
        /// Forwards the licence Functionality by name. orderIndex and canExecute stay null.
        /// </summary>
        public ToggleHeaderButtonDescriptor(Action onClickAction, string captionResourceKey, string imageResourceKey, string toolTipResourceKey, System.Reflection.Assembly stringResourcesAssembly, Functionality? restrictedByFunctionality = null)
            : base(onClickAction, captionResourceKey, imageResourceKey, toolTipResourceKey, stringResourcesAssembly, restrictedByFunctionality: restrictedByFunctionality)
        {
        }

        public override DevExpress.Xpf.Editors.ButtonKind ButtonKind => DevExpress.Xpf.Editors.ButtonKind.Toggle;
    }
}
