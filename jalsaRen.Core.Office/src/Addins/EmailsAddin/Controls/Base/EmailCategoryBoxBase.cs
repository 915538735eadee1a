/*
 * Provides a checked drop-down of email categories, each entry keyed by its category Guid.
 * Initialize must run first: it stores the item store, saves the popup size whenever the popup
 * closes, and fills the list, disabling entries the user may not relate to. SelectMailCategories
 * then checks entries for a mail, joining the configured default categories with the categories
 * already related to that mail. GetCategories and GetSelectedCategories read the list back as
 * CategoryItemInfo objects. The popup size is restored in CalcPopupFormSize through the same
 * helper, stored under "Emails" and "Categories".
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Data.Permissions;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.Interfaces;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

using CheckState = System.Windows.Forms.CheckState;
using jalsaRen.Core.GUI.EventArgs;

namespace jalsaRen.Core.Office.Addins.EmailsAddin.Controls.Base
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public class EmailCategoryBoxBase : CheckedComboBoxEdit
	{
		/// <summary>
		/// Set by Initialize; loading, relation lookups and permission checks all read it, so
		/// Initialize has to come before the other members.
		/// </summary>
		protected IUserLicenseLocalItemStore itemStore;
		private readonly PopupFormSizeHelper popupFormSizeHelper = new PopupFormSizeHelper("Emails", "Categories");

		public void Initialize(IUserLicenseLocalItemStore itemStore)
		{
			if (itemStore == null)
			{
				throw new ArgumentNullException("itemStore");
			}
			this.itemStore = itemStore;

			// The size is saved on both CloseUp and QueryCloseUp, so it is stored however the
			// popup closes.
			this.CloseUp += delegate { SavePopupFormSize(); };
			this.QueryCloseUp += delegate { SavePopupFormSize(); };
			LoadCategoriesToCategoryBox();
		}
		private void SavePopupFormSize()
		{
			this.popupFormSizeHelper.SavePopupFormSize(this);
		}

		internal CategoryItemInfo[] GetSelectedCategories()
		{
			// When IsEmpty reports the result empty it is returned unfiltered, without applying
			// the checked filter.
			CategoryItemInfo[] res = GetCategories();
			if (res.IsEmpty())
			{
				return res;
			}
			return res.Where(x => x.IsChecked).ToArray();
		}

		internal CategoryItemInfo[] GetCategories()
		{
			CheckedListBoxItemCollection items = Properties.Items;
			if (items.Count == 0)
			{
				// Returns null rather than an empty array when the list has no entries.
				return null;
			}
			List<CategoryItemInfo> categories = new List<CategoryItemInfo>();

			// Entries without a description are skipped because CategoryItemInfo rejects empty
			// names. The cast to Guid relies on the list values being the Guid keys added in
			// LoadCategoriesToCategoryBox.
			foreach (CheckedListBoxItem i in items.Where(x => !string.IsNullOrEmpty(x.Description)))
			{
				categories.Add(new CategoryItemInfo((Guid)i.Value, i.Description, i.CheckState == CheckState.Checked));
			}
			return categories.ToArray();
		}

		protected override Size CalcPopupFormSize()
		{
			Size size = base.CalcPopupFormSize();
			// The base size goes through SizeEventArgs so the helper can overwrite width and
			// height with the stored size before it is returned.
			var args = new SizeEventArgs
			{
				Width = size.Width,
				Height = size.Height,
			};
			this.popupFormSizeHelper.LoadPopupFormSize(args);
			return new Size(args.Width, args.Height);
		}

		protected virtual void LoadCategoriesToCategoryBox()
		{
			// New settings, permission and category managers are built from the item store on
			// every call.
			GlobalSettingsManager gsManager = new GlobalSettingsManager(this.itemStore, null);
			PermissionsManager permissionsManager = PermissionsManager.Create(this.itemStore);
			CategoriesManager categoriesManager = new CategoriesManager(this.itemStore, permissionsManager, true);
			IDictionary<Guid, CategoryItem> categories = categoriesManager.GetCategoriesList();
			foreach (var categoryPair in categories)
			{
				// An entry is enabled when the global setting is anything other than Disallow, or
				// when the user has mpEdit permission on the category. For example, with Disallow
				// and no edit right, the category is still listed but added disabled.
				var isMailboxOwner = gsManager.AllowAddRelationsToNonEditableItems != AddRelationsToNonEditableItemsTypes.Disallow || permissionsManager.RequestModulePermission(Data.Permissions.ModulePermission.mpEdit, categoryPair.Value);
				// The category Guid becomes the item value and its name the description; every
				// entry starts unchecked.
				Properties.Items.Add(categoryPair.Key, categoryPair.Value.CategoryName, CheckState.Unchecked, isMailboxOwner);
			}
		}

		private Guid[] LoadSavedCategories(Guid mailGuid)
		{
			// Looks up identifiers of items related to the mail under "GROUP"; a null result is
			// treated as empty by the caller.
			return new Data.RelationsManager(this.itemStore).GetRelatedItemIdentifiers(mailGuid, "GROUP", null, null);
		}

		public void SelectMailCategories(Guid? mailGuid, bool addDefaultCategories)
		{
			if (Properties.Items.Count == 0)
			{
				return;
			}

			// merge default categories with categories linked to the mail
			HashSet<Guid> selectedCategoryGuids = new HashSet<Guid>();
			// Default categories are added only when the caller asks for them, auto-categorisation
			// is enabled and at least one default is configured.
			if (addDefaultCategories && ApplicationSettings.CategorizeSavedMailsEnableAuto &&
			    !ApplicationSettings.CategorizedSavedMailCategories.IsEmpty())
			{
				selectedCategoryGuids.UnionWith(new HashSet<Guid>(ApplicationSettings.CategorizedSavedMailCategories));
			}

			if (mailGuid.HasValue)
			{
				selectedCategoryGuids.UnionWith(LoadSavedCategories(mailGuid.Value) ?? new Guid[0]);
            }

			// With nothing to select and empty box text the states are left as they are. Otherwise
			// every entry is rewritten, so entries outside the set are unchecked. For example,
			// text from an earlier selection plus an empty set clears all checks.
			if (selectedCategoryGuids.IsEmpty() && string.IsNullOrEmpty(this.Text))
			{
				return;
			}

			foreach (CheckedListBoxItem categoryItem in Properties.Items)
			{
				Guid currentValue = (Guid)categoryItem.Value;
				var check = selectedCategoryGuids.Contains(currentValue);
				categoryItem.CheckState = check ? CheckState.Checked : CheckState.Unchecked;

				// Only checked entries for a known mail have their enabled state recomputed;
				// unchecked entries keep the state set during loading.
				if (check && mailGuid.HasValue)
				{
					this.SetCategoryEnabledState(mailGuid.Value, categoryItem);
				}
			}
		}

		protected void SetCategoryEnabledState(Guid mailGuid, CheckedListBoxItem category)
		{
			// Uses FormManager's permissions manager, not the one created while loading, to decide
			// whether the mail-to-group relation may be removed.
			category.Enabled = GUI.Data.Permissions.Permissions.CanRemoveRelation(this.itemStore, FormManager.Instance.PermissionsManager,
			                                                 mailGuid, "Emails",
			                                                 (Guid)category.Value, "Groups");
		}

		#region Nested type: CategoryItemInfo

		/// <summary>
		/// Holds one entry's Guid, name and checked state, fixed at construction; the name must be
		/// non-empty.
		/// </summary>
		internal class CategoryItemInfo
		{
			public CategoryItemInfo(Guid categoryGuid, string name, bool isChecked)
			{
				if (string.IsNullOrEmpty(name))
				{
					throw new ArgumentNullException("name");
				}
				this.CategoryGuid = categoryGuid;
				this.Name = name;
                this.IsChecked = isChecked;
			}

			public Guid CategoryGuid { get; }

			public string Name { get; }

			public bool IsChecked { get; }
		}

		#endregion
	}
}
