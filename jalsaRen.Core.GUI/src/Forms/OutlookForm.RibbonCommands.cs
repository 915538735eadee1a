/*
 * Builds and drives the ribbon of the item detail form, and handles what its buttons do. Pages,
 * groups and buttons are created from resource keys. Click handlers save, close, delete, print,
 * export, refresh, link related items and edit the layout. ChangeView switches between the
 * General, CustomFields and History views: it records the view in currentView and stores it as a
 * user setting. The history grid is built only when its panel is shown. A progress dialog follows
 * a fixed order of calls: ProgressDialogInit, then ProgressDialogShow, then UpdateProgress, then
 * ProgressDialogDestroy.
 */
#pragma warning disable 169

using DevExpress.Utils;
using DevExpress.XtraBars;
using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraLayout;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.GUI.Bars;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Common.Controls;
using static jalsaRen.Core.GUI.Common.Design;
using jalsaRen.Core.GUI.Common.Editors;
using jalsaRen.Core.GUI.Controls;
using jalsaRen.Core.GUI.Data;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Telephony;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Remoting;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using jalsaRen.Core.GUI.Managers;
using IProgressBarInterface = jalsaRen.Core.GUI.Interfaces.IProgressBarInterface;
using PopupMenu = jalsaRen.Core.GUI.Bars.PopupMenu;
using ModulePermission = jalsaRen.Core.Data.Permissions.ModulePermission;

namespace jalsaRen.Core.GUI.Forms
{
    public partial class OutlookForm : RibbonFormBase, IDataItemDetailForm, IResourcesProvider, ILinkableDataItemContainer, IDataItemContainer, IOutlookDialog, IWin32Window, IIndexableDataItem, IItemIdentificator, ILinkWithItemContainer, ILinkWithNewDataProvider, IRelationGridParent, ILayoutCustomizableForm, IPrintableForm, IOutlookItemContainer, ISkipChildControls, IDisposable, IProgressBarInterface, IPersistStateWindowWithLayout, IPersistStateWindow
    {
        /// <summary>
        /// Explicit interface member that forwards to the form's own IsActive, so callers through
        /// IDataItemDetailForm see the same value.
        /// </summary>
        bool IDataItemDetailForm.IsActive
        {
            get
            {
                return IsActive;
            }
        }

        /// <summary>
        /// Null when ItemDetailContainer is null, because of the null-conditional access; the value
        /// is computed, so it is hidden from designer serialization.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public virtual jalsaRenOutlookFormLayoutControl LayoutControl
        {
            get
            {
                return ItemDetailContainer?.LayoutControl;
            }
        }

        /// <summary>
        /// Pure pass-through to GridTabControlSplitter with no state of its own; it is hidden from
        /// the designer and the property grid.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public int FormSplitterPosition
        {
            get
            {
                return GridTabControlSplitter.SplitterPosition;
            }

            set
            {
                GridTabControlSplitter.SplitterPosition = value;
            }
        }

        /// <summary>
        /// Also a pass-through to GridTabControlSplitter, exposing its collapsed state for
        /// persisting and restoring the window.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public bool IsFormSplitterCollapsed
        {
            get
            {
                return GridTabControlSplitter.Collapsed;
            }

            set
            {
                GridTabControlSplitter.Collapsed = value;
            }
        }

        /// <summary>
        /// Reads the itemDetailContainer field directly rather than the null-checked LayoutControl
        /// path, so it needs that field to be set.
        /// </summary>
        public bool IsLayoutCustomizing
        {
            get
            {
                return itemDetailContainer.IsLayoutCustomizing;
            }
        }

        /// <summary>
        /// Returns false without linking when there is no RelationsControl. It also returns false
        /// when the relation type or the table name is available neither in args nor on
        /// RelationsControl. Example: args.ChildTableName null and CurrentFolderName empty fails
        /// the third check even if a relation type is given. The first check applies only when args
        /// carries neither value.
        /// </summary>
        public bool OnLinkWithExisting(object sender, LinkEventArgs args)
        {
            if (RelationsControl == null)
            {
                return false;
            }

            // Uses == null, not IsNullOrEmpty, so empty strings in args do not trigger the
            // CanAddExisting check.
            if (args.ChildTableName == null && args.RelationType == null && RelationsControl.CanAddExisting == false)
            {
                return false;
            }

            if (string.IsNullOrEmpty(args.RelationType) && string.IsNullOrEmpty(RelationsControl.AddExistingRelationType))
            {
                return false;
            }

            if (string.IsNullOrEmpty(args.ChildTableName) && string.IsNullOrEmpty(RelationsControl.CurrentFolderName))
            {
                return false;
            }

            return LinkWithExistingOutlookItemHelper.LinkWithExisting(this, args, ItemStore);
        }

        /// <summary>
        /// Same validation as OnLinkWithExisting, but checked against CanAddNew and
        /// AddNewRelationType; only when all checks pass is the work handed to
        /// LinkWithNewOutlookItemHelper.
        /// </summary>
        public bool OnLinkWithNew(object sender, LinkEventArgs args)
        {
            if (RelationsControl == null)
            {
                return false;
            }

            if (args.ChildTableName == null && args.RelationType == null && RelationsControl.CanAddNew == false)
            {
                return false;
            }

            if (string.IsNullOrEmpty(args.RelationType) && string.IsNullOrEmpty(RelationsControl.AddNewRelationType))
            {
                return false;
            }

            if (string.IsNullOrEmpty(args.ChildTableName) && string.IsNullOrEmpty(RelationsControl.CurrentFolderName))
            {
                return false;
            }

            return LinkWithNewOutlookItemHelper.LinkWithNew(this, args, ItemStore);
        }

        /// <summary>
        /// Raises LinkWithFinished with the caller's sender and args unchanged; with no subscribers
        /// nothing happens.
        /// </summary>
        public void OnLinkWithFinished(object sender, LinkEventArgs args)
        {
            LinkWithFinished?.Invoke(sender, args);
        }

        public void OnAfterLinkWithNew(object sender, LinkEventArgs args)
        {
            AfterLinkWithNew?.Invoke(sender, args);
        }

        /// <summary>
        /// Subscribers get this form's FolderName and ItemGuid, so they learn which item the new
        /// related item belongs to.
        /// </summary>
        public void OnNewRelatedItemCreated(ILinkWithNewDataProvider parentItemDataProvider, string relationType)
        {
            NewRelatedItemCreated?.Invoke(this, new LinkEventArgs(parentItemDataProvider, FolderName, ItemGuid, relationType));
        }

        /// <summary>
        /// System-wide strings, as opposed to GetFormResourceString, which looks keys up among the
        /// resources of this form's module (FolderName).
        /// </summary>
        public string GetSystemResourceString(string translateKey)
        {
            return ResourceManager.GetResourceString(translateKey);
        }

        /// <summary>
        /// Virtual so derived forms can change where captions come from; the ribbon helpers below
        /// resolve every caption key through it.
        /// </summary>
        public virtual string GetFormResourceString(string translateKey)
        {
            return FormManager.GetModuleResourceString(FolderName, translateKey);
        }

        public void ShowHint(string toolTipText, Control control)
        {
            toolTipController.ShowHint(toolTipText, control, ToolTipLocation.BottomCenter);
        }

        /// <summary>
        /// Caption becomes the tooltip title and toolTipText its body; AddNewRibbonButton uses this
        /// for buttons given a tooltip key.
        /// </summary>
        protected SuperToolTip CreateToolTip(string caption, string toolTipText)
        {
            var toolTip = new SuperToolTip();
            var setupArgs = new SuperToolTipSetupArgs();
            setupArgs.Title.Text = caption;
            setupArgs.Contents.Text = toolTipText;
            toolTip.Setup(setupArgs);
            return toolTip;
        }

        /// <summary>
        /// The History view has no case here and throws, so callers must invoke this only in the
        /// General or CustomFields view. focusedControl is set to null first, so it has a value
        /// before any branch runs.
        /// </summary>
        private void GiveFocusToFirstEditableControl(out Control focusedControl)
        {
            focusedControl = null;
            switch (currentView)
            {
                case ViewType.General:
                    {
                        LayoutControl.GiveFocusToFirstEditableControl(out focusedControl);
                        return;
                    }

                case ViewType.CustomFields:
                    {
                        customFieldsControl.layoutControl.GiveFocusToFirstEditableControl(out focusedControl);
                        return;
                    }

                default:
                    {
                        throw new NotImplementedException();
                    }
            }
        }

        /// <summary>
        /// The caption key is resolved through GetFormResourceString, and the new page is appended
        /// after the existing ones.
        /// </summary>
        protected RibbonPage AddNewRibbonPage(string ribbonPageNameResourceKey)
        {
            RibbonPage newRibbonPage = new RibbonPage()
            {
                Text = GetFormResourceString(ribbonPageNameResourceKey)
            };

            RibbonControl.Pages.AddRange(new RibbonPage[] { newRibbonPage });
            return newRibbonPage;
        }

        /// <summary>
        /// Defaults to ModuleRibbonPage when no page is passed. A null ribbonIndex appends the
        /// group; otherwise the group is inserted at that index.
        /// </summary>
        protected RibbonPageGroup AddNewRibbonGroup(string groupCaptionResourceKey, RibbonPage ribbonPage = null, int? ribbonIndex = null, bool allowMinimize = false)
        {
            if (ribbonPage == null)
            {
                ribbonPage = ModuleRibbonPage;
            }

            var newRibbonGroup = new RibbonPageGroup()
            {
                Text = GetFormResourceString(groupCaptionResourceKey),
                ShowCaptionButton = false,
                AllowTextClipping = false,
                AllowMinimize = allowMinimize
            };

            if (ribbonIndex is null)
            {
                ribbonPage.Groups.Add(newRibbonGroup);
            }
            else
            {
                // An index equal to Groups.Count passes this check and appends. Example: with 3
                // groups, index 3 lands at the end, while index 4 throws.
                if (ribbonPage.Groups.Count < ribbonIndex)
                {
                    throw new ArgumentOutOfRangeException(nameof(ribbonIndex), "Parameter ribbonIndex cannot be greater than groups count"
                                                                             + " on specified ribbon page.");
                }

                ribbonPage.Groups.Insert(ribbonIndex.Value, newRibbonGroup);
            }

            return newRibbonGroup;
        }

        /// <summary>
        /// Creates a button that carries a licence functionality restriction. It is always
        /// registered in RibbonControl.Items, but it appears in a group only when ribbonGroup is
        /// given. A groupPosition of -1 appends it; any other value inserts it at that position.
        /// </summary>
        protected FunctionalityRestrictingBarButtonItem AddNewRibbonButton(string buttonCaptionResourceKey, string imageResourceName = null, RibbonPageGroup ribbonGroup = null, ItemClickEventHandler clickHandler = null,
                                                                           RibbonItemStyles ribbonItemStyles = RibbonItemStyles.Large, int groupPosition = -1, string toolTipResourceName = null, Licence.Enumerations.Functionality? restrictedByFunctionality = null)
        {
            var ribbonButton = new FunctionalityRestrictingBarButtonItem(Ribbon.Manager)
            {
                Translate = buttonCaptionResourceKey,
                RibbonStyle = ribbonItemStyles,
                RestrictedByFunctionality = restrictedByFunctionality,
                MoreInfoTypeHint = Licence.Restrictions.LicenseRestriction.MoreInfoTypeHint.ClickOnLockIcon
            };

            if (clickHandler is object)
            {
                ribbonButton.ItemClick += clickHandler;
            }

            if (string.IsNullOrEmpty(imageResourceName) == false)
            {
                AddImageToRibbonButton(ribbonButton, imageResourceName);
            }

            if (string.IsNullOrEmpty(toolTipResourceName) == false)
            {
                ribbonButton.SuperTip = CreateToolTip(GetFormResourceString(buttonCaptionResourceKey), GetFormResourceString(toolTipResourceName));
            }

            RibbonControl.Items.Add(ribbonButton);

            if (ribbonGroup is object)
            {
                if (groupPosition == -1)
                {
                    ribbonGroup.ItemLinks.Add(ribbonButton);
                }
                else
                {
                    ribbonGroup.ItemLinks.Insert(groupPosition, ribbonButton);
                }
            }

            return ribbonButton;
        }

        /// <summary>
        /// Rebuilds the menu in the order of RelationsControl.PrintableTabPages, matching by the
        /// TableName in each item's RelationItemButtonTag. ToDictionary throws if two items share a
        /// table name, and the cast throws if a Tag is another type.
        /// </summary>
        private void SortRelationsMenu(PopupMenu menu)
        {
            if (RelationsControl == null)
            {
                return;
            }

            var menuItems = menu.ItemLinks.ToDictionary(x => ((RelationItemButtonTag)x.Item.Tag).TableName, y => y.Item);
            // The menu is cleared before re-adding, so items whose table name has no tab page are
            // left out of it.
            menu.ItemLinks.Clear();

            foreach (var printableTabPage in RelationsControl.PrintableTabPages)
            {
                BarItem menuItem;
                // Tab pages without a Relation, or whose table has no menu item, are skipped.
                if (printableTabPage.Relation is object && menuItems.TryGetValue(printableTabPage.Relation.TableName, out menuItem))
                {
                    menu.AddItem(menuItem);
                }
            }

            // This fires when some menu items found no tab page; by then the menu already holds
            // only the matched items.
            if (menuItems.Count != menu.ItemLinks.Count)
            {
                throw new InvalidOperationException("Some of the items were not displayed");
            }
        }

        /// <summary>
        /// Empty hook that derived forms can override to add their own ribbon buttons.
        /// </summary>
        protected virtual void OnCreateAdditionalRibbonButton()
        {
        }

        /// <summary>
        /// Each call appends new images to the collections and stores their indexes on the button,
        /// so images are not shared between buttons. The 16px image is always added.
        /// </summary>
        protected void AddImageToRibbonButton(BarButtonItem ribbonButton, string bitmapResourceName, bool addGreyScale = false)
        {
            var smallImage = resourceManager.GetIconAsBitmap(bitmapResourceName, jalsaRen.Resources.IconSizes.Size16);
            ribbonButton.ImageIndex = ImageCollection.Images.Add(smallImage);

            // Grayscale copies are registered as the disabled images only when requested; without
            // them the button keeps its default disabled look.
            if (addGreyScale)
            {
                ribbonButton.ImageIndexDisabled = ImageCollection.Images.Add(Common.Design.MakeGrayscale(smallImage));
            }

            // Buttons without the Large style never show a 32px image, so none is loaded for them.
            if (ribbonButton.RibbonStyle.HasFlag(RibbonItemStyles.Large) == false)
            {
                return;
            }

            var largeImage = resourceManager.GetIconAsBitmap(bitmapResourceName, jalsaRen.Resources.IconSizes.Size32);
            ribbonButton.LargeImageIndex = LargeImageCollection.Images.Add(largeImage);

            if (addGreyScale)
            {
                ribbonButton.LargeImageIndexDisabled = LargeImageCollection.Images.Add(Common.Design.MakeGrayscale(largeImage));
            }
        }

        /// <summary>
        /// Update progress dialog, return result of operation. If function returns false, operation is aborted.
        /// </summary>
        /// <param name="currentProgress">Current progress in Bytes</param>
        /// <param name="totalProgress">Total progress in Bytes</param>
        /// <param name="progressText">Text displayed in progress window</param>
        public bool UpdateProgress(long currentProgress, long totalProgress, string progressText)
        {
            // With no dialog, or a total of zero or less, progress is not shown and true is
            // returned so the operation continues. This also keeps the division below away from
            // zero.
            if (progressDialog is null || totalProgress <= 0L)
            {
                return true;
            }

            // Converts bytes into a percentage, matching ItemsCount = 100 from ProgressDialogInit.
            // Example: 250 of 1000 gives 250 * (100 / 1000.0) = 25.
            progressDialog.UpdateProgress((int)Math.Round(currentProgress * (100L / (double)totalProgress)), progressText);
            return !progressDialog.Aborted;
        }

        /// <summary>
        /// Needs ProgressDialogInit to have run first; otherwise progressDialog is null.
        /// </summary>
        public void ProgressDialogShow()
        {
            progressDialog.Show(this);
        }

        public void ProgressDialogInit()
        {
            // ItemsCount of 100 lets UpdateProgress pass whole percentages as the position.
            progressDialog = new ProgressDialog()
            {
                ItemsCount = 100,
                Owner = this,
            };
        }

        /// <summary>
        /// Returns early when no dialog exists, so a second call does nothing; clearing the field
        /// makes UpdateProgress report true again.
        /// </summary>
        public void ProgressDialogDestroy()
        {
            if (progressDialog is null)
            {
                return;
            }

            progressDialog.Close();
            progressDialog = null;
        }

        /// <summary>
        /// Handles pnlHistory visibility changes outside the designer. When the panel is hidden on
        /// a 32-bit process, the grid and view are removed, disposed and nulled. When it is shown,
        /// the grid is rebuilt if missing and then always refilled.
        /// </summary>
        private void OnPanelHistoryVisibleChanged(object sender, System.EventArgs e)
        {
            if (DesignMode)
            {
                return;
            }

            if (pnlHistory.Visible == false)
            {
                // DevExpress is bugged on 32bit and doesn't destroy grid control, so destroy it manually
                if (!Utility.Is64Bit() && historyDataGrid is object)
                {
                    pnlHistory.Controls.Remove(historyDataGrid);
                    historyDataGrid.Dispose();
                    historyGridView.Dispose();
                    historyDataGrid = null;
                    historyGridView = null;
                }

                return;
            }

            // On 32-bit the grid was discarded when the panel was hidden, so it is always
            // recreated. On 64-bit it is created only the first time and reused after that.
            if (Utility.Is64Bit() == false || historyDataGrid is null)
            {
                CreateHistoryDataGrid();
                historyDataGrid.InitializeDataGrid(ItemStore);
                historyGridView.CreateColumns(ItemStore);
            }

            // The grid is reloaded on every show, so history added while the panel was hidden
            // appears.
            Common.Design.DisplayWaitCursor(() => historyDataGrid.FillGrid());
        }

        /// <summary>
        /// Builds the history grid and its view for the current DataItem; BeginInit and EndInit
        /// wrap the property setup so the grid applies it as one batch.
        /// </summary>
        private void CreateHistoryDataGrid()
        {
            historyDataGrid = new ItemHistoryDataGrid(DataItem, TableDefinition.DefaultView, PermissionsManager, MenuManager);
            historyGridView = new ItemHistoryGridView(historyDataGrid);

            ((ISupportInitialize)historyDataGrid).BeginInit();
            historyDataGrid.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            historyDataGrid.Location = new Point(0, 0);
            historyDataGrid.MainView = historyGridView;
            // The height stops above btnExport, leaving both margins free. Example: btnExport.Top
            // 400 with a top margin of 3 and a grid bottom margin of 3 gives 394.
            historyDataGrid.Size = new Size(pnlHistory.Width, btnExport.Top - btnExport.Margin.Top - historyDataGrid.Margin.Bottom);
            historyDataGrid.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[]
            { this.historyGridView });
            pnlHistory.Controls.Add(historyDataGrid);
            ((ISupportInitialize)historyDataGrid).EndInit();
        }

        /// <summary>
        /// Enters layout design mode. Reset to default is enabled only when a stored layout is
        /// current, meaning its Guid is not Empty. On first entry, WorkflowView and GridTabControl
        /// are disabled, and their earlier Enabled states are captured for restoring.
        /// </summary>
        private void CustomizeLayout()
        {
            SetCustomizeLayoutWindowTitle();
            barButtonLayoutResetToDefault.Enabled = ItemDetailContainer.CurrentLayoutGuid != System.Guid.Empty;
            if (!ItemDetailContainer.IsLayoutCustomizing)
            {
                bool previousWorkflowViewEnabledStatus = WorkflowView?.Enabled ?? false;
                bool previousGridTabControlEnabledStatus = GridTabControl?.Enabled ?? false;
                if (WorkflowView is object)
                {
                    WorkflowView.Enabled = false;
                }

                if (GridTabControl is object)
                {
                    GridTabControl.Enabled = false;
                }

                // This anonymous handler restores the captured states once customization ends; it
                // is attached only when the container was not already customizing.
                ItemDetailContainer.LayoutCustomizationEnded += delegate (object sender, System.EventArgs e)
                {
                    if (WorkflowView is object)
                    {
                        WorkflowView.Enabled = previousWorkflowViewEnabledStatus;
                    }

                    if (GridTabControl is object)
                    {
                        GridTabControl.Enabled = previousGridTabControlEnabledStatus;
                    }
                };
            }

            ItemDetailContainer.CustomizeLayout();
            // Save and Quit Design become available only after the container has entered
            // customization.
            barButtonLayoutSave.Enabled = true;
            barButtonQuitDesign.Enabled = true;
        }

        private void SetCustomizeLayoutWindowTitle()
        {
            // The title shows the module caption and the current layout's name, separated by " -
            // ".
            Text = GetFormResourceString("ITEM_OUTLOOK_CAPTION") + " - " + ItemDetailContainer.GetCurrentLayoutFileAs();
        }

        /// <summary>
        /// Stores the view and shows only its panels among the form's direct child controls. Docked
        /// PanelControls other than the custom fields and history panels belong to General. The
        /// choice is saved as an int under PersistState.RegistryKey so it can serve as the default
        /// view.
        /// </summary>
        private void ChangeView(ViewType viewType)
        {
            currentView = viewType;
            foreach (Control control in Controls)
            {
                if (control == pnlCustomFields)
                {
                    pnlCustomFields.Visible = viewType == ViewType.CustomFields;
                    pnlCustomFields.Focus();
                }
                else if (control == pnlHistory)
                {
                    pnlHistory.Visible = viewType == ViewType.History;
                }
                else if (control is PanelControl && control.Dock != DockStyle.None)
                {
                    control.Visible = viewType == ViewType.General;
                }
            }

            if (WorkflowView is object)
            {
                // While the form is visible, or when switching to General, WorkflowView decides
                // its own visibility; otherwise it is hidden outright.
                if (Visible || viewType == ViewType.General)
                {
                    WorkflowView.UpdateVisibility();
                }
                else
                {
                    WorkflowView.Visible = false;
                }
            }

            if (viewType == ViewType.CustomFields)
            {
                // Custom field controls are initialized each time this view is selected.
                customFieldsControl.InitializeControls();
            }

            RegistrySettings.SaveUserSetting(USER_SETTING_DEFAULT_VIEW_TYPE, (int)viewType, PersistState.RegistryKey);
        }

        /// <summary>
        /// Lazy iterator yielding the given control, then its counterpart in the additional fields
        /// control, then its counterpart in the custom fields control. The counterparts are found
        /// by the control's IFieldControl.Field name, so the cast runs only when enumeration goes
        /// past the first item.
        /// </summary>
        private IEnumerable<Control> GetAdditionalFieldsControls(Control control)
        {
            yield return control;
            var adFieldsControl = Controls.Find("jalsaRenGeneralAdditionalFieldsControl", true).SingleOrDefault();
            // The additional fields control counts only when its layout item is placed in a
            // layout, meaning its Parent is not null.
            if (adFieldsControl is object && adFieldsControl.GetLayoutControlItem(false).Parent is object)
            {
                var adFieldControl = adFieldsControl.Controls.Find(((IFieldControl)control).Field, true).SingleOrDefault();
                if (adFieldControl is object)
                {
                    yield return adFieldControl;
                }
            }

            if (customFieldsControl.IsInitialized)
            {
                // Single throws unless exactly one control with that field name exists among the
                // initialized custom fields.
                yield return customFieldsControl.Controls.Find(((IFieldControl)control).Field, true).Single();
            }
        }

        /// <summary>
        /// Walks up the parent chain. Reaching pnlCustomFields gives CustomFields, and reaching
        /// LayoutControl gives General. A chain that ends without either, for example one running
        /// through pnlHistory up to the parentless form, gives History.
        /// </summary>
        private ViewType GetFormViewTypeToWhichControlBelongs(Control control)
        {
            if (control == pnlCustomFields)
            {
                return ViewType.CustomFields;
            }
            else if (control == LayoutControl)
            {
                return ViewType.General;
            }
            else if (control.Parent is object)
            {
                return GetFormViewTypeToWhichControlBelongs(control.Parent);
            }
            else
            {
                return ViewType.History;
            }
        }

        /// <summary>
        /// The history button starts hidden. It stays hidden when the object type does not track
        /// history or the permission rule is mprNone. Under mprAll it is shown, but enabled only
        /// once DataItemCreated is true; any other rule value throws.
        /// </summary>
        private void UpdateHistoryTrackingButtonState()
        {
            barButtonHistory.Visibility = BarItemVisibility.Never;
            if (ObjectTypeItem.GetObjectTypeItem(itemStore, FolderName).TrackHistory == false)
            {
                return;
            }

            var permissionRule = PermissionsManager.RequestModulePermissionRule(ModulePermission.mpHistory, FolderName);
            switch (permissionRule)
            {
                case ModulePermissionRule.mprNone:
                    {
                        return;
                    }

                case ModulePermissionRule.mprAll:
                    {
                        barButtonHistory.Visibility = BarItemVisibility.Always;
                        barButtonHistory.Enabled = DataItemCreated;
                        break;
                    }

                default:
                    {
                        throw new InvalidOperationException(Enum.GetName(typeof(ModulePermissionRule), permissionRule) + " is unsupported ModulePermissionRule");
                    }
            }
        }

        private void OnSaveButtonClick(object sender, ItemClickEventArgs e)
        {
            Common.Design.DisplayWaitCursor(() => SaveItem(false, true, true));
        }

        private void OnSaveAndCloseButtonClick(object sender, ItemClickEventArgs e)
        {
            // The form closes only when SaveItem reports success, so a failed save leaves the
            // user's edits open.
            Common.Design.DisplayWaitCursor(() =>
             {
                 if (SaveItem(true, true, true) == false)
                     return;

                 Close();
             });
        }

        private void OnCloseButtonClick(object sender, ItemClickEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Saves first, outside the wait cursor, and stops if that fails. It then gathers copy info
        /// for a new item of the same FolderName into a Hashtable and sends PrepareNewItemCopy
        /// through RemoteObjectCaller. Finally it closes this form.
        /// </summary>
        private void OnSaveAndNewButtonClick(object sender, ItemClickEventArgs e)
        {
            if (SaveItem(true, true, true) == false)
            {
                return;
            }

            Common.Design.DisplayWaitCursor(() =>
            {
                jalsaRen.Core.Data.CopyItemInfo[] infoItems;
                jalsaRen.Core.Data.CopyItemRelationInfo[] relationInfoItems;
                var itemCopyManager = new ItemCopyManager(this, ItemStore);
                itemCopyManager.GetNewItemCopyInfo(FolderName, out infoItems, out relationInfoItems, null, null);
                var parameters = new Hashtable()
                {
                    { "FolderName", FolderName }
                };

                OutlookItemContainerHelper.FillParametersFromInfoItems(infoItems, relationInfoItems, parameters);

                RemoteObjectCaller.ExecuteCommand(Core.Enums.RemoteCommands.PrepareNewItemCopy, parameters);
                Close();
            });
        }

        private void OnAddExistingRelationMenuItemClick(object sender, ItemClickEventArgs e)
        {
            // Menu items must carry a RelationItemButtonTag; its table name, relation type and
            // filter become the link arguments, and OnLinkWithExisting's result is discarded.
            if (!(e.Item?.Tag is RelationItemButtonTag tag))
            {
                throw new NotImplementedException();
            }

            var linkEventArgs = new LinkEventArgs(this, tag.TableName, tag.RelationType, tag.Filter);
            OnLinkWithExisting(sender, linkEventArgs);
        }

        private void OnAddNewRelationMenuItemClick(object sender, ItemClickEventArgs e)
        {
            // Same as the add-existing handler, but it goes through OnLinkWithNew.
            if (!(e.Item?.Tag is RelationItemButtonTag tag))
            {
                throw new NotImplementedException();
            }

            var linkEventArgs = new LinkEventArgs(this, tag.TableName, tag.RelationType, tag.Filter);
            OnLinkWithNew(sender, linkEventArgs);
        }

        private void OnItemPrintButtonClick(object sender, ItemClickEventArgs e)
        {
            this.PrintForm();
        }

        private void OnDeleteButtonClick(object sender, ItemClickEventArgs e)
        {
            // DeleteItem receives a callback that raises AfterRemoved with this form's DataItem.
            this.DeleteItem(() => AfterRemoved?.Invoke(this, new FormEventArgs(DataItem)));
        }

        private void OnAddNewRelationButtonClick(object sender, ItemClickEventArgs e)
        {
            // Tries a direct link with the current relation tab. If there is no current relation,
            // adding is not allowed, or OnLinkWithNew declines, the popup menu opens instead.
            // Because of short-circuit evaluation, the link is attempted only when the first two
            // checks pass.
            if (RelationsControl.CurrentRelationInfo is null || CanAddRelationsWith(RelationsControl.CurrentRelationInfo, true, true) == false || OnLinkWithNew(sender, new LinkEventArgs(this, RelationsControl.CurrentFolderName, RelationsControl.AddNewRelationType, RelationsControl.Filter)) == false)
            {
                // The popup opens at the bottom-left of the button's first link, which assumes the
                // clicked item has at least one link.
                var buttonPosition = new Point(e.Item.Links[0].ScreenBounds.Left, e.Item.Links[0].ScreenBounds.Bottom);
                popupMenuAddNewRelation.ShowPopup(buttonPosition);
            }
        }

        private void OnAddExistingRelationButtonClick(object sender, ItemClickEventArgs e)
        {
            // Mirrors the add-new button, but passes false to CanAddRelationsWith and uses the
            // add-existing relation type and popup.
            if (RelationsControl.CurrentRelationInfo is null || CanAddRelationsWith(RelationsControl.CurrentRelationInfo, false, true) == false || OnLinkWithExisting(sender, new LinkEventArgs(this, RelationsControl.CurrentFolderName, RelationsControl.AddExistingRelationType, RelationsControl.Filter)) == false)
            {
                var buttonPosition = new Point(e.Item.Links[0].ScreenBounds.Left, e.Item.Links[0].ScreenBounds.Bottom);
                popupMenuAddExistRelation.ShowPopup(buttonPosition);
            }
        }

        private void OnReportsMenuItemClick(object sender, ItemClickEventArgs e)
        {
            // The Tag must be a ReportItem and DataItem must be an OutlookItem, or the casts
            // throw; the dialog is opened modeless.
            var reportDialog = new ReportDialog((ReportItem)e.Item.Tag, (OutlookItem)DataItem, false);
            reportDialog.Show();
        }

        private void OnExportToWordButtonClick(object sender, ItemClickEventArgs e)
        {
            // The Tag holds the template path as a string; items without a Tag do nothing.
            if (e.Item.Tag is null)
            {
                return;
            }

            var filePath = this.CreateXmlWordDocumentFromTemplate((string)e.Item.Tag, true);
            if (filePath is object)
            {
                // A path is returned only when a document was created, and it is opened with its
                // associated application through the shell.
                Process.Start(filePath);
            }
        }

        private void OnRefreshButtonClick(object sender, ItemClickEventArgs e)
        {
            // In the History view only the history grid is reloaded, otherwise the whole form is
            // refreshed; this relies on historyDataGrid existing while that view is active.
            if (currentView == ViewType.History)
            {
                Common.Design.DisplayWaitCursor(delegate
                {
                    historyDataGrid.FillGrid();
                });
            }
            else
            {
                RefreshForm();
            }
        }

        private void OnPrivateItemButtonClick(object sender, ItemClickEventArgs e)
        {
            // Copies the toggle state of the check button into the item's "Private" field through
            // the container's indexer.
            ItemDetailContainer["Private"] = barButtonPrivateItem.Down;
        }

        private void OnItemGdprButtonClick(object sender, ItemClickEventArgs e)
        {
            // Copies the toggle state into the "GDPR" field in the same way.
            ItemDetailContainer["GDPR"] = barButtonItemGdpr.Down;
        }

        private void OnDesignFormButtonClick(object sender, ItemClickEventArgs e)
        {
            // Ignored while design mode is already active, so the end-of-customization handler in
            // CustomizeLayout is not attached twice from here.
            if (IsLayoutCustomizing)
            {
                return;
            }

            // When a stored layout is current, it is restored before design starts, so the design
            // begins from that layout.
            if (ItemDetailContainer.CurrentLayoutGuid != System.Guid.Empty)
            {
                ItemDetailContainer.RestoreFormLayout(false);
            }

            CustomizeLayout();
        }

        private void OnLayoutSetAsActiveButtonClick(object sender, ItemClickEventArgs e)
        {
            ItemDetailContainer.SetCurrentLayoutAsActive();
            barButtonLayoutSetAsActive.Enabled = false;
            // Leaves design mode by simulating a click on Quit Design, so the same quit handling
            // runs as for a user click.
            barButtonQuitDesign.PerformClick();
        }

        private void OnLayoutResetToDefaultButtonClick(object sender, ItemClickEventArgs e)
        {
            // Each layout edit below runs inside DisplayWaitCursor, since it can rebuild the
            // layout.
            Common.Design.DisplayWaitCursor(delegate
            {
                ItemDetailContainer.ResetLayoutChanges();
            });
        }

        private void OnLayoutUndoButtonClick(object sender, ItemClickEventArgs e)
        {
            Common.Design.DisplayWaitCursor(delegate
            {
                ItemDetailContainer.UndoLastLayoutChange();
            });
        }

        private void OnLayoutRedoButtonClick(object sender, ItemClickEventArgs e)
        {
            Common.Design.DisplayWaitCursor(delegate
            {
                ItemDetailContainer.RedoLastLayoutChange();
            });
        }
    }
}
