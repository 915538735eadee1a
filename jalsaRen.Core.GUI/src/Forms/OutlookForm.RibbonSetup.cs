/*
 * Sets up the ribbon, its drop-down menus and the status bar of the item detail form, and keeps
 * the ribbon buttons' enabled and visible state in line with the item. Icons are sized for the
 * current DPI and assigned. Page, group and item captions are then replaced by resource strings,
 * and menus are built for Word export, sending as PDF, relations, reports and layout choice. The
 * Send as PDF setup copies visibility, style, tag and popup entries from the export-to-Word
 * button, so it must run after the Word menu is built. SetRibbonButtonsState reads the relation
 * popup counts, so it disables the relation buttons until those menus are filled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Bars;
using jalsaRen.Core.GUI.Common.Helpers;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Helpers;
using jalsaRen.Core.Workflow;
using jalsaRen.Core.GUI.Managers;

namespace jalsaRen.Core.GUI.Forms
{
	/// <summary>
	/// Form for displaying outlook folder item.
	/// </summary>
	public partial class OutlookForm : RibbonFormBase, IDataItemDetailForm, IResourcesProvider, ILinkableDataItemContainer, IOutlookDialog, IPrintableForm, IOutlookItemContainer, ISkipChildControls
	{
		/// <summary>
		/// The image size is changed only when higher DPI scaling is in use; otherwise the
		/// collections keep their designer sizes.
		/// </summary>
		private void InitializeImagesCollection()
		{
			if (DevExpressGuiHelper.IsHigherDpiScaledUsed())
			{
				// The base 32 and 16 pixel sizes are multiplied by the scale factor and truncated
				// by the cast; a factor of 1.25 gives 40 and 20, and 1.75 gives 56 and 28.
				Int32 largeImageSize = (Int32)(32 * DevExpress.Skins.DpiProvider.Default.DpiScaleFactor);
				Int32 imageSize = (Int32)(16 * DevExpress.Skins.DpiProvider.Default.DpiScaleFactor);

				LargeImageCollection.ImageSize = new System.Drawing.Size(largeImageSize, largeImageSize);
				ImageCollection.ImageSize = new System.Drawing.Size(imageSize, imageSize);
			}

			// The Delete button gets a different icon when GDPR history removal is enabled for
			// this folder, so one button serves both kinds of deletion.
			Boolean isGDPRHistoryRemoveEnabled = GeneralDataProtectionRulesHelperBase.IsGdprRemoveHistoryEnabled(itemStore, FolderName);
			AddImageToRibbonButton(barButtonSave, "Save", false);
			AddImageToRibbonButton(barButtonItemSaveAndClose, "SaveAndClose", false);
			AddImageToRibbonButton(barButtonDelete, isGDPRHistoryRemoveEnabled ? "DeleteGdprHistory" : "Delete", false);
			AddImageToRibbonButton(barButtonClose, "Close", false);
			AddImageToRibbonButton(barButtonItemAddExistRelation, "AddExistingRelation", false);
			AddImageToRibbonButton(barButtonItemAddNewRelation, "AddNewRelation", false);
			AddImageToRibbonButton(barButtonItemRefresh, "Refresh", false);
			AddImageToRibbonButton(barButtonItemPrint, "Print", false);
			AddImageToRibbonButton(barButtonItemSendAsPdf, "SendAsPdfAttachment", false);
			AddImageToRibbonButton(barButtonItemExportToWord, "Word", false);
			AddImageToRibbonButton(barButtonPrivateItem, "Private", false);
			AddImageToRibbonButton(barButtonGeneral, "GeneralView", false);
			AddImageToRibbonButton(barButtonCustomFields, "CustomFieldsView", false);
			AddImageToRibbonButton(barButtonItemReports, "Reports", false);
			AddImageToRibbonButton(barButtonDesignForm, "LayoutDesignForm", false);
			AddImageToRibbonButton(barButtonLayoutSave, "LayoutSave", false);
			AddImageToRibbonButton(barButtonLayoutSetAsActive, "LayoutSave", false);
			AddImageToRibbonButton(barButtonLayoutResetToDefault, "LayoutResetToDefault", false);
			AddImageToRibbonButton(barButtonLayoutUndo, "LayoutUndo", false);
			AddImageToRibbonButton(barButtonLayoutRedo, "LayoutRedo", false);
			AddImageToRibbonButton(barButtonQuitDesign, "Close", false);
			AddImageToRibbonButton(barButtonItemGdpr, "Gdpr", false);
			AddImageToRibbonButton(barButtonHistory, "History", false);
			AddImageToRibbonButton(barButtonCategorize, "Groups", false);
		}

		/// <summary>
		/// Replaces the resource keys held in ribbon captions with translated text and adds
		/// tooltips to each item. It also fills the application menu and finally sets up the rich
		/// edit page.
		/// </summary>
		private void InitializeRibbonItems()
		{
			Ribbon.Manager.ShowScreenTipsInMenus = true;

			// The Save and New button exists only for the WorkReports folder; elsewhere it is
			// checked for null before use.
			if (FolderName == "WorkReports")
			{
				InitializeSaveAndNewRibbonButton();
			}

			RibbonControl.ApplicationButtonText = GetSystemResourceString("MG_File");
			ModuleRibbonPage.Text = GetFormResourceString("FOLDER_OUTLOOK_CAPTION");

			// The module page is skipped because its text was already set from form resources just
			// above. The groups of every page, the module page included, are still translated.
			foreach (DevExpress.XtraBars.Ribbon.RibbonPage page in RibbonControl.Pages)
			{
				if (page != ModuleRibbonPage)
				{
					page.Text = GetSystemResourceString(page.Text);
				}

				foreach (DevExpress.XtraBars.Ribbon.RibbonPageGroup group in page.Groups)
				{
					group.Text = GetSystemResourceString(group.Text);
				}
			}

			ribbonPageCategoryEdit.Text = GetSystemResourceString(ribbonPageCategoryEdit.Text);
			richEditRibbonPage.Text = GetSystemResourceString(richEditRibbonPage.Text);

			// Items that exist before OnCreateAdditionalRibbonButton runs are translated from
			// system resources, and items it adds from form resources. With 40 items before and 3
			// added, indices 40 to 42 use GetFormResourceString. Save and New is created earlier,
			// so it counts as a system item.
			Int32 systemIconsCount = RibbonControl.Items.Count;
			OnCreateAdditionalRibbonButton();

			for (Int32 i = 0; i < RibbonControl.Items.Count; i++)
			{
				DevExpress.XtraBars.BarItem item = RibbonControl.Items[i];
				// The ribbon's internal expand/collapse and hidden-pages items carry no resource
				// keys and are left unchanged.
				if (item == RibbonControl.ExpandCollapseItem || item is DevExpress.XtraBars.InternalItems.AutoHiddenPagesMenuItem)
				{
					continue;
				}

				// Licence-restricted buttons are looked up by their Translate key rather than by
				// their caption.
				String caption = item is FunctionalityRestrictingBarButtonItem restrictedButton ? restrictedButton.Translate : item.Caption;
				String resourceName;
				String description;
				if (i < systemIconsCount)
				{
					resourceName = GetSystemResourceString(caption);
					description = GetSystemResourceString(caption + "_TOOLTIP");
				}
				else
				{
					resourceName = GetFormResourceString(caption);
					description = GetFormResourceString(caption + "_TOOLTIP");
				}

				// A tooltip is built only where none exists, but restricted buttons always get a
				// fresh one. The caption is replaced in every case, so afterwards it holds the
				// translated text instead of the key.
				if (item.SuperTip == null || item is jalsaRen.Core.GUI.Bars.FunctionalityRestrictingBarButtonItem)
				{
					item.SuperTip = CreateToolTip(resourceName, description);
					item.Description = description;
				}

				item.Caption = resourceName;
			}

			if (barButtonItemSaveAndNew != null)
			{
				ApplicationMenu.ItemLinks.Add(barButtonItemSaveAndNew);
			}

			ApplicationMenu.ItemLinks.Add(barButtonItemSaveAndClose);
			ApplicationMenu.ItemLinks.Add(this.barButtonSave);
			ApplicationMenu.ItemLinks.Add(barButtonDelete);
			ApplicationMenu.ItemLinks.Add(this.barButtonClose);

			// This runs last so the actions group it clones already has translated captions and,
			// for WorkReports, the Save and New button.
			InitializeRichEditRibbon();
		}

		/// <summary>
		/// Creates Save and New at run time with its resource key as the caption; the translation
		/// loop in InitializeRibbonItems later replaces that caption. The button is inserted as the
		/// first entry of the actions group.
		/// </summary>
		private void InitializeSaveAndNewRibbonButton()
		{
			barButtonItemSaveAndNew = new DevExpress.XtraBars.BarButtonItem(Ribbon.Manager, "MI_SaveAndNew");
			barButtonItemSaveAndNew.Name = nameof(barButtonItemSaveAndNew);
			barButtonItemSaveAndNew.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
			barButtonItemSaveAndNew.ItemClick += OnSaveAndNewButtonClick;

			AddImageToRibbonButton(barButtonItemSaveAndNew, "SaveAndNew", false);
			ActionsRibbonGroup.ItemLinks.Insert(0, barButtonItemSaveAndNew);
		}

		private void InitializeRichEditRibbon()
		{
			// The rich edit page gets its own copy of the actions group, placed first, minus the
			// link whose shortcut is Ctrl+D. SingleOrDefault throws if more than one link has that
			// shortcut.
			DevExpress.XtraBars.Ribbon.RibbonPageGroup movedFromEditTabGroup = ActionsRibbonGroup.Clone() as DevExpress.XtraBars.Ribbon.RibbonPageGroup;
			DevExpress.XtraBars.BarItemLink hideFormButtonLink = movedFromEditTabGroup.ItemLinks.Where(x => x.ItemShortcut.Key == (Keys.Control | Keys.D)).SingleOrDefault();
			movedFromEditTabGroup.ItemLinks.Remove(hideFormButtonLink);

			richEditRibbonPage.Groups.Insert(0, movedFromEditTabGroup);

			AddImageToRibbonButton(printItem1, "Print", false);
			AddImageToRibbonButton(pasteItem1, "Paste", false);
			AddImageToRibbonButton(copyItem1, "Copy", false);
			AddImageToRibbonButton(undoItem1, "LayoutUndo", true);
			AddImageToRibbonButton(redoItem1, "LayoutRedo", true);

			// These icons are replaced only for Office skin version 5 (Office 2016) and later.
			if (OfficeUtils.CurrentOfficeSkinVersion >= jalsaRen.Core.Enums.OfficeSkinVersion.Office2016)
			{
				AddImageToRibbonButton(printPreviewItem1, "Preview", false);
				AddImageToRibbonButton(zoomInItem1, "ZoomIn", false);
				AddImageToRibbonButton(zoomOutItem1, "ZoomOut", false);
				AddImageToRibbonButton(insertSymbolItem1, "Symbol", false);
			}
		}

		/// <summary>
		/// Word export is offered only when the folder has XSLT transformations, and it is enabled
		/// only once the data item has been created.
		/// </summary>
		private void InitializeExportToWordMenu()
		{
			barButtonItemExportToWord.Enabled = DataItemCreated;
            XsltTransformationsManager transformationsManager = new XsltTransformationsManager(this.ItemStore, this.FolderName);
			if (!transformationsManager.HasTransformations())
			{
				barButtonItemExportToWord.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
				return;
			}

			barButtonItemExportToWord.Visibility = DevExpress.XtraBars.BarItemVisibility.Always;

			XsltTransformationItem[] transformations = transformationsManager.GetTransformations();
			// With exactly one transformation the button stays a plain button whose Tag holds that
			// transformation's name. With several, the Tag is cleared and the button opens a popup
			// with one entry per transformation, each tagged with its name.
			if (transformations.Length == 1)
			{
				barButtonItemExportToWord.Tag = transformations[0].Name;
				barButtonItemExportToWord.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Default;
			}
			else
			{
				barButtonItemExportToWord.Tag = null;
				barButtonItemExportToWord.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
				barButtonItemExportToWord.ActAsDropDown = true;

				foreach (XsltTransformationItem xsltTransformationItem in transformations)
				{
					DevExpress.XtraBars.BarButtonItem popupItem = new DevExpress.XtraBars.BarButtonItem();
					popupItem.Caption = xsltTransformationItem.Name;
					popupItem.Tag = xsltTransformationItem.Name;
					popupItem.ItemClick += OnExportToWordButtonClick;

					popupMenuExportToWord.ItemLinks.Add(popupItem);
				}
			}
		}

		/// <summary>
		/// Mirrors the export-to-Word button, including its visibility, enabled state, style,
		/// drop-down behaviour and tag. The Share group is shown only when this button is visible.
		/// </summary>
		private void InitializeSendAsPdfMenu()
		{
			barButtonItemSendAsPdf.Visibility = barButtonItemExportToWord.Visibility;
			ShareRibbonGroup.Visible = barButtonItemSendAsPdf.Visibility == DevExpress.XtraBars.BarItemVisibility.Always;

			if (barButtonItemSendAsPdf.Visibility == DevExpress.XtraBars.BarItemVisibility.Never)
			{
				return;
			}

			barButtonItemSendAsPdf.Enabled = barButtonItemExportToWord.Enabled;
			barButtonItemSendAsPdf.ButtonStyle = barButtonItemExportToWord.ButtonStyle;
			barButtonItemSendAsPdf.ActAsDropDown = barButtonItemExportToWord.ActAsDropDown;
			barButtonItemSendAsPdf.Tag = barButtonItemExportToWord.Tag;

			// The clicked item's Tag is cast to the transformation name. In the
			// single-transformation case this is the main button's Tag; otherwise it is the popup
			// item's Tag, copied from the Word entry.
			void OnSendAsPdfMenuItemClick(Object sender, DevExpress.XtraBars.ItemClickEventArgs i)
			{
				this.SendItemDataAsPdf((String)i.Item.Tag);
			}

			// An empty Word popup means there was a single transformation, so the click handler
			// goes on the main button; otherwise each Word entry is copied into the PDF popup.
			if (popupMenuExportToWord.ItemLinks.IsEmpty())
			{
				barButtonItemSendAsPdf.ItemClick += OnSendAsPdfMenuItemClick;
			}
			else
			{
				foreach (DevExpress.XtraBars.BarButtonItemLink itemLink in popupMenuExportToWord.ItemLinks)
				{
					DevExpress.XtraBars.BarButtonItem popupItem = new DevExpress.XtraBars.BarButtonItem(Ribbon.Manager, itemLink.Caption);
					popupItem.Tag = itemLink.Item.Tag;
					popupItem.ItemClick += OnSendAsPdfMenuItemClick;

					popupMenuSendAsPdf.ItemLinks.Add(popupItem);
				}
			}
		}

		/// <summary>
		/// For each relation item the callback receives, a button is added to the add-existing
		/// menu, the add-new menu or both. The tag's flag is false for existing and true for new
		/// relations, and both menus are sorted afterwards.
		/// </summary>
		private void InitializeRelationsMenu()
		{
			this.InitializeRelationsMenu(relationItem =>
			{
				if (relationItem.AddExistRelation)
				{
					RelationItemButtonTag tag = new RelationItemButtonTag(relationItem, false);
					popupMenuAddExistRelation.ItemLinks.Add(CreateRelationButton(tag, OnAddExistingRelationMenuItemClick));
				}

				if (relationItem.AddNewRelation)
				{
					RelationItemButtonTag tag = new RelationItemButtonTag(relationItem, true);
					popupMenuAddNewRelation.ItemLinks.Add(CreateRelationButton(tag, OnAddNewRelationMenuItemClick));
				}
			});

			this.SortRelationsMenus();
		}

		/// <summary>
		/// Each menu is sorted on its own; entries never move between the two menus.
		/// </summary>
		public void SortRelationsMenus()
		{
			SortRelationsMenu(popupMenuAddExistRelation);
			SortRelationsMenu(popupMenuAddNewRelation);
		}


		/// <summary>
		/// The captured flag turns true as soon as the callback delivers one report, so the Reports
		/// button is hidden when the folder has none.
		/// </summary>
		private void InitializeReportsMenu()
		{
			Boolean isVisible = false;

			this.InitializeReportsContextMenu(reportItem =>
			{
				isVisible = true;

				DevExpress.XtraBars.BarButtonItem popupItem = new DevExpress.XtraBars.BarButtonItem();
				popupItem.Caption = reportItem.FileAs;
				popupItem.Tag = reportItem;
				popupItem.ItemClick += OnReportsMenuItemClick;

				popupMenuReports.ItemLinks.Add(popupItem);
			});

			barButtonItemReports.Visibility = isVisible ? DevExpress.XtraBars.BarItemVisibility.Always : DevExpress.XtraBars.BarItemVisibility.Never;
			barButtonItemReports.Enabled = DataItemCreated;
		}

		/// <summary>
		/// Fills the layout menu with one check item per available layout, sorted by LayoutItem's
		/// own ordering and tagged with its Guid. The current layout is checked.
		/// </summary>
		private void CreateDesignFormMenuLayoutItemsLinks()
		{
			IEnumerable<jalsaRen.Core.Data.LayoutItem> layouts = ItemDetailContainer.GetAvailableLayouts();
			Boolean addSeparatorForFirstSystemLayoutItem = true;
			Boolean addSeparatorForFirstNonSystemLayoutItem = true;
			foreach (jalsaRen.Core.Data.LayoutItem item in layouts.OrderBy(x => x).ToArray())
			{
				// The first entry always starts a group, and so does a non-system layout that
				// follows a system one. For the order S1, S2, N1, N2, separators go before S1 and
				// N1; for N1, S1, N2 they go before N1 and N2.
				Boolean beginGroup = addSeparatorForFirstSystemLayoutItem || (!item.IsSystem && addSeparatorForFirstNonSystemLayoutItem);

				DevExpress.XtraBars.BarCheckItem mi = new DevExpress.XtraBars.BarCheckItem()
				{
					Caption = item.FileAs,
					Tag = item.ItemGuid,
					Checked = (item.ItemGuid == ItemDetailContainer.CurrentLayoutGuid),
				};
				mi.ItemClick += OnBarButtonLayoutItemClick;
				popupMenuDesignForm.ItemLinks.Add(mi, beginGroup);

				addSeparatorForFirstNonSystemLayoutItem = item.IsSystem;
				addSeparatorForFirstSystemLayoutItem = false;
			}

			// After a layout is restored, the check marks are synced to the new current layout.
			// For folders that do not support types, Set as Active is enabled only while the
			// restored layout is not already the active one.
			ItemDetailContainer.LayoutRestored += (sender, e) =>
			{
				UpdateLayoutPopUpMenuItemLinksCheckStatus();

				Boolean folderSupportLayoutSetActive = Constants.EnumTypes.IsTypesSupportedByFolder(FolderName);
				if (!folderSupportLayoutSetActive && barButtonLayoutSetAsActive.Visibility == DevExpress.XtraBars.BarItemVisibility.Always)
				{
					barButtonLayoutSetAsActive.Enabled = !ItemDetailContainer.IsLayoutActive();
				}
			};
		}

		private void RecreateDesignFormMenu()
		{
			// Only links with a Tag are layout entries; untagged links are left in place before
			// the layout list is rebuilt.
			foreach (DevExpress.XtraBars.BarItemLink relationsLink in popupMenuDesignForm.ItemLinks.Where(x => x.Item.Tag != null).ToArray())
			{
				popupMenuDesignForm.RemoveLink(relationsLink);
			}

			CreateDesignFormMenuLayoutItemsLinks();
		}

		private void UpdateLayoutPopUpMenuItemLinksCheckStatus()
		{
			foreach (Object linkObject in popupMenuDesignForm.ItemLinks)
			{
				if (linkObject is DevExpress.XtraBars.BarItemLink link && link.Item is DevExpress.XtraBars.BarCheckItem checkItem)
				{
					// The Tag holds the layout Guid, so it is unboxed as a nullable Guid and
					// compared with the container's current layout.
					checkItem.Checked = (Guid?)checkItem.Tag == ItemDetailContainer.CurrentLayoutGuid;
				}
			}
		}

		/// <summary>
		/// Recomputes the buttons' enabled state from editability, permissions and the item's
		/// fields. With initialization set, it also applies one-time visibility, the saved default
		/// view and the saved ribbon state.
		/// </summary>
		protected void SetRibbonButtonsState(Boolean initialization = false)
		{
			Boolean isItemEditable = this.IsEditable();

			// The relation and categorize buttons require a created item. The item must also be
			// editable, unless the global setting allows adding relations to non-editable items.
			Boolean isNotEditableRelationsButtonsEnabled = DataItemCreated && (isItemEditable || globalSettingsManager.AllowAddRelationsToNonEditableItems == jalsaRen.Core.Enums.AddRelationsToNonEditableItemsTypes.Allow);

			barButtonItemAddExistRelation.Enabled = isNotEditableRelationsButtonsEnabled && popupMenuAddExistRelation.ItemLinks.Count > 0;
			barButtonItemAddNewRelation.Enabled = isNotEditableRelationsButtonsEnabled && popupMenuAddNewRelation.ItemLinks.Count > 0;

			barButtonCategorize.Enabled = isNotEditableRelationsButtonsEnabled;

			barButtonItemSaveAndClose.Enabled = barButtonSave.Enabled = isItemEditable;
			barButtonDelete.Enabled = this.CanDeleteItem();
			barButtonPrivateItem.Enabled = ItemDetailContainer.IsPrivateButtonEnabled();

			if (barButtonItemSaveAndNew != null)
			{
				barButtonItemSaveAndNew.Enabled = isItemEditable;
			}

			barButtonCustomFields.Visibility = customFieldsControl.HasAdditionalControls ? DevExpress.XtraBars.BarItemVisibility.Always : DevExpress.XtraBars.BarItemVisibility.Never;

			// The GDPR group is only ever made visible here, never hidden. Its toggle reflects the
			// item's GDPR field, with a missing value read as false.
			if (GeneralDataProtectionRulesHelper.IsGdprOptionVisibleForItem(ItemStore, controlPermissions, FolderName))
			{
				GdprRibbonGroup.Visible = true;
				barButtonItemGdpr.Enabled = isItemEditable && !diItem.IsFieldReadOnly("GDPR") && !BasicWorkflowManager.IsFieldLocked(ItemStore, ItemGuid, "GDPR");
				barButtonItemGdpr.Down = diItem.GetBoolean("GDPR", false).Value;
			}

			UpdateHistoryTrackingButtonState();

			// The Show group is hidden when neither the custom fields button nor the history
			// button is visible, since it would otherwise be empty.
			if (barButtonCustomFields.Visibility != DevExpress.XtraBars.BarItemVisibility.Always && barButtonHistory.Visibility != DevExpress.XtraBars.BarItemVisibility.Always)
			{
				ShowRibbonGroup.Visible = false;
			}

			if (!initialization)
			{
				return;
			}

			ObjectTypeItem objectTypeItem = ObjectTypeItem.GetObjectTypeItem(itemStore, FolderName);

			if (!objectTypeItem.Categorizable)
			{
				barButtonCategorize.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
			}

			if (!ItemDetailContainer.IsPrivateButtonVisible())
			{
				barButtonPrivateItem.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
			}
			else
			{
				barButtonPrivateItem.Down = diItem.GetBoolean("Private", false).Value;
			}

			// The boolean GeneralView setting, read with a default of true, takes precedence:
			// false opens custom fields directly. When it is true, the integer default-view
			// setting decides. Afterwards the boolean setting is deleted, so later openings use
			// only the integer one.
			Boolean defaultViewIsGeneral = GetRegistrySettingBoolValue("GeneralView", true);
			if (!defaultViewIsGeneral)
			{
				barButtonCustomFields.PerformClick();
			}
			else
			{
				ViewType viewToSet = (ViewType)GetRegistrySettingIntegerValue(OutlookForm.USER_SETTING_DEFAULT_VIEW_TYPE, (Int32)(ViewType.General));
				switch (viewToSet)
				{
					case ViewType.General:
						break;

					case ViewType.CustomFields:
						if (customFieldsControl.HasAdditionalControls)
						{
							barButtonCustomFields.PerformClick();
						}
						break;

					case ViewType.History:
						// The History view is opened only when working online and the button is
						// not restricted by the licence.
						if (!ApplicationSettings.WorkOffline && !barButtonHistory.IsFunctionalityRestrictedByLicence)
						{
							barButtonHistory.PerformClick();
						}
						break;

					default:
						// A stored integer with no named ViewType member gives an empty name in
						// the message.
						throw new InvalidOperationException($"{(Enum.GetName(typeof(ViewType), viewToSet) ?? String.Empty)} is unknown ViewType");
				}
			}

			if (RegistrySettings.IsUserSetting(PersistState.RegistryKey, "GeneralView"))
			{
				RegistrySettings.RemoveUserSetting(PersistState.RegistryKey, "GeneralView");
			}

			LoadRibbonStateFromRegistry(RibbonControl);
		}

		// The status bar fields are described by the WPF window's descriptors, so they are built only where
		// WPF is present (on Windows always); under Mono the form runs without them.
		internal static readonly bool IsWpfPresent = Type.GetType("System.Windows.TextDecorationCollection, PresentationCore, Version=4.0.0.0, Culture=neutral, PublicKeyToken=31bf3856ad364e35") != null;

		private void CreateStatusBarFields()
		{
			if (IsWpfPresent)
			{
				CreateStatusBarFieldsFromDescriptors();
			}
		}

		/// <summary>
		/// Keeping this method separate and not inlined means the WPF types it uses are needed only
		/// when it actually runs, not when CreateStatusBarFields is compiled.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void CreateStatusBarFieldsFromDescriptors()
		{
			// Existing links are cleared first, so rebuilding does not duplicate fields. The zoom
			// editor is always appended after the descriptor fields.
			StatusBar.ItemLinks.Clear();

			foreach (jalsaRen.Core.GUI.WPF.Forms.Models.StatusBarDescriptors.StatusBarFieldDescriptor statusBarField in this.GetStatusBarItems())
			{
				StatusBarStaticItem item = new StatusBarStaticItem(statusBarField);

				item.TextAlignment = System.Drawing.StringAlignment.Near;
				item.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;

				if (statusBarField.TextDecoration == System.Windows.TextDecorations.Underline)
				{
					item.Appearance.FontStyleDelta = System.Drawing.FontStyle.Underline;
				}

				if (!statusBarField.ContextMenuItems.IsEmpty())
				{
					// A popup is built only for fields with context menu entries, and each entry
					// is also registered with the ribbon's items. Before each opening, every entry
					// refreshes its enabled state, and clicking the field shows the menu at the
					// mouse cursor.
					PopupMenu popupMenu = new PopupMenu(components);
					popupMenu.Ribbon = RibbonControl;
					foreach (WPF.Forms.Models.MenuItemDescriptors.MenuItemDescriptor menuItem in statusBarField.ContextMenuItems)
					{
						DevExpress.XtraBars.BarButtonItem barMenuItem = new StatusBarItemMenuItem(Ribbon.Manager, menuItem);
						popupMenu.ItemLinks.Add(barMenuItem);
						RibbonControl.Items.Add(barMenuItem);
					}
					popupMenu.BeforePopup += (sender, e) =>
					{
						foreach (Object barFontItem in popupMenu.ItemLinks)
						{
							(((DevExpress.XtraBars.BarButtonItemLink)barFontItem).Item as StatusBarItemMenuItem).UpdateEnabledStatus();
						}
					};
					item.ItemClick += (sender, e) =>
					{
						popupMenu.ShowPopup(new System.Drawing.Point(System.Windows.Forms.Control.MousePosition.X, System.Windows.Forms.Control.MousePosition.Y));
					};
				}

				StatusBar.ItemLinks.Add(item, true);
			}

			StatusBar.ItemLinks.Add(barEditItemZoom, true);
		}

		/// <summary>
		/// Focus is set up only on the first real activation, and only for editable items. In the
		/// general and custom fields views, the first editable control gets focus. A name box
		/// passes that focus to its first child that is not a button.
		/// </summary>
		protected sealed override void OnActivated(System.EventArgs e)
		{
			base.OnActivated(e);
			if (DesignMode || wasFormAlreadyActivated)
			{
				return;
			}

			if (this.IsEditable())
			{
				switch (currentView)
				{
					case ViewType.General:
					case ViewType.CustomFields:
						GiveFocusToFirstEditableControl(out Control control);
						if (control is jalsaRenNameBox nameBox && nameBox.Controls.OfType<Control>().FirstOrDefault(x => !(x is IButtonControl)) is Control subControl)
						{
							subControl.Focus();
						}
						break;

					case ViewType.History:
						break;

					default:
						// Any view other than the three known ones is rejected.
						throw new NotImplementedException();
				}
			}

			// The flag is set even when the item is not editable, so later activations never move
			// focus again.
			wasFormAlreadyActivated = true;
		}
	}
}
