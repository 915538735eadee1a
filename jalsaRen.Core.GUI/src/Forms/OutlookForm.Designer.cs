using System;
using System.Windows.Forms;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using IProgressBarInterface = jalsaRen.Core.GUI.Interfaces.IProgressBarInterface;

namespace jalsaRen.Core.GUI.Forms
{
 	public partial class OutlookForm : RibbonFormBase, IDataItemDetailForm, IResourcesProvider, ILinkableDataItemContainer, IDataItemContainer, IOutlookDialog, IWin32Window, IIndexableDataItem, IItemIdentificator, ILinkWithItemContainer, ILinkWithNewDataProvider, IRelationGridParent, ILayoutCustomizableForm, IPrintableForm, IOutlookItemContainer, ISkipChildControls, IDisposable, IProgressBarInterface, IPersistStateWindowWithLayout, IPersistStateWindow
 	{
 		private void InitializeComponent()
 		{
 			this.components = new System.ComponentModel.Container();
 			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OutlookForm));
 			DevExpress.XtraBars.Ribbon.GalleryItemGroup galleryItemGroup2 = new DevExpress.XtraBars.Ribbon.GalleryItemGroup();
 			DevExpress.XtraBars.Ribbon.ReduceOperation reduceOperation1 = new DevExpress.XtraBars.Ribbon.ReduceOperation();
 			this.barAndDockingController = new DevExpress.XtraBars.BarAndDockingController(this.components);
 			this.RibbonControl = new jalsaRen.Core.GUI.Bars.Ribbon.RibbonControl();
 			this.ApplicationMenu = new DevExpress.XtraBars.Ribbon.ApplicationMenu(this.components);
 			this.barToggleSwitchApplicationVisualStyle = new DevExpress.XtraBars.BarEditItem();
 			this.repositoryItemToggleSwitch = new jalsaRen.Core.GUI.Common.RepositoryItems.FluentUIToggleSwitchRepositoryItem();
 			this.ImageCollection = new DevExpress.Utils.ImageCollection(this.components);
 			this.barButtonSave = new DevExpress.XtraBars.BarButtonItem();
 			this.barButtonItemSaveAndClose = new DevExpress.XtraBars.BarButtonItem();
 			this.barButtonDelete = new DevExpress.XtraBars.BarButtonItem();
 			this.barButtonItemAddExistRelation = new DevExpress.XtraBars.BarButtonItem();
 			this.popupMenuAddExistRelation = new jalsaRen.Core.GUI.Bars.PopupMenu(this.components);
 			this.barButtonItemAddNewRelation = new DevExpress.XtraBars.BarButtonItem();
 			this.popupMenuAddNewRelation = new jalsaRen.Core.GUI.Bars.PopupMenu(this.components);
 			this.barButtonGeneral = new DevExpress.XtraBars.BarButtonItem();
 			this.barButtonCustomFields = new DevExpress.XtraBars.BarButtonItem();
 			this.barButtonPrivateItem = new PrivateItemBarButtonItem();
 			this.barButtonItemRefresh = new DevExpress.XtraBars.BarButtonItem();
 			this.barButtonItemExportToWord = new DevExpress.XtraBars.BarButtonItem();
 			this.popupMenuExportToWord = new jalsaRen.Core.GUI.Bars.PopupMenu(this.components);
 			this.barButtonItemReports = new DevExpress.XtraBars.BarButtonItem();
 			this.popupMenuReports = new jalsaRen.Core.GUI.Bars.PopupMenu(this.components);
 			this.barButtonItemPrint = new DevExpress.XtraBars.BarButtonItem();
 			this.barButtonClose = new DevExpress.XtraBars.BarButtonItem();
 			this.barButtonLayoutSave = new DevExpress.XtraBars.BarButtonItem();
 			this.barButtonDesignForm = new DevExpress.XtraBars.BarButtonItem();
 			this.popupMenuDesignForm = new jalsaRen.Core.GUI.Bars.PopupMenu(this.components);
 			this.barButtonLayoutModifyList = new DevExpress.XtraBars.BarButtonItem();
 			this.barButtonLayoutSetAsActive = new DevExpress.XtraBars.BarButtonItem();
 			this.barButtonQuitDesign = new DevExpress.XtraBars.BarButtonItem();
 			this.barButtonLayoutDefault = new DevExpress.XtraBars.BarButtonItem();
 			this.barButtonLayoutResetToDefault = new DevExpress.XtraBars.BarButtonItem();
 			this.barButtonLayoutUndo = new DevExpress.XtraBars.BarButtonItem();
 			this.barButtonLayoutRedo = new DevExpress.XtraBars.BarButtonItem();
 			this.barButtonItemGdpr = new DevExpress.XtraBars.BarButtonItem();
 			this.barButtonHistory = new jalsaRen.Core.GUI.Bars.FunctionalityRestrictingBarButtonItem();
 			this.barButtonCategorize = new DevExpress.XtraBars.BarButtonItem();
 			this.popupMenuCategorize = new jalsaRen.Core.GUI.Bars.PopupMenu(this.components);
 			this.pasteItem1 = new DevExpress.XtraRichEdit.UI.PasteItem();
 			this.cutItem1 = new DevExpress.XtraRichEdit.UI.CutItem();
 			this.copyItem1 = new DevExpress.XtraRichEdit.UI.CopyItem();
 			this.barButtonGroup2 = new DevExpress.XtraBars.BarButtonGroup();
 			this.toggleFontBoldItem1 = new DevExpress.XtraRichEdit.UI.ToggleFontBoldItem();
 			this.toggleFontItalicItem1 = new DevExpress.XtraRichEdit.UI.ToggleFontItalicItem();
 			this.toggleFontStrikeoutItem1 = new DevExpress.XtraRichEdit.UI.ToggleFontStrikeoutItem();
 			this.barButtonGroup3 = new DevExpress.XtraBars.BarButtonGroup();
 			this.changeTextCaseItem1 = new DevExpress.XtraRichEdit.UI.ChangeTextCaseItem();
 			this.makeTextUpperCaseItem1 = new DevExpress.XtraRichEdit.UI.MakeTextUpperCaseItem();
 			this.makeTextLowerCaseItem1 = new DevExpress.XtraRichEdit.UI.MakeTextLowerCaseItem();
 			this.capitalizeEachWordCaseItem1 = new DevExpress.XtraRichEdit.UI.CapitalizeEachWordCaseItem();
 			this.toggleTextCaseItem1 = new DevExpress.XtraRichEdit.UI.ToggleTextCaseItem();
 			this.clearFormattingItem1 = new DevExpress.XtraRichEdit.UI.ClearFormattingItem();
 			this.barButtonGroup4 = new DevExpress.XtraBars.BarButtonGroup();
 			this.toggleBulletedListItem1 = new DevExpress.XtraRichEdit.UI.ToggleBulletedListItem();
 			this.toggleNumberingListItem1 = new DevExpress.XtraRichEdit.UI.ToggleNumberingListItem();
 			this.toggleMultiLevelListItem1 = new DevExpress.XtraRichEdit.UI.ToggleMultiLevelListItem();
 			this.barButtonGroup5 = new DevExpress.XtraBars.BarButtonGroup();
 			this.decreaseIndentItem1 = new DevExpress.XtraRichEdit.UI.DecreaseIndentItem();
 			this.increaseIndentItem1 = new DevExpress.XtraRichEdit.UI.IncreaseIndentItem();
 			this.toggleShowWhitespaceItem1 = new DevExpress.XtraRichEdit.UI.ToggleShowWhitespaceItem();
 			this.galleryChangeStyleItem1 = new jalsaRen.Core.GUI.RichEdit.EWGalleryChangeStyleItem();
 			this.findItem1 = new DevExpress.XtraRichEdit.UI.FindItem();
 			this.replaceItem1 = new DevExpress.XtraRichEdit.UI.ReplaceItem();
 			this.insertHyperlinkItem1 = new DevExpress.XtraRichEdit.UI.InsertHyperlinkItem();
 			this.insertSymbolItem1 = new DevExpress.XtraRichEdit.UI.InsertSymbolItem();
 			this.zoomOutItem1 = new DevExpress.XtraRichEdit.UI.ZoomOutItem();
 			this.zoomInItem1 = new DevExpress.XtraRichEdit.UI.ZoomInItem();
 			this.barEditItemZoom = new DevExpress.XtraBars.BarEditItem();
 			this.repositoryItemZoomTrackBar1 = new DevExpress.XtraEditors.Repository.RepositoryItemZoomTrackBar();
 			this.barButtonItemSendAsPdf = new DevExpress.XtraBars.BarButtonItem();
 			this.popupMenuSendAsPdf = new jalsaRen.Core.GUI.Bars.PopupMenu(this.components);
 			this.undoItem1 = new DevExpress.XtraRichEdit.UI.UndoItem();
 			this.redoItem1 = new DevExpress.XtraRichEdit.UI.RedoItem();
 			this.printItem1 = new DevExpress.XtraRichEdit.UI.PrintItem();
 			this.printPreviewItem1 = new DevExpress.XtraRichEdit.UI.PrintPreviewItem();
 			this.LargeImageCollection = new DevExpress.Utils.ImageCollection(this.components);
 			this.ribbonPageCategoryEdit = new DevExpress.XtraBars.Ribbon.RibbonPageCategory();
 			this.richEditRibbonPage = new DevExpress.XtraRichEdit.UI.HomeRibbonPage();
 			this.commonRibbonPageGroup1 = new jalsaRen.Core.GUI.RichEdit.EWCommonRibbonPageGroup();
 			this.ribbonPageGroup1 = new jalsaRen.Core.GUI.RichEdit.EWPrintNoteRibbonPageGroup();
 			this.clipboardRibbonPageGroup1 = new DevExpress.XtraRichEdit.UI.ClipboardRibbonPageGroup();
 			this.fontRibbonPageGroup1 = new jalsaRen.Core.GUI.RichEdit.EWFontRibbonPageGroup();
 			this.paragraphRibbonPageGroup1 = new jalsaRen.Core.GUI.RichEdit.EWParagraphRibbonPageGroup();
 			this.stylesRibbonPageGroup1 = new jalsaRen.Core.GUI.RichEdit.EWStylesRibbonPageGroup();
 			this.editingRibbonPageGroup1 = new DevExpress.XtraRichEdit.UI.EditingRibbonPageGroup();
 			this.insertRibbonPageGroup1 = new jalsaRen.Core.GUI.RichEdit.EWInsertRibbonPageGroup();
 			this.zoomRibbonPageGroup1 = new DevExpress.XtraRichEdit.UI.ZoomRibbonPageGroup();
 			this.ModuleRibbonPage = new DevExpress.XtraBars.Ribbon.RibbonPage();
 			this.ActionsRibbonGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
 			this.RelationsRibbonGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
 			this.GdprRibbonGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
 			this.ShowRibbonGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
 			this.OtherRibbonGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
 			this.ShareRibbonGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
 			this.ExportRibbonGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
 			this.FormDesigner = new DevExpress.XtraBars.Ribbon.RibbonPage();
 			this.DesignPageGroup = new DevExpress.XtraBars.Ribbon.RibbonPageGroup();
 			this.RibbonStatusBar = new DevExpress.XtraBars.Ribbon.RibbonStatusBar();
 			this.pnlCustomFields = new jalsaRen.Core.GUI.Common.Editors.TouchUIPanelControl();
 			this.customFieldsControl = new jalsaRenAdditionalFieldsControl();
 			this.toolTipController = new DevExpress.Utils.ToolTipController(this.components);
 			this.pnlHistory = new jalsaRen.Core.GUI.Common.Editors.PanelControl();
 			this.btnExport = new jalsaRen.Core.GUI.Lang.PrintableLangButton();
 			this.infoPanel = new jalsaRen.Core.GUI.Common.Controls.InfoPanel();
 			this.btnCloseInfo = new DevExpress.XtraEditors.CloseButton();
 			this.lblInfo = new DevExpress.XtraEditors.LabelControl();
 			this.richEditBarController = new DevExpress.XtraRichEdit.UI.RichEditBarController(this.components);
 			((System.ComponentModel.ISupportInitialize)(this.barAndDockingController)).BeginInit();
 			((System.ComponentModel.ISupportInitialize)(this.RibbonControl)).BeginInit();
 			((System.ComponentModel.ISupportInitialize)(this.ApplicationMenu)).BeginInit();
 			((System.ComponentModel.ISupportInitialize)(this.repositoryItemToggleSwitch)).BeginInit();
 			((System.ComponentModel.ISupportInitialize)(this.ImageCollection)).BeginInit();
 			((System.ComponentModel.ISupportInitialize)(this.popupMenuAddExistRelation)).BeginInit();
 			((System.ComponentModel.ISupportInitialize)(this.popupMenuAddNewRelation)).BeginInit();
 			((System.ComponentModel.ISupportInitialize)(this.popupMenuExportToWord)).BeginInit();
 			((System.ComponentModel.ISupportInitialize)(this.popupMenuReports)).BeginInit();
 			((System.ComponentModel.ISupportInitialize)(this.popupMenuDesignForm)).BeginInit();
 			((System.ComponentModel.ISupportInitialize)(this.popupMenuCategorize)).BeginInit();
 			((System.ComponentModel.ISupportInitialize)(this.repositoryItemZoomTrackBar1)).BeginInit();
 			((System.ComponentModel.ISupportInitialize)(this.popupMenuSendAsPdf)).BeginInit();
 			((System.ComponentModel.ISupportInitialize)(this.LargeImageCollection)).BeginInit();
 			((System.ComponentModel.ISupportInitialize)(this.pnlCustomFields)).BeginInit();
 			this.pnlCustomFields.SuspendLayout();
 			((System.ComponentModel.ISupportInitialize)(this.pnlHistory)).BeginInit();
 			this.pnlHistory.SuspendLayout();
 			((System.ComponentModel.ISupportInitialize)(this.infoPanel)).BeginInit();
 			this.infoPanel.SuspendLayout();
 			((System.ComponentModel.ISupportInitialize)(this.richEditBarController)).BeginInit();
 			this.SuspendLayout();
 			// 
 			// barAndDockingController
 			// 
 			this.barAndDockingController.PropertiesBar.AllowLinkLighting = false;
 			this.barAndDockingController.PropertiesDocking.ViewStyle = DevExpress.XtraBars.Docking2010.Views.DockingViewStyle.Light;
 			// 
 			// RibbonControl
 			// 
 			this.RibbonControl.ApplicationButtonDropDownControl = this.ApplicationMenu;
 			this.RibbonControl.ApplicationButtonImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("RibbonControl.ApplicationButtonImageOptions.Image")));
 			this.RibbonControl.ApplicationButtonText = "File";
 			this.RibbonControl.AutoHideEmptyItems = true;
 			this.RibbonControl.CaptionBarItemLinks.Add(this.barToggleSwitchApplicationVisualStyle);
 			this.RibbonControl.Controller = this.barAndDockingController;
 			this.RibbonControl.ExpandCollapseItem.Id = 0;
 			this.RibbonControl.Images = this.ImageCollection;
 			this.RibbonControl.Items.AddRange(new DevExpress.XtraBars.BarItem[] { this.barToggleSwitchApplicationVisualStyle, this.RibbonControl.ExpandCollapseItem, this.RibbonControl.SearchEditItem, this.barButtonSave, this.barButtonItemSaveAndClose, this.barButtonDelete, this.barButtonItemAddExistRelation, this.barButtonItemAddNewRelation, this.barButtonGeneral, this.barButtonCustomFields, this.barButtonPrivateItem, this.barButtonItemRefresh, this.barButtonItemExportToWord, this.barButtonItemReports, this.barButtonItemPrint, this.barButtonClose, this.barButtonLayoutSave, this.barButtonDesignForm, this.barButtonLayoutSetAsActive, this.barButtonQuitDesign, this.barButtonLayoutModifyList, this.barButtonLayoutDefault, this.barButtonLayoutResetToDefault, this.barButtonLayoutUndo, this.barButtonLayoutRedo, this.barButtonItemGdpr, this.barButtonHistory, this.barButtonCategorize, this.pasteItem1, this.cutItem1, this.copyItem1, this.barButtonGroup2, this.toggleFontBoldItem1, this.toggleFontItalicItem1, this.toggleFontStrikeoutItem1, this.barButtonGroup3, this.changeTextCaseItem1, this.makeTextUpperCaseItem1, this.makeTextLowerCaseItem1, this.capitalizeEachWordCaseItem1, this.toggleTextCaseItem1, this.clearFormattingItem1, this.barButtonGroup4, this.toggleBulletedListItem1, this.toggleNumberingListItem1, this.toggleMultiLevelListItem1, this.barButtonGroup5, this.decreaseIndentItem1, this.increaseIndentItem1, this.toggleShowWhitespaceItem1, this.galleryChangeStyleItem1, this.findItem1, this.replaceItem1, this.insertHyperlinkItem1, this.insertSymbolItem1, this.zoomOutItem1, this.zoomInItem1, this.barEditItemZoom, this.barButtonItemSendAsPdf, this.undoItem1, this.redoItem1, this.printItem1, this.printPreviewItem1 });
 			this.RibbonControl.ItemsVertAlign = DevExpress.Utils.VertAlignment.Top;
 			this.RibbonControl.LargeImages = this.LargeImageCollection;
 			this.RibbonControl.Location = new System.Drawing.Point(0, 0);
 			this.RibbonControl.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
 			this.RibbonControl.MaxItemId = 136;
 			this.RibbonControl.Name = "RibbonControl";
 			this.RibbonControl.PageCategories.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageCategory[] { this.ribbonPageCategoryEdit });
 			this.RibbonControl.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] { this.ModuleRibbonPage, this.FormDesigner });
 			this.RibbonControl.RepositoryItems.AddRange(new DevExpress.XtraEditors.Repository.RepositoryItem[] { this.repositoryItemZoomTrackBar1, this.repositoryItemToggleSwitch });
 			this.RibbonControl.ShowToolbarCustomizeItem = false;
 			this.RibbonControl.Size = new System.Drawing.Size(1275, 158);
 			this.RibbonControl.StatusBar = this.RibbonStatusBar;
 			this.RibbonControl.Toolbar.ShowCustomizeItem = false;
 			this.RibbonControl.ToolbarLocation = DevExpress.XtraBars.Ribbon.RibbonQuickAccessToolbarLocation.Hidden;
 			// 
 			// ApplicationMenu
 			// 
 			this.ApplicationMenu.Name = "ApplicationMenu";
 			this.ApplicationMenu.Ribbon = this.RibbonControl;
 			// 
 			// barToggleSwitchApplicationVisualStyle
 			// 
 			this.barToggleSwitchApplicationVisualStyle.Caption = "MI_NewLook";
 			this.barToggleSwitchApplicationVisualStyle.Edit = this.repositoryItemToggleSwitch;
 			this.barToggleSwitchApplicationVisualStyle.Id = 133;
 			this.barToggleSwitchApplicationVisualStyle.Name = "barToggleSwitchApplicationVisualStyle";
 			// 
 			// repositoryItemToggleSwitch
 			// 
 			this.repositoryItemToggleSwitch.AllowFocused = false;
 			this.repositoryItemToggleSwitch.Name = "repositoryItemToggleSwitch";
 			this.repositoryItemToggleSwitch.OffText = "Off";
 			this.repositoryItemToggleSwitch.OnText = "On";
 			this.repositoryItemToggleSwitch.ShowText = false;
 			// 
 			// ImageCollection
 			// 
 			this.ImageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("ImageCollection.ImageStream")));
 			this.ImageCollection.TransparentColor = System.Drawing.Color.Magenta;
 			// 
 			// barButtonSave
 			// 
 			this.barButtonSave.Caption = "MI_Save";
 			this.barButtonSave.Id = 1;
 			this.barButtonSave.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Control));
 			this.barButtonSave.Name = "barButtonSave";
 			this.barButtonSave.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
 			this.barButtonSave.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnSaveButtonClick);
 			// 
 			// barButtonItemSaveAndClose
 			// 
 			this.barButtonItemSaveAndClose.Caption = "MI_SaveAndClose";
 			this.barButtonItemSaveAndClose.Id = 3;
 			this.barButtonItemSaveAndClose.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift));
 			this.barButtonItemSaveAndClose.Name = "barButtonItemSaveAndClose";
 			this.barButtonItemSaveAndClose.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
 			this.barButtonItemSaveAndClose.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnSaveAndCloseButtonClick);
 			// 
 			// barButtonDelete
 			// 
 			this.barButtonDelete.Caption = "MI_Delete";
 			this.barButtonDelete.Id = 4;
 			this.barButtonDelete.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.D | System.Windows.Forms.Keys.Control));
 			this.barButtonDelete.Name = "barButtonDelete";
 			this.barButtonDelete.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
 			this.barButtonDelete.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnDeleteButtonClick);
 			// 
 			// barButtonItemAddExistRelation
 			// 
 			this.barButtonItemAddExistRelation.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
 			this.barButtonItemAddExistRelation.Caption = "MI_AddExistLink";
 			this.barButtonItemAddExistRelation.DropDownControl = this.popupMenuAddExistRelation;
 			this.barButtonItemAddExistRelation.Id = 5;
 			this.barButtonItemAddExistRelation.Name = "barButtonItemAddExistRelation";
 			this.barButtonItemAddExistRelation.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText)));
 			this.barButtonItemAddExistRelation.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnAddExistingRelationButtonClick);
 			// 
 			// popupMenuAddExistRelation
 			// 
 			this.popupMenuAddExistRelation.Name = "popupMenuAddExistRelation";
 			this.popupMenuAddExistRelation.Ribbon = this.RibbonControl;
 			// 
 			// barButtonItemAddNewRelation
 			// 
 			this.barButtonItemAddNewRelation.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
 			this.barButtonItemAddNewRelation.Caption = "MI_AddNewLink";
 			this.barButtonItemAddNewRelation.DropDownControl = this.popupMenuAddNewRelation;
 			this.barButtonItemAddNewRelation.Id = 6;
 			this.barButtonItemAddNewRelation.Name = "barButtonItemAddNewRelation";
 			this.barButtonItemAddNewRelation.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText)));
 			this.barButtonItemAddNewRelation.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnAddNewRelationButtonClick);
 			// 
 			// popupMenuAddNewRelation
 			// 
 			this.popupMenuAddNewRelation.Name = "popupMenuAddNewRelation";
 			this.popupMenuAddNewRelation.Ribbon = this.RibbonControl;
 			// 
 			// barButtonGeneral
 			// 
 			this.barButtonGeneral.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
 			this.barButtonGeneral.Caption = "MI_General";
 			this.barButtonGeneral.Down = true;
 			this.barButtonGeneral.Id = 7;
 			this.barButtonGeneral.Name = "barButtonGeneral";
 			this.barButtonGeneral.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText)));
 			this.barButtonGeneral.Tag = OutlookForm.ViewType.General;
 			this.barButtonGeneral.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnViewRelatedButtonItemClick);
 			// 
 			// barButtonCustomFields
 			// 
 			this.barButtonCustomFields.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
 			this.barButtonCustomFields.Caption = "MI_CustomFields";
 			this.barButtonCustomFields.Id = 8;
 			this.barButtonCustomFields.Name = "barButtonCustomFields";
 			this.barButtonCustomFields.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText)));
 			this.barButtonCustomFields.Tag = OutlookForm.ViewType.CustomFields;
 			this.barButtonCustomFields.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnViewRelatedButtonItemClick);
 			// 
 			// barButtonPrivateItem
 			// 
 			this.barButtonPrivateItem.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
 			this.barButtonPrivateItem.Id = 9;
 			this.barButtonPrivateItem.Name = "barButtonPrivateItem";
 			this.barButtonPrivateItem.RestrictedByFunctionality = jalsaRen.Core.Licence.Enumerations.Functionality.PrivateItems;
 			this.barButtonPrivateItem.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
 			this.barButtonPrivateItem.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnPrivateItemButtonClick);
 			// 
 			// barButtonItemRefresh
 			// 
 			this.barButtonItemRefresh.Caption = "MI_Refresh";
 			this.barButtonItemRefresh.Enabled = false;
 			this.barButtonItemRefresh.Id = 10;
 			this.barButtonItemRefresh.ItemShortcut = new DevExpress.XtraBars.BarShortcut(System.Windows.Forms.Keys.F5);
 			this.barButtonItemRefresh.Name = "barButtonItemRefresh";
 			this.barButtonItemRefresh.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText;
 			this.barButtonItemRefresh.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnRefreshButtonClick);
 			// 
 			// barButtonItemExportToWord
 			// 
 			this.barButtonItemExportToWord.Caption = "MENU_ITEM_EXPORT_TO_WORD";
 			this.barButtonItemExportToWord.DropDownControl = this.popupMenuExportToWord;
 			this.barButtonItemExportToWord.Id = 11;
 			this.barButtonItemExportToWord.Name = "barButtonItemExportToWord";
 			this.barButtonItemExportToWord.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText)));
 			this.barButtonItemExportToWord.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnExportToWordButtonClick);
 			// 
 			// popupMenuExportToWord
 			// 
 			this.popupMenuExportToWord.Name = "popupMenuExportToWord";
 			this.popupMenuExportToWord.Ribbon = this.RibbonControl;
 			// 
 			// barButtonItemReports
 			// 
 			this.barButtonItemReports.ActAsDropDown = true;
 			this.barButtonItemReports.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
 			this.barButtonItemReports.Caption = "MI_Reports";
 			this.barButtonItemReports.DropDownControl = this.popupMenuReports;
 			this.barButtonItemReports.Id = 12;
 			this.barButtonItemReports.Name = "barButtonItemReports";
 			this.barButtonItemReports.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText)));
 			this.barButtonItemReports.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
 			// 
 			// popupMenuReports
 			// 
 			this.popupMenuReports.Name = "popupMenuReports";
 			this.popupMenuReports.Ribbon = this.RibbonControl;
 			// 
 			// barButtonItemPrint
 			// 
 			this.barButtonItemPrint.Caption = "MI_Print";
 			this.barButtonItemPrint.Id = 13;
 			this.barButtonItemPrint.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.P | System.Windows.Forms.Keys.Control));
 			this.barButtonItemPrint.Name = "barButtonItemPrint";
 			this.barButtonItemPrint.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText)));
 			this.barButtonItemPrint.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnItemPrintButtonClick);
 			// 
 			// barButtonClose
 			// 
 			this.barButtonClose.Caption = "MI_Close";
 			this.barButtonClose.Id = 18;
 			this.barButtonClose.Name = "barButtonClose";
 			this.barButtonClose.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
 			this.barButtonClose.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnCloseButtonClick);
 			// 
 			// barButtonLayoutSave
 			// 
 			this.barButtonLayoutSave.Caption = "MI_SaveForm";
 			this.barButtonLayoutSave.Enabled = false;
 			this.barButtonLayoutSave.Id = 20;
 			this.barButtonLayoutSave.Name = "barButtonLayoutSave";
 			this.barButtonLayoutSave.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
 			this.barButtonLayoutSave.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnLayoutSaveButtonClick);
 			// 
 			// barButtonDesignForm
 			// 
 			this.barButtonDesignForm.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
 			this.barButtonDesignForm.Caption = "MI_LayoutDesignForm";
 			this.barButtonDesignForm.DropDownControl = this.popupMenuDesignForm;
 			this.barButtonDesignForm.Id = 21;
 			this.barButtonDesignForm.Name = "barButtonDesignForm";
 			this.barButtonDesignForm.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
 			this.barButtonDesignForm.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnDesignFormButtonClick);
 			// 
 			// popupMenuDesignForm
 			// 
 			this.popupMenuDesignForm.ItemLinks.Add(this.barButtonLayoutModifyList);
 			this.popupMenuDesignForm.Name = "popupMenuDesignForm";
 			this.popupMenuDesignForm.Ribbon = this.RibbonControl;
 			// 
 			// barButtonLayoutModifyList
 			// 
 			this.barButtonLayoutModifyList.Caption = "ModifyLayoutList";
 			this.barButtonLayoutModifyList.Id = 24;
 			this.barButtonLayoutModifyList.Name = "barButtonLayoutModifyList";
 			this.barButtonLayoutModifyList.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnLayoutModifyListButtonClick);
 			// 
 			// barButtonLayoutSetAsActive
 			// 
 			this.barButtonLayoutSetAsActive.Caption = "MI_SetAsActive";
 			this.barButtonLayoutSetAsActive.Enabled = false;
 			this.barButtonLayoutSetAsActive.Id = 22;
 			this.barButtonLayoutSetAsActive.Name = "barButtonLayoutSetAsActive";
 			this.barButtonLayoutSetAsActive.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
 			this.barButtonLayoutSetAsActive.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnLayoutSetAsActiveButtonClick);
 			// 
 			// barButtonQuitDesign
 			// 
 			this.barButtonQuitDesign.Caption = "MI_QuitDesign";
 			this.barButtonQuitDesign.Enabled = false;
 			this.barButtonQuitDesign.Id = 23;
 			this.barButtonQuitDesign.Name = "barButtonQuitDesign";
 			this.barButtonQuitDesign.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
 			this.barButtonQuitDesign.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnQuitDesignButtonClick);
 			// 
 			// barButtonLayoutDefault
 			// 
 			this.barButtonLayoutDefault.Caption = "DefaultLayout";
 			this.barButtonLayoutDefault.Id = 25;
 			this.barButtonLayoutDefault.Name = "barButtonLayoutDefault";
 			this.barButtonLayoutDefault.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnBarButtonLayoutItemClick);
 			// 
 			// barButtonLayoutResetToDefault
 			// 
 			this.barButtonLayoutResetToDefault.Caption = "MI_LayoutResetToDefault";
 			this.barButtonLayoutResetToDefault.Enabled = false;
 			this.barButtonLayoutResetToDefault.Id = 27;
 			this.barButtonLayoutResetToDefault.Name = "barButtonLayoutResetToDefault";
 			this.barButtonLayoutResetToDefault.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
 			this.barButtonLayoutResetToDefault.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnLayoutResetToDefaultButtonClick);
 			// 
 			// barButtonLayoutUndo
 			// 
 			this.barButtonLayoutUndo.Caption = "MI_LayoutUndo";
 			this.barButtonLayoutUndo.Enabled = false;
 			this.barButtonLayoutUndo.Id = 28;
 			this.barButtonLayoutUndo.Name = "barButtonLayoutUndo";
 			this.barButtonLayoutUndo.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
 			this.barButtonLayoutUndo.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnLayoutUndoButtonClick);
 			// 
 			// barButtonLayoutRedo
 			// 
 			this.barButtonLayoutRedo.Caption = "MI_LayoutRedo";
 			this.barButtonLayoutRedo.Enabled = false;
 			this.barButtonLayoutRedo.Id = 29;
 			this.barButtonLayoutRedo.Name = "barButtonLayoutRedo";
 			this.barButtonLayoutRedo.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
 			this.barButtonLayoutRedo.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnLayoutRedoButtonClick);
 			// 
 			// barButtonItemGdpr
 			// 
 			this.barButtonItemGdpr.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
 			this.barButtonItemGdpr.Caption = "MI_GDPR";
 			this.barButtonItemGdpr.Id = 30;
 			this.barButtonItemGdpr.Name = "barButtonItemGdpr";
 			this.barButtonItemGdpr.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
 			this.barButtonItemGdpr.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnItemGdprButtonClick);
 			// 
 			// barButtonHistory
 			// 
 			this.barButtonHistory.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.Check;
 			this.barButtonHistory.Id = 31;
 			this.barButtonHistory.Name = "barButtonHistory";
 			this.barButtonHistory.RestrictedByFunctionality = jalsaRen.Core.Licence.Enumerations.Functionality.HistoryTracking;
 			this.barButtonHistory.RibbonStyle = ((DevExpress.XtraBars.Ribbon.RibbonItemStyles)((DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large | DevExpress.XtraBars.Ribbon.RibbonItemStyles.SmallWithText)));
 			this.barButtonHistory.Tag = OutlookForm.ViewType.History;
 			this.barButtonHistory.Translate = "MI_History";
 			this.barButtonHistory.ItemClick += new DevExpress.XtraBars.ItemClickEventHandler(this.OnViewRelatedButtonItemClick);
 			// 
 			// barButtonCategorize
 			// 
 			this.barButtonCategorize.ActAsDropDown = true;
 			this.barButtonCategorize.ButtonStyle = DevExpress.XtraBars.BarButtonStyle.DropDown;
 			this.barButtonCategorize.Caption = "MI_Categorize";
 			this.barButtonCategorize.DropDownControl = this.popupMenuCategorize;
 			this.barButtonCategorize.Id = 32;
 			this.barButtonCategorize.Name = "barButtonCategorize";
 			this.barButtonCategorize.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
 			// 
 			// popupMenuCategorize
 			// 
 			this.popupMenuCategorize.Name = "popupMenuCategorize";
 			this.popupMenuCategorize.Ribbon = this.RibbonControl;
 			this.popupMenuCategorize.BeforePopup += new System.ComponentModel.CancelEventHandler(this.OnBeforePopupMenuCategorizePopup);
 			// 
 			// pasteItem1
 			// 
 			this.pasteItem1.Enabled = false;
 			this.pasteItem1.Id = 40;
 			this.pasteItem1.Name = "pasteItem1";
 			// 
 			// cutItem1
 			// 
 			this.cutItem1.Enabled = false;
 			this.cutItem1.Id = 41;
 			this.cutItem1.Name = "cutItem1";
 			// 
 			// copyItem1
 			// 
 			this.copyItem1.Enabled = false;
 			this.copyItem1.Id = 42;
 			this.copyItem1.Name = "copyItem1";
 			// 
 			// barButtonGroup2
 			// 
 			this.barButtonGroup2.Id = 34;
 			this.barButtonGroup2.ItemLinks.Add(this.toggleFontBoldItem1);
 			this.barButtonGroup2.ItemLinks.Add(this.toggleFontItalicItem1);
 			this.barButtonGroup2.ItemLinks.Add(this.toggleFontStrikeoutItem1);
 			this.barButtonGroup2.Name = "barButtonGroup2";
 			this.barButtonGroup2.Tag = "{433DA7F0-03E2-4650-9DB5-66DD92D16E39}";
 			// 
 			// toggleFontBoldItem1
 			// 
 			this.toggleFontBoldItem1.Enabled = false;
 			this.toggleFontBoldItem1.Id = 48;
 			this.toggleFontBoldItem1.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.B | System.Windows.Forms.Keys.Control));
 			this.toggleFontBoldItem1.Name = "toggleFontBoldItem1";
 			this.toggleFontBoldItem1.ShowItemShortcut = DevExpress.Utils.DefaultBoolean.True;
 			// 
 			// toggleFontItalicItem1
 			// 
 			this.toggleFontItalicItem1.Enabled = false;
 			this.toggleFontItalicItem1.Id = 49;
 			this.toggleFontItalicItem1.ItemShortcut = new DevExpress.XtraBars.BarShortcut((System.Windows.Forms.Keys.I | System.Windows.Forms.Keys.Control));
 			this.toggleFontItalicItem1.Name = "toggleFontItalicItem1";
 			this.toggleFontItalicItem1.ShowItemShortcut = DevExpress.Utils.DefaultBoolean.True;
 			// 
 			// toggleFontStrikeoutItem1
 			// 
 			this.toggleFontStrikeoutItem1.Enabled = false;
 			this.toggleFontStrikeoutItem1.Id = 52;
 			this.toggleFontStrikeoutItem1.Name = "toggleFontStrikeoutItem1";
 			// 
 			// barButtonGroup3
 			// 
 			this.barButtonGroup3.Id = 35;
 			this.barButtonGroup3.ItemLinks.Add(this.changeTextCaseItem1);
 			this.barButtonGroup3.ItemLinks.Add(this.clearFormattingItem1);
 			this.barButtonGroup3.Name = "barButtonGroup3";
 			this.barButtonGroup3.Tag = "{DF8C5334-EDE3-47c9-A42C-FE9A9247E180}";
 			// 
 			// changeTextCaseItem1
 			// 
 			this.changeTextCaseItem1.Enabled = false;
 			this.changeTextCaseItem1.Id = 58;
 			this.changeTextCaseItem1.LinksPersistInfo.AddRange(new DevExpress.XtraBars.LinkPersistInfo[] { new DevExpress.XtraBars.LinkPersistInfo(this.makeTextUpperCaseItem1), new DevExpress.XtraBars.LinkPersistInfo(this.makeTextLowerCaseItem1), new DevExpress.XtraBars.LinkPersistInfo(this.capitalizeEachWordCaseItem1), new DevExpress.XtraBars.LinkPersistInfo(this.toggleTextCaseItem1) });
 			this.changeTextCaseItem1.Name = "changeTextCaseItem1";
 			// 
 			// makeTextUpperCaseItem1
 			// 
 			this.makeTextUpperCaseItem1.Enabled = false;
 			this.makeTextUpperCaseItem1.Id = 59;
 			this.makeTextUpperCaseItem1.Name = "makeTextUpperCaseItem1";
 			// 
 			// makeTextLowerCaseItem1
 			// 
 			this.makeTextLowerCaseItem1.Enabled = false;
 			this.makeTextLowerCaseItem1.Id = 60;
 			this.makeTextLowerCaseItem1.Name = "makeTextLowerCaseItem1";
 			// 
 			// capitalizeEachWordCaseItem1
 			// 
 			this.capitalizeEachWordCaseItem1.Enabled = false;
 			this.capitalizeEachWordCaseItem1.Id = 61;
 			this.capitalizeEachWordCaseItem1.Name = "capitalizeEachWordCaseItem1";
 			// 
 			// toggleTextCaseItem1
 			// 
 			this.toggleTextCaseItem1.Enabled = false;
 			this.toggleTextCaseItem1.Id = 62;
 			this.toggleTextCaseItem1.Name = "toggleTextCaseItem1";
 			// 
 			// clearFormattingItem1
 			// 
 			this.clearFormattingItem1.Enabled = false;
 			this.clearFormattingItem1.Id = 63;
 			this.clearFormattingItem1.Name = "clearFormattingItem1";
 			// 
 			// barButtonGroup4
 			// 
 			this.barButtonGroup4.Id = 36;
 			this.barButtonGroup4.ItemLinks.Add(this.toggleBulletedListItem1);
 			this.barButtonGroup4.ItemLinks.Add(this.toggleNumberingListItem1);
 			this.barButtonGroup4.Name = "barButtonGroup4";
 			this.barButtonGroup4.Tag = "{0B3A7A43-3079-4ce0-83A8-3789F5F6DC9F}";
 			// 
 			// toggleBulletedListItem1
 			// 
 			this.toggleBulletedListItem1.Enabled = false;
 			this.toggleBulletedListItem1.Id = 64;
 			this.toggleBulletedListItem1.Name = "toggleBulletedListItem1";
 			// 
 			// toggleNumberingListItem1
 			// 
 			this.toggleNumberingListItem1.Enabled = false;
 			this.toggleNumberingListItem1.Id = 65;
 			this.toggleNumberingListItem1.Name = "toggleNumberingListItem1";
 			// 
 			// toggleMultiLevelListItem1
 			// 
 			this.toggleMultiLevelListItem1.Enabled = false;
 			this.toggleMultiLevelListItem1.Id = 66;
 			this.toggleMultiLevelListItem1.Name = "toggleMultiLevelListItem1";
 			// 
 			// barButtonGroup5
 			// 
 			this.barButtonGroup5.Id = 37;
 			this.barButtonGroup5.ItemLinks.Add(this.decreaseIndentItem1);
 			this.barButtonGroup5.ItemLinks.Add(this.increaseIndentItem1);
 			this.barButtonGroup5.ItemLinks.Add(this.toggleShowWhitespaceItem1);
 			this.barButtonGroup5.Name = "barButtonGroup5";
 			this.barButtonGroup5.Tag = "{4747D5AB-2BEB-4ea6-9A1D-8E4FB36F1B40}";
 			// 
 			// decreaseIndentItem1
 			// 
 			this.decreaseIndentItem1.Enabled = false;
 			this.decreaseIndentItem1.Id = 67;
 			this.decreaseIndentItem1.Name = "decreaseIndentItem1";
 			// 
 			// increaseIndentItem1
 			// 
 			this.increaseIndentItem1.Enabled = false;
 			this.increaseIndentItem1.Id = 68;
 			this.increaseIndentItem1.Name = "increaseIndentItem1";
 			// 
 			// toggleShowWhitespaceItem1
 			// 
 			this.toggleShowWhitespaceItem1.Enabled = false;
 			this.toggleShowWhitespaceItem1.Id = 87;
 			this.toggleShowWhitespaceItem1.Name = "toggleShowWhitespaceItem1";
 			// 
 			// galleryChangeStyleItem1
 			// 
 			this.galleryChangeStyleItem1.Enabled = false;
 			this.galleryChangeStyleItem1.Gallery.ColumnCount = 10;
 			this.galleryChangeStyleItem1.Gallery.Groups.AddRange(new DevExpress.XtraBars.Ribbon.GalleryItemGroup[] { galleryItemGroup2 });
 			this.galleryChangeStyleItem1.Gallery.ImageSize = new System.Drawing.Size(65, 46);
 			this.galleryChangeStyleItem1.Id = 98;
 			this.galleryChangeStyleItem1.Name = "galleryChangeStyleItem1";
 			// 
 			// findItem1
 			// 
 			this.findItem1.Enabled = false;
 			this.findItem1.Id = 99;
 			this.findItem1.Name = "findItem1";
 			// 
 			// replaceItem1
 			// 
 			this.replaceItem1.Enabled = false;
 			this.replaceItem1.Id = 100;
 			this.replaceItem1.Name = "replaceItem1";
 			// 
 			// insertHyperlinkItem1
 			// 
 			this.insertHyperlinkItem1.Enabled = false;
 			this.insertHyperlinkItem1.Id = 105;
 			this.insertHyperlinkItem1.Name = "insertHyperlinkItem1";
 			// 
 			// insertSymbolItem1
 			// 
 			this.insertSymbolItem1.Enabled = false;
 			this.insertSymbolItem1.Id = 111;
 			this.insertSymbolItem1.Name = "insertSymbolItem1";
 			// 
 			// zoomOutItem1
 			// 
 			this.zoomOutItem1.Enabled = false;
 			this.zoomOutItem1.Id = 117;
 			this.zoomOutItem1.Name = "zoomOutItem1";
 			// 
 			// zoomInItem1
 			// 
 			this.zoomInItem1.Enabled = false;
 			this.zoomInItem1.Id = 118;
 			this.zoomInItem1.Name = "zoomInItem1";
 			// 
 			// barEditItemZoom
 			// 
 			this.barEditItemZoom.Alignment = DevExpress.XtraBars.BarItemLinkAlignment.Right;
 			this.barEditItemZoom.Edit = this.repositoryItemZoomTrackBar1;
 			this.barEditItemZoom.EditValue = 100;
 			this.barEditItemZoom.EditWidth = 150;
 			this.barEditItemZoom.Id = 119;
 			this.barEditItemZoom.Name = "barEditItemZoom";
 			this.barEditItemZoom.Visibility = DevExpress.XtraBars.BarItemVisibility.Never;
 			this.barEditItemZoom.EditValueChanged += new System.EventHandler(this.barEditItemZoom_EditValueChanged);
 			// 
 			// repositoryItemZoomTrackBar1
 			// 
 			this.repositoryItemZoomTrackBar1.AllowUseMiddleValue = true;
 			this.repositoryItemZoomTrackBar1.LargeChange = 50;
 			this.repositoryItemZoomTrackBar1.Maximum = 500;
 			this.repositoryItemZoomTrackBar1.Middle = 100;
 			this.repositoryItemZoomTrackBar1.Minimum = 10;
 			this.repositoryItemZoomTrackBar1.Name = "repositoryItemZoomTrackBar1";
 			this.repositoryItemZoomTrackBar1.SmallChange = 10;
 			this.repositoryItemZoomTrackBar1.SnapToMiddle = 2;
 			// 
 			// barButtonItemSendAsPdf
 			// 
 			this.barButtonItemSendAsPdf.Caption = "MENU_ITEM_SEND_AS_PDF";
 			this.barButtonItemSendAsPdf.DropDownControl = this.popupMenuSendAsPdf;
 			this.barButtonItemSendAsPdf.Id = 120;
 			this.barButtonItemSendAsPdf.Name = "barButtonItemSendAsPdf";
 			this.barButtonItemSendAsPdf.RibbonStyle = DevExpress.XtraBars.Ribbon.RibbonItemStyles.Large;
 			// 
 			// popupMenuSendAsPdf
 			// 
 			this.popupMenuSendAsPdf.Name = "popupMenuSendAsPdf";
 			this.popupMenuSendAsPdf.Ribbon = this.RibbonControl;
 			// 
 			// undoItem1
 			// 
 			this.undoItem1.Enabled = false;
 			this.undoItem1.Id = 121;
 			this.undoItem1.Name = "undoItem1";
 			// 
 			// redoItem1
 			// 
 			this.redoItem1.Enabled = false;
 			this.redoItem1.Id = 122;
 			this.redoItem1.Name = "redoItem1";
 			// 
 			// printItem1
 			// 
 			this.printItem1.Enabled = false;
 			this.printItem1.Id = 128;
 			this.printItem1.Name = "printItem1";
 			// 
 			// printPreviewItem1
 			// 
 			this.printPreviewItem1.Enabled = false;
 			this.printPreviewItem1.Id = 129;
 			this.printPreviewItem1.Name = "printPreviewItem1";
 			// 
 			// LargeImageCollection
 			// 
 			this.LargeImageCollection.ImageSize = new System.Drawing.Size(32, 32);
 			this.LargeImageCollection.ImageStream = ((DevExpress.Utils.ImageCollectionStreamer)(resources.GetObject("LargeImageCollection.ImageStream")));
 			this.LargeImageCollection.TransparentColor = System.Drawing.Color.Magenta;
 			// 
 			// ribbonPageCategoryEdit
 			// 
 			this.ribbonPageCategoryEdit.Name = "ribbonPageCategoryEdit";
 			this.ribbonPageCategoryEdit.Pages.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPage[] { this.richEditRibbonPage });
 			this.ribbonPageCategoryEdit.Text = "Formatting";
 			this.ribbonPageCategoryEdit.Visible = false;
 			// 
 			// richEditRibbonPage
 			// 
 			this.richEditRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] { this.commonRibbonPageGroup1, this.ribbonPageGroup1, this.clipboardRibbonPageGroup1, this.fontRibbonPageGroup1, this.paragraphRibbonPageGroup1, this.stylesRibbonPageGroup1, this.editingRibbonPageGroup1, this.insertRibbonPageGroup1, this.zoomRibbonPageGroup1 });
 			this.richEditRibbonPage.Name = "richEditRibbonPage";
 			reduceOperation1.Behavior = DevExpress.XtraBars.Ribbon.ReduceOperationBehavior.UntilAvailable;
 			reduceOperation1.GroupName = null;
 			reduceOperation1.ItemLinkIndex = 0;
 			reduceOperation1.ItemLinksCount = 0;
 			reduceOperation1.Operation = DevExpress.XtraBars.Ribbon.ReduceOperationType.LargeButtons;
 			this.richEditRibbonPage.ReduceOperations.Add(reduceOperation1);
 			this.richEditRibbonPage.Text = "Formatting";
 			this.richEditRibbonPage.Visible = false;
 			// 
 			// commonRibbonPageGroup1
 			// 
 			this.commonRibbonPageGroup1.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
 			this.commonRibbonPageGroup1.ItemLinks.Add(this.undoItem1);
 			this.commonRibbonPageGroup1.ItemLinks.Add(this.redoItem1);
 			this.commonRibbonPageGroup1.Name = "commonRibbonPageGroup1";
 			// 
 			// ribbonPageGroup1
 			// 
 			this.ribbonPageGroup1.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
 			this.ribbonPageGroup1.ItemLinks.Add(this.printItem1);
 			this.ribbonPageGroup1.ItemLinks.Add(this.printPreviewItem1);
 			this.ribbonPageGroup1.Name = "ribbonPageGroup1";
 			// 
 			// clipboardRibbonPageGroup1
 			// 
 			this.clipboardRibbonPageGroup1.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
 			this.clipboardRibbonPageGroup1.ItemLinks.Add(this.pasteItem1);
 			this.clipboardRibbonPageGroup1.ItemLinks.Add(this.cutItem1);
 			this.clipboardRibbonPageGroup1.ItemLinks.Add(this.copyItem1);
 			this.clipboardRibbonPageGroup1.Name = "clipboardRibbonPageGroup1";
 			// 
 			// fontRibbonPageGroup1
 			// 
 			this.fontRibbonPageGroup1.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
 			this.fontRibbonPageGroup1.ItemLinks.Add(this.barButtonGroup2);
 			this.fontRibbonPageGroup1.ItemLinks.Add(this.barButtonGroup3);
 			this.fontRibbonPageGroup1.Name = "fontRibbonPageGroup1";
 			// 
 			// paragraphRibbonPageGroup1
 			// 
 			this.paragraphRibbonPageGroup1.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
 			this.paragraphRibbonPageGroup1.ItemLinks.Add(this.barButtonGroup4);
 			this.paragraphRibbonPageGroup1.ItemLinks.Add(this.barButtonGroup5);
 			this.paragraphRibbonPageGroup1.Name = "paragraphRibbonPageGroup1";
 			// 
 			// stylesRibbonPageGroup1
 			// 
 			this.stylesRibbonPageGroup1.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
 			this.stylesRibbonPageGroup1.ImageOptions.Image = ((System.Drawing.Image)(resources.GetObject("stylesRibbonPageGroup1.ImageOptions.Image")));
 			this.stylesRibbonPageGroup1.ItemLinks.Add(this.galleryChangeStyleItem1);
 			this.stylesRibbonPageGroup1.Name = "stylesRibbonPageGroup1";
 			// 
 			// editingRibbonPageGroup1
 			// 
 			this.editingRibbonPageGroup1.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
 			this.editingRibbonPageGroup1.ItemLinks.Add(this.findItem1);
 			this.editingRibbonPageGroup1.ItemLinks.Add(this.replaceItem1);
 			this.editingRibbonPageGroup1.Name = "editingRibbonPageGroup1";
 			// 
 			// insertRibbonPageGroup1
 			// 
 			this.insertRibbonPageGroup1.AllowTextClipping = false;
 			this.insertRibbonPageGroup1.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
 			this.insertRibbonPageGroup1.ItemLinks.Add(this.insertHyperlinkItem1);
 			this.insertRibbonPageGroup1.ItemLinks.Add(this.insertSymbolItem1);
 			this.insertRibbonPageGroup1.Name = "insertRibbonPageGroup1";
 			// 
 			// zoomRibbonPageGroup1
 			// 
 			this.zoomRibbonPageGroup1.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
 			this.zoomRibbonPageGroup1.ItemLinks.Add(this.zoomOutItem1);
 			this.zoomRibbonPageGroup1.ItemLinks.Add(this.zoomInItem1);
 			this.zoomRibbonPageGroup1.Name = "zoomRibbonPageGroup1";
 			// 
 			// ModuleRibbonPage
 			// 
 			this.ModuleRibbonPage.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] { this.ActionsRibbonGroup, this.RelationsRibbonGroup, this.GdprRibbonGroup, this.ShowRibbonGroup, this.OtherRibbonGroup, this.ShareRibbonGroup, this.ExportRibbonGroup });
 			this.ModuleRibbonPage.Name = "ModuleRibbonPage";
 			this.ModuleRibbonPage.Text = "ModuleRibbonPage";
 			// 
 			// ActionsRibbonGroup
 			// 
 			this.ActionsRibbonGroup.AllowTextClipping = false;
 			this.ActionsRibbonGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
 			this.ActionsRibbonGroup.ItemLinks.Add(this.barButtonItemSaveAndClose);
 			this.ActionsRibbonGroup.ItemLinks.Add(this.barButtonSave);
 			this.ActionsRibbonGroup.ItemLinks.Add(this.barButtonDelete);
 			this.ActionsRibbonGroup.Name = "ActionsRibbonGroup";
 			this.ActionsRibbonGroup.State = DevExpress.XtraBars.Ribbon.RibbonPageGroupState.Expanded;
 			this.ActionsRibbonGroup.Text = "MG_Actions";
 			// 
 			// RelationsRibbonGroup
 			// 
 			this.RelationsRibbonGroup.AllowTextClipping = false;
 			this.RelationsRibbonGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
 			this.RelationsRibbonGroup.ItemLinks.Add(this.barButtonItemAddNewRelation);
 			this.RelationsRibbonGroup.ItemLinks.Add(this.barButtonItemAddExistRelation);
 			this.RelationsRibbonGroup.Name = "RelationsRibbonGroup";
 			this.RelationsRibbonGroup.State = DevExpress.XtraBars.Ribbon.RibbonPageGroupState.Expanded;
 			this.RelationsRibbonGroup.Text = "MG_Relations";
 			// 
 			// GdprRibbonGroup
 			// 
 			this.GdprRibbonGroup.AllowTextClipping = false;
 			this.GdprRibbonGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
 			this.GdprRibbonGroup.ItemLinks.Add(this.barButtonItemGdpr);
 			this.GdprRibbonGroup.Name = "GdprRibbonGroup";
 			this.GdprRibbonGroup.State = DevExpress.XtraBars.Ribbon.RibbonPageGroupState.Expanded;
 			this.GdprRibbonGroup.Text = "MG_GDPR";
 			this.GdprRibbonGroup.Visible = false;
 			// 
 			// ShowRibbonGroup
 			// 
 			this.ShowRibbonGroup.AllowTextClipping = false;
 			this.ShowRibbonGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
 			this.ShowRibbonGroup.ItemLinks.Add(this.barButtonGeneral);
 			this.ShowRibbonGroup.ItemLinks.Add(this.barButtonCustomFields);
 			this.ShowRibbonGroup.ItemLinks.Add(this.barButtonHistory);
 			this.ShowRibbonGroup.Name = "ShowRibbonGroup";
 			this.ShowRibbonGroup.State = DevExpress.XtraBars.Ribbon.RibbonPageGroupState.Expanded;
 			this.ShowRibbonGroup.Text = "MG_Show";
 			// 
 			// OtherRibbonGroup
 			// 
 			this.OtherRibbonGroup.AllowTextClipping = false;
 			this.OtherRibbonGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
 			this.OtherRibbonGroup.ItemLinks.Add(this.barButtonCategorize);
 			this.OtherRibbonGroup.ItemLinks.Add(this.barButtonPrivateItem);
 			this.OtherRibbonGroup.ItemLinks.Add(this.barButtonItemRefresh);
 			this.OtherRibbonGroup.Name = "OtherRibbonGroup";
 			this.OtherRibbonGroup.State = DevExpress.XtraBars.Ribbon.RibbonPageGroupState.Expanded;
 			this.OtherRibbonGroup.Text = "MG_Other";
 			// 
 			// ShareRibbonGroup
 			// 
 			this.ShareRibbonGroup.AllowTextClipping = false;
 			this.ShareRibbonGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
 			this.ShareRibbonGroup.ItemLinks.Add(this.barButtonItemSendAsPdf);
 			this.ShareRibbonGroup.Name = "ShareRibbonGroup";
 			this.ShareRibbonGroup.State = DevExpress.XtraBars.Ribbon.RibbonPageGroupState.Expanded;
 			this.ShareRibbonGroup.Text = "MG_Share";
 			// 
 			// ExportRibbonGroup
 			// 
 			this.ExportRibbonGroup.AllowTextClipping = false;
 			this.ExportRibbonGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
 			this.ExportRibbonGroup.ItemLinks.Add(this.barButtonItemExportToWord);
 			this.ExportRibbonGroup.ItemLinks.Add(this.barButtonItemReports);
 			this.ExportRibbonGroup.ItemLinks.Add(this.barButtonItemPrint);
 			this.ExportRibbonGroup.Name = "ExportRibbonGroup";
 			this.ExportRibbonGroup.State = DevExpress.XtraBars.Ribbon.RibbonPageGroupState.Expanded;
 			this.ExportRibbonGroup.Text = "MG_Export";
 			// 
 			// FormDesigner
 			// 
 			this.FormDesigner.Groups.AddRange(new DevExpress.XtraBars.Ribbon.RibbonPageGroup[] { this.DesignPageGroup });
 			this.FormDesigner.Name = "FormDesigner";
 			this.FormDesigner.Text = "FormDesigner";
 			this.FormDesigner.Visible = false;
 			// 
 			// DesignPageGroup
 			// 
 			this.DesignPageGroup.CaptionButtonVisible = DevExpress.Utils.DefaultBoolean.False;
 			this.DesignPageGroup.ItemLinks.Add(this.barButtonDesignForm);
 			this.DesignPageGroup.ItemLinks.Add(this.barButtonLayoutSave, true);
 			this.DesignPageGroup.ItemLinks.Add(this.barButtonLayoutSetAsActive);
 			this.DesignPageGroup.ItemLinks.Add(this.barButtonLayoutResetToDefault, true);
 			this.DesignPageGroup.ItemLinks.Add(this.barButtonLayoutUndo);
 			this.DesignPageGroup.ItemLinks.Add(this.barButtonLayoutRedo);
 			this.DesignPageGroup.ItemLinks.Add(this.barButtonQuitDesign);
 			this.DesignPageGroup.Name = "DesignPageGroup";
 			this.DesignPageGroup.Text = "DesignPageGroup";
 			// 
 			// RibbonStatusBar
 			// 
 			this.RibbonStatusBar.Location = new System.Drawing.Point(0, 404);
 			this.RibbonStatusBar.Name = "RibbonStatusBar";
 			this.RibbonStatusBar.Ribbon = this.RibbonControl;
 			this.RibbonStatusBar.Size = new System.Drawing.Size(1275, 24);
 			// 
 			// pnlCustomFields
 			// 
 			this.pnlCustomFields.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
 			this.pnlCustomFields.Controls.Add(this.customFieldsControl);
 			this.pnlCustomFields.Dock = System.Windows.Forms.DockStyle.Fill;
 			this.pnlCustomFields.Location = new System.Drawing.Point(0, 158);
 			this.pnlCustomFields.Name = "pnlCustomFields";
 			this.pnlCustomFields.Size = new System.Drawing.Size(1275, 246);
 			this.pnlCustomFields.TabIndex = 11;
 			this.pnlCustomFields.Visible = false;
 			// 
 			// customFieldsControl
 			// 
 			this.customFieldsControl.Appearance.BackColor = System.Drawing.Color.Transparent;
 			this.customFieldsControl.Appearance.Options.UseBackColor = true;
 			this.customFieldsControl.Dock = System.Windows.Forms.DockStyle.Fill;
 			this.customFieldsControl.Location = new System.Drawing.Point(0, 0);
 			this.customFieldsControl.Name = "customFieldsControl";
 			this.customFieldsControl.Size = new System.Drawing.Size(1275, 246);
 			this.customFieldsControl.TabIndex = 1;
 			// 
 			// pnlHistory
 			// 
 			this.pnlHistory.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
 			this.pnlHistory.Controls.Add(this.btnExport);
 			this.pnlHistory.Dock = System.Windows.Forms.DockStyle.Fill;
 			this.pnlHistory.Location = new System.Drawing.Point(0, 158);
 			this.pnlHistory.Name = "pnlHistory";
 			this.pnlHistory.Size = new System.Drawing.Size(1275, 246);
 			this.pnlHistory.TabIndex = 18;
 			this.pnlHistory.Visible = false;
 			this.pnlHistory.VisibleChanged += new System.EventHandler(this.OnPanelHistoryVisibleChanged);
 			// 
 			// btnExport
 			// 
 			this.btnExport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
 			this.btnExport.Location = new System.Drawing.Point(12, 217);
 			this.btnExport.Name = "btnExport";
 			this.btnExport.Size = new System.Drawing.Size(150, 23);
 			this.btnExport.TabIndex = 4;
 			this.btnExport.Text = "ExportToExcel";
 			this.btnExport.Translate = "ExportToExcel";
 			this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
 			// 
 			// infoPanel
 			// 
 			this.infoPanel.AutoSize = true;
 			this.infoPanel.Controls.Add(this.btnCloseInfo);
 			this.infoPanel.Controls.Add(this.lblInfo);
 			this.infoPanel.Dock = System.Windows.Forms.DockStyle.Top;
 			this.infoPanel.Location = new System.Drawing.Point(0, 158);
 			this.infoPanel.Name = "infoPanel";
 			this.infoPanel.Size = new System.Drawing.Size(1275, 29);
 			this.infoPanel.TabIndex = 5;
 			this.infoPanel.Visible = false;
 			// 
 			// btnCloseInfo
 			// 
 			this.btnCloseInfo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
 			this.btnCloseInfo.Location = new System.Drawing.Point(1249, 2);
 			this.btnCloseInfo.Margin = new System.Windows.Forms.Padding(0);
 			this.btnCloseInfo.Name = "btnCloseInfo";
 			this.btnCloseInfo.Size = new System.Drawing.Size(23, 23);
 			this.btnCloseInfo.TabIndex = 1;
 			this.btnCloseInfo.Click += new System.EventHandler(this.btnCloseInfo_Click);
 			// 
 			// lblInfo
 			// 
 			this.lblInfo.AllowHtmlString = true;
 			this.lblInfo.Location = new System.Drawing.Point(5, 7);
 			this.lblInfo.Name = "lblInfo";
 			this.lblInfo.Size = new System.Drawing.Size(0, 13);
 			this.lblInfo.TabIndex = 0;
 			// 
 			// richEditBarController
 			// 
 			this.richEditBarController.BarItems.Add(this.pasteItem1);
 			this.richEditBarController.BarItems.Add(this.cutItem1);
 			this.richEditBarController.BarItems.Add(this.copyItem1);
 			this.richEditBarController.BarItems.Add(this.toggleFontBoldItem1);
 			this.richEditBarController.BarItems.Add(this.toggleFontItalicItem1);
 			this.richEditBarController.BarItems.Add(this.toggleFontStrikeoutItem1);
 			this.richEditBarController.BarItems.Add(this.makeTextUpperCaseItem1);
 			this.richEditBarController.BarItems.Add(this.makeTextLowerCaseItem1);
 			this.richEditBarController.BarItems.Add(this.capitalizeEachWordCaseItem1);
 			this.richEditBarController.BarItems.Add(this.toggleTextCaseItem1);
 			this.richEditBarController.BarItems.Add(this.changeTextCaseItem1);
 			this.richEditBarController.BarItems.Add(this.clearFormattingItem1);
 			this.richEditBarController.BarItems.Add(this.toggleBulletedListItem1);
 			this.richEditBarController.BarItems.Add(this.toggleNumberingListItem1);
 			this.richEditBarController.BarItems.Add(this.toggleMultiLevelListItem1);
 			this.richEditBarController.BarItems.Add(this.decreaseIndentItem1);
 			this.richEditBarController.BarItems.Add(this.increaseIndentItem1);
 			this.richEditBarController.BarItems.Add(this.toggleShowWhitespaceItem1);
 			this.richEditBarController.BarItems.Add(this.galleryChangeStyleItem1);
 			this.richEditBarController.BarItems.Add(this.findItem1);
 			this.richEditBarController.BarItems.Add(this.replaceItem1);
 			this.richEditBarController.BarItems.Add(this.insertHyperlinkItem1);
 			this.richEditBarController.BarItems.Add(this.insertSymbolItem1);
 			this.richEditBarController.BarItems.Add(this.zoomOutItem1);
 			this.richEditBarController.BarItems.Add(this.zoomInItem1);
 			this.richEditBarController.BarItems.Add(this.undoItem1);
 			this.richEditBarController.BarItems.Add(this.redoItem1);
 			this.richEditBarController.BarItems.Add(this.printItem1);
 			this.richEditBarController.BarItems.Add(this.printPreviewItem1);
 			// 
 			// OutlookForm
 			// 
 			this.AllowDrop = true;
 			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
 			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
 			this.ClientSize = new System.Drawing.Size(1275, 428);
 			this.Controls.Add(this.infoPanel);
 			this.Controls.Add(this.pnlHistory);
 			this.Controls.Add(this.pnlCustomFields);
 			this.Controls.Add(this.RibbonStatusBar);
 			this.Controls.Add(this.RibbonControl);
 			this.KeyPreview = true;
 			this.Name = "OutlookForm";
 			this.Ribbon = this.RibbonControl;
 			this.StatusBar = this.RibbonStatusBar;
 			this.Text = "OutlookForm";
 			this.DragDrop += new System.Windows.Forms.DragEventHandler(this.OnDragDrop);
 			this.DragOver += new System.Windows.Forms.DragEventHandler(this.OnDragOver);
 			((System.ComponentModel.ISupportInitialize)(this.barAndDockingController)).EndInit();
 			((System.ComponentModel.ISupportInitialize)(this.RibbonControl)).EndInit();
 			((System.ComponentModel.ISupportInitialize)(this.ApplicationMenu)).EndInit();
 			((System.ComponentModel.ISupportInitialize)(this.repositoryItemToggleSwitch)).EndInit();
 			((System.ComponentModel.ISupportInitialize)(this.ImageCollection)).EndInit();
 			((System.ComponentModel.ISupportInitialize)(this.popupMenuAddExistRelation)).EndInit();
 			((System.ComponentModel.ISupportInitialize)(this.popupMenuAddNewRelation)).EndInit();
 			((System.ComponentModel.ISupportInitialize)(this.popupMenuExportToWord)).EndInit();
 			((System.ComponentModel.ISupportInitialize)(this.popupMenuReports)).EndInit();
 			((System.ComponentModel.ISupportInitialize)(this.popupMenuDesignForm)).EndInit();
 			((System.ComponentModel.ISupportInitialize)(this.popupMenuCategorize)).EndInit();
 			((System.ComponentModel.ISupportInitialize)(this.repositoryItemZoomTrackBar1)).EndInit();
 			((System.ComponentModel.ISupportInitialize)(this.popupMenuSendAsPdf)).EndInit();
 			((System.ComponentModel.ISupportInitialize)(this.LargeImageCollection)).EndInit();
 			((System.ComponentModel.ISupportInitialize)(this.pnlCustomFields)).EndInit();
 			this.pnlCustomFields.ResumeLayout(false);
 			((System.ComponentModel.ISupportInitialize)(this.pnlHistory)).EndInit();
 			this.pnlHistory.ResumeLayout(false);
 			((System.ComponentModel.ISupportInitialize)(this.infoPanel)).EndInit();
 			this.infoPanel.ResumeLayout(false);
 			this.infoPanel.PerformLayout();
 			((System.ComponentModel.ISupportInitialize)(this.richEditBarController)).EndInit();
 			this.ResumeLayout(false);
 			this.PerformLayout();
 		}
 	}
}
