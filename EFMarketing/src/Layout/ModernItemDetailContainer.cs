/*
 * Builds a marketing campaign detail panel with campaign-specific header commands, and shows or
 * hides an email-statistics column depending on the selected item type. The base class requests
 * extra header commands through GetAdditionalHeaderCommands. Each button builder subscribes to
 * form or item-type events and then applies its state once, so the starting state matches the
 * current data. A nested descriptor sets the marketing list button caption from the number of rows
 * in the MarketingList relation tab. Column widths are recomputed when the item type or control
 * visibility changes, but only while CurrentLayoutGuid is Guid.Empty.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Common.Lang;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Layout;
using jalsaRen.Core.GUI.Lang;
using jalsaRen.Core.GUI.WPF;
using jalsaRen.Core.GUI.WPF.Forms;
using jalsaRen.Core.GUI.WPF.Forms.Models.HeaderObjectsDescriptors;
using jalsaRen.Core.GUI.WPF.Forms.Models.MenuItemDescriptors;
using jalsaRen.Core.GUI.WPF.Interfaces;
using jalsaRen.Core.Licence.Enumerations;

namespace EFMarketing.Layout
{
  public class ModernItemDetailContainer : ItemDetailContainerBase
  {
    #region classes

    /// <summary>
    /// Header button whose caption switches between the edit and create resource keys, depending on
    /// whether any related marketing list rows exist. Clicking it opens the marketing list dialog,
    /// but only after the item exists.
    /// </summary>
    private class EditMarketingListHeaderButtonDescriptor : HeaderButtonDescriptor
    {
      #region constants

      private const string EDIT_MARKETING_LIST = "EDIT_MARKETING_LIST";
      private const string CREATE_MARKETING_LIST = "CREATE_MARKETING_LIST";

      #endregion

      #region fields

      private readonly ModernItemDetailContainer _modernItemDetailContainer;
      private IRelationGridTabPage _marketingListRelationGridTabDescriptor;

      #endregion

      #region constructor

      /// <summary>
      /// Throws InvalidOperationException unless the parent form is an ItemDetailWindow. This is
      /// because its RefreshWindowControlsStatus event is the hook that refreshes the caption when
      /// a list is assigned or shown.
      /// </summary>
      internal EditMarketingListHeaderButtonDescriptor(ModernItemDetailContainer modernItemDetailContainer) : base((string)null, "MarketingList")
      {
        _modernItemDetailContainer = modernItemDetailContainer;
        //subscribe to recalculate caption when marketing list is assigned or unsassigned (existing marketing list is shown or created marketing list is shown)
        var itemDetailWindow = modernItemDetailContainer.ParentItemDetailForm as ItemDetailWindow;
        if (itemDetailWindow == null) throw new System.InvalidOperationException("ParentItemDetailForm is expected to be ItemDetailWindow object");
        itemDetailWindow.RefreshWindowControlsStatus += () => InvalidateCaption();
      }
      #endregion

      #region properties

      /// <summary>
      /// Resolved lazily and cached, so the RecordsCountChanged subscription is made once. If
      /// resolution throws, nothing is cached and the next access tries again.
      /// </summary>
      private IRelationGridTabPage MarketingListRelationsGridTabDescriptor => _marketingListRelationGridTabDescriptor ?? (_marketingListRelationGridTabDescriptor = GetMarketingListRelationGridTabDescriptor());
      #endregion

      #region methods      

      protected override string GetCaption()
      {
        return this.GetResourceString(GetCaptionResourceString(MarketingListRelationsGridTabDescriptor.RecordsCount));
      }

      protected override void InvokeButtomClickActionCore()
      {
        // Stops silently when CheckItemCreated returns false, so the dialog is never opened for an
        // item that does not exist yet.
        if (!_modernItemDetailContainer.ParentItemDetailForm.CheckItemCreated()) return;
        _modernItemDetailContainer.ShowMarketingListDialog();
      }

      private string GetCaptionResourceString(int marketingListCount)
      {
        // Any positive count selects the edit key, for example 3 rows gives EDIT_MARKETING_LIST.
        // Zero gives CREATE_MARKETING_LIST.
        return marketingListCount > 0 ? EDIT_MARKETING_LIST : CREATE_MARKETING_LIST;
      }

      private IRelationGridTabPage GetMarketingListRelationGridTabDescriptor()
      {
        // The predicate skips null tabs and matches only the tab whose TableName is
        // "MarketingList". If no tab matches, the next line throws.
        var marketingListRelationGridTabDescriptor = _modernItemDetailContainer.ParentItemDetailForm.RelationsControl.GetRelationGridTabDescriptor(x => x != null && x.TableName == "MarketingList");
        if (marketingListRelationGridTabDescriptor == null) throw new InvalidOperationException("Could not obtain marketing list relation grid tab descriptor");
        // Keeps the caption in step when rows are added to or removed from the relation grid.
        marketingListRelationGridTabDescriptor.RecordsCountChanged += OnRelatedMarketingListRecordsCountChanged;
        return marketingListRelationGridTabDescriptor;
      }

      private void OnRelatedMarketingListRecordsCountChanged(object sender, EventArgs e)
      {
        InvalidateCaption();
      }
      #endregion
    }

    #endregion

    public ModernItemDetailContainer()
    {
      InitializeComponent();

      // Recomputes the statistics column layout whenever the base reports a change in control
      // visibility.
      ControlsVisibilityChanged += OnControlsVisibilityChanged;
    }

    protected override bool InitializeOnParentFormAssignment => false;

    public override jalsaRenOutlookFormLayoutControl LayoutControl => layoutControl;

    /// <summary>
    /// Iterator method, so each builder and its event subscriptions run only as the caller
    /// enumerates. Each enumeration creates new descriptors and adds new handlers. Items come in
    /// this order: the marketing list button (only when the MarketingList module is accessible),
    /// mail merge, bulk email, statistics, then the two print menu items.
    /// </summary>
    protected override IEnumerable<IHeaderObjectDescriptor> GetAdditionalHeaderCommands()
    {
      //ak je marketing list modul dostupny pridaj button
      if (PermissionsManager.IsModuleAccessible("MarketingList", false)) yield return CreateEditMarketingListHeaderButtonDescriptor();
      yield return CreateStartMailMergeButtonDescriptor();
      yield return CreateSendBulkEmailButtonDescriptor();
      yield return CreateCheckMarketingResultsButtonDescriptor();

      var modernItemDetailContainerAssembly = typeof(ModernItemDetailContainer).Assembly;
      yield return new MenuItemDescriptor("PRINT_LABELS", null, PrintLabels, null, modernItemDetailContainerAssembly, Functionality.PrintLabels);
      yield return new MenuItemDescriptor("PRINT_ENVELOPES", null, PrintEnvelopes, null, modernItemDetailContainerAssembly, Functionality.PrintEnvelopes);
    }

    private EditMarketingListHeaderButtonDescriptor CreateEditMarketingListHeaderButtonDescriptor()
    {
      var editMarketingListHeaderButtonDescriptor = new EditMarketingListHeaderButtonDescriptor(this);
      // The event covers later changes to the created state. The direct call that follows sets the
      // initial Enabled value.
      ParentItemDetailForm.DataItemCreatedChanged += (sender, e) => UpdateEditMarketingListHeaderButtonEnabledStatus();
      UpdateEditMarketingListHeaderButtonEnabledStatus();
      return editMarketingListHeaderButtonDescriptor;


      void UpdateEditMarketingListHeaderButtonEnabledStatus()
      {
        editMarketingListHeaderButtonDescriptor.Enabled = IsEditationOfMarketingListEnabled();
      }
    }

    private HeaderButtonDescriptor CreateStartMailMergeButtonDescriptor()
    {
      // Mail merge is visible only for non-email campaigns. Its visibility is re-evaluated
      // whenever the item type editor value changes.
      var startMailMergeButtonDescriptor = new HeaderButtonDescriptor(MailMerge, "START_MAIL_MERGE", "SendMail", "START_MAIL_MERGE_TOOLTIP", typeof(ModernItemDetailContainer).Assembly, restrictedByFunctionality: Functionality.WordEmailMerge);
      ItemTypeControl.EditValueChanged += (sender, e) => UpdateStartMailMergeButtonDescriptorVisibility();
      UpdateStartMailMergeButtonDescriptorVisibility();
      return startMailMergeButtonDescriptor;


      void UpdateStartMailMergeButtonDescriptorVisibility()
      {
        //bude pouzivano u normalnich kampani
        startMailMergeButtonDescriptor.Visibility = IsMarketingEmailCampaign() ? System.Windows.Visibility.Collapsed : System.Windows.Visibility.Visible;
      }
    }

    private HeaderButtonDescriptor CreateSendBulkEmailButtonDescriptor()
    {
      // Uses the same resource keys and icon as the mail merge button, but its visibility rule is
      // the exact opposite. For any item type, exactly one of the two buttons is visible.
      var sendBulkEmailButtonDescriptor = new HeaderButtonDescriptor(SendBulkEmailThroughEmailkampane, "START_MAIL_MERGE", "SendMail", "START_MAIL_MERGE_TOOLTIP", typeof(ModernItemDetailContainer).Assembly, restrictedByFunctionality: Functionality.ProfessionalEmailCampaigns);
      ParentItemDetailForm.DataItemCreatedChanged += (sender, e) => UpdateSendBulkEmailButtonStatus();
      ItemTypeControl.EditValueChanged += (sender, e) => UpdateSendBulkEmailButtonVisibility();
      UpdateSendBulkEmailButtonStatus();
      UpdateSendBulkEmailButtonVisibility();
      return sendBulkEmailButtonDescriptor;


      void UpdateSendBulkEmailButtonStatus()
      {
        // Enabled only when the item is created, the container is editable, and MarketingHelper
        // reports that the campaign has not been sent. The created-state event re-runs this check.
        sendBulkEmailButtonDescriptor.Enabled = DataItemCreated && this.IsEditable() && !MarketingHelper.IsEmailkampaneczCampaignSent(DataItem, ItemStore);
      }

      void UpdateSendBulkEmailButtonVisibility()
      {
        //bude pouzivano u e-mailkampanici, pouzije se hromadne odesilani
        sendBulkEmailButtonDescriptor.Visibility = IsMarketingEmailCampaign() ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
      }
    }

    private HeaderButtonDescriptor CreateCheckMarketingResultsButtonDescriptor()
    {
      // Each click creates a new GlobalSettingsManager for the current ItemStore before showing
      // the statistics.
      var checkMarketingResultsButtonDescriptor = new HeaderButtonDescriptor(() => EFMarketingModule.ShowCampaignStatistics(ItemStore, DataItem, new GlobalSettingsManager(ItemStore, null), this), "CheckMarketingResults", "MarketingStatistics", "CheckMarketingResults_TOOLTIP", typeof(ModernItemDetailContainer).Assembly, restrictedByFunctionality: Functionality.ProfessionalEmailCampaignsAdvancedStatistics);
      ParentItemDetailForm.DataItemCreatedChanged += (sender, e) => UpdateCheckMarketingResultsButtonDescriptorEnabled();
      UpdateCheckMarketingResultsButtonDescriptorEnabled();
      return checkMarketingResultsButtonDescriptor;


      void UpdateCheckMarketingResultsButtonDescriptorEnabled()
      {
        checkMarketingResultsButtonDescriptor.Enabled = IsCheckMarketingResultsEnabled();
      }
    }

    private void UpdateMarketingStatisticsGroupVisibility()
    {
      // While CurrentLayoutGuid is not Guid.Empty, the widths and visibility set by that layout
      // are left unchanged.
      if (CurrentLayoutGuid != Guid.Empty) return;

      // Decided from the item type key currently selected in the editor, not from the saved item.
      if (MarketingHelper.IsEmailkampaneczCampaign((Guid?)ItemTypeControl.SelectedKey, ItemStore))
      {
        // Returns early when the group is already visible, so repeated events do not reset the
        // widths.
        if (layoutControlGroup4.Visibility == LayoutVisibility.Always) return;
        layoutControlGroup4.Visibility = LayoutVisibility.Always;
        // Root width is an int, so the division by 3 truncates before dividing by 1.33. For width
        // 860: 860/3 = 286, 286/1.33 ≈ 215.04, which rounds to 215. The side groups then get
        // (860−215)/2 = 322 each.
        var mergedWidth = Convert.ToInt32(layoutControl.Root.Bounds.Width / 3 / 1.33);
        layoutControlGroup3.Width = (layoutControl.Root.Bounds.Width - mergedWidth) / 2;
        layoutControlGroup4.Width = mergedWidth;
        layoutControlGroup9.Width = (layoutControl.Root.Bounds.Width - mergedWidth) / 2;
      }
      else
      {
        // Same early return for the hidden state. The hidden case splits the root evenly, so 860
        // gives 430 to each of the basic-info and note groups.
        if (layoutControlGroup4.Visibility == LayoutVisibility.OnlyInCustomization) return;
        layoutControlGroup4.Visibility = LayoutVisibility.OnlyInCustomization;
        layoutControlGroup3.Width = layoutControlGroup9.Width = layoutControl.Root.Bounds.Width / 2;
      }
    }

    protected override void OnItemTypeChanged(Guid? newValue)
    {
      // The base handling runs first, then the statistics column is adjusted for the new type.
      base.OnItemTypeChanged(newValue);
      UpdateMarketingStatisticsGroupVisibility();
    }

    private void OnControlsVisibilityChanged(object sender, EventArgs e)
    {
      UpdateMarketingStatisticsGroupVisibility();
    }

    #region Component Designer generated code

    /// <summary> 
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary> 
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Disposes the designer container only on explicit disposal, then lets the base release the
      // rest.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Component Designer generated code

    private jalsaRenRichEditWithToolBar txtNote;
    private ModernLayoutControl layoutControl;
    private PrintableLangLayoutControlGroup layoutControlGroup1;
    private PrintableLangLayoutControlGroup layoutControlGroup2;
    private PictureLayoutControlItem lciPicture;
    private LangLayoutControlItem layoutControlItem2;
    private LangLayoutControlItem layoutControlItem3;
    private LangLayoutControlItem layoutControlItem4;
    private LangLayoutControlItem layoutControlItem5;
    private PrintableLangLayoutControlGroup layoutControlGroup3;
    private LangLayoutControlItem layoutControlItem6;
    private LangLayoutControlItem layoutControlItem7;
    private LangLayoutControlItem layoutControlItem8;
    /// <summary>
    /// The email-statistics group. It is the only layout group whose visibility and width are
    /// switched at runtime.
    /// </summary>
    private PrintableLangLayoutControlGroup layoutControlGroup4;
    private LangLayoutControlItem layoutControlItem9;
    private LangLayoutControlItem layoutControlItem10;
    private LangLayoutControlItem layoutControlItem11;
    private LangLayoutControlItem layoutControlItem12;
    private PrintableLangLayoutControlGroup layoutControlGroup9;
    private LangLayoutControlItem layoutControlItem1;
    private jalsaRenGeneralCustomFieldsLayoutItem layoutControlItem21;
    private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;

    /// <summary>
    /// Lays out three root columns: basic info, email statistics and note, at 322, 216 and 322
    /// pixels for an 860-pixel control. The picture, revenues, time-and-finance group, ID and
    /// custom fields items go into HiddenItems instead of the root. Numeric editors use a "d"
    /// numeric mask that also serves as the display format.
    /// </summary>
    private void InitializeComponent()
    {
      this.txtNote = new jalsaRenRichEditWithToolBar();
      this.layoutControl = new ModernLayoutControl();
      this.lciPicture = new PictureLayoutControlItem();
      this.layoutControlItem21 = new jalsaRenGeneralCustomFieldsLayoutItem();
      this.layoutControlItem3 = new LangLayoutControlItem();
      this.layoutControlGroup2 = new PrintableLangLayoutControlGroup();
      this.layoutControlItem6 = new LangLayoutControlItem();
      this.layoutControlGroup1 = new PrintableLangLayoutControlGroup();
      this.layoutControlGroup3 = new PrintableLangLayoutControlGroup();
      this.layoutControlItem7 = new LangLayoutControlItem();
      this.layoutControlItem8 = new LangLayoutControlItem();
      this.layoutControlItem4 = new LangLayoutControlItem();
      this.layoutControlItem5 = new LangLayoutControlItem();
      this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
      this.layoutControlGroup4 = new PrintableLangLayoutControlGroup();
      this.layoutControlItem9 = new LangLayoutControlItem();
      this.layoutControlItem10 = new LangLayoutControlItem();
      this.layoutControlItem11 = new LangLayoutControlItem();
      this.layoutControlItem12 = new LangLayoutControlItem();
      this.layoutControlItem2 = new LangLayoutControlItem();
      this.layoutControlGroup9 = new PrintableLangLayoutControlGroup();
      this.layoutControlItem1 = new LangLayoutControlItem();
      ((ISupportInitialize)(this.nboTargetGroup.Properties)).BeginInit();
      ((ISupportInitialize)(this.nboID.Properties)).BeginInit();
      ((ISupportInitialize)(this.txtName.Properties)).BeginInit();
      ((ISupportInitialize)(this.nboPeopleUnsubscribed.Properties)).BeginInit();
      ((ISupportInitialize)(this.nboEmailsViewed.Properties)).BeginInit();
      ((ISupportInitialize)(this.nboEmailsDelivered.Properties)).BeginInit();
      ((ISupportInitialize)(this.nboEmailsSent.Properties)).BeginInit();
      ((ISupportInitialize)(this.picPicture.Properties)).BeginInit();
      ((ISupportInitialize)(this.layoutControl)).BeginInit();
      this.layoutControl.SuspendLayout();
      ((ISupportInitialize)(this.lciPicture)).BeginInit();
      ((ISupportInitialize)(this.layoutControlItem21)).BeginInit();
      ((ISupportInitialize)(this.layoutControlItem3)).BeginInit();
      ((ISupportInitialize)(this.layoutControlGroup2)).BeginInit();
      ((ISupportInitialize)(this.layoutControlItem6)).BeginInit();
      ((ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
      ((ISupportInitialize)(this.layoutControlGroup3)).BeginInit();
      ((ISupportInitialize)(this.layoutControlItem7)).BeginInit();
      ((ISupportInitialize)(this.layoutControlItem8)).BeginInit();
      ((ISupportInitialize)(this.layoutControlItem4)).BeginInit();
      ((ISupportInitialize)(this.layoutControlItem5)).BeginInit();
      ((ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
      ((ISupportInitialize)(this.layoutControlGroup4)).BeginInit();
      ((ISupportInitialize)(this.layoutControlItem9)).BeginInit();
      ((ISupportInitialize)(this.layoutControlItem10)).BeginInit();
      ((ISupportInitialize)(this.layoutControlItem11)).BeginInit();
      ((ISupportInitialize)(this.layoutControlItem12)).BeginInit();
      ((ISupportInitialize)(this.layoutControlItem2)).BeginInit();
      ((ISupportInitialize)(this.layoutControlGroup9)).BeginInit();
      ((ISupportInitialize)(this.layoutControlItem1)).BeginInit();
      this.SuspendLayout();
      // 
      // nboTargetGroup 
      // 
      this.nboTargetGroup.Properties.Appearance.Options.UseTextOptions = true;
      this.nboTargetGroup.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      this.nboTargetGroup.Properties.Mask.EditMask = "d";
      this.nboTargetGroup.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
      this.nboTargetGroup.Properties.Mask.UseMaskAsDisplayFormat = true;
      this.nboTargetGroup.StyleController = this.layoutControl;
      // 
      // nboRevenues 
      // 
      this.nboRevenues.Appearance.BackColor = Color.Transparent;
      this.nboRevenues.Appearance.Options.UseBackColor = true;
      // 
      // dtpEnd 
      // 
      this.dtpEnd.ControlVisualStyle = jalsaRen.Core.GUI.Enums.ControlVisualStyle.Modern;
      this.dtpEnd.EditValue = null;
      this.dtpEnd.Location = new System.Drawing.Point(167, 131);
      this.dtpEnd.Size = new System.Drawing.Size(141, 20);
      this.dtpEnd.StyleController = this.layoutControl;
      // 
      // dtpStart 
      // 
      this.dtpStart.ControlVisualStyle = jalsaRen.Core.GUI.Enums.ControlVisualStyle.Modern;
      this.dtpStart.EditValue = null;
      this.dtpStart.Location = new System.Drawing.Point(14, 131);
      this.dtpStart.Size = new System.Drawing.Size(141, 20);
      this.dtpStart.StyleController = this.layoutControl;
      // 
      // nboID 
      // 
      this.nboID.Properties.Appearance.Options.UseTextOptions = true;
      this.nboID.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      this.nboID.Properties.Mask.EditMask = "d";
      this.nboID.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
      this.nboID.Properties.Mask.UseMaskAsDisplayFormat = true;
      this.nboID.StyleController = this.layoutControl;
      // 
      // txtName 
      // 
      this.txtName.Location = new System.Drawing.Point(14, 51);
      this.txtName.Size = new System.Drawing.Size(294, 20);
      this.txtName.StyleController = this.layoutControl;
      // 
      // cboMarketingType 
      // 
      this.cboMarketingType.Location = new System.Drawing.Point(14, 91);
      this.cboMarketingType.Size = new System.Drawing.Size(294, 20);
      this.cboMarketingType.StyleController = this.layoutControl;

      // 
      // nboPeopleUnsubscribed
      // 
      this.nboPeopleUnsubscribed.Location = new System.Drawing.Point(336, 211);
      this.nboPeopleUnsubscribed.Properties.Appearance.Options.UseTextOptions = true;
      this.nboPeopleUnsubscribed.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      this.nboPeopleUnsubscribed.Properties.Mask.EditMask = "d";
      this.nboPeopleUnsubscribed.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
      this.nboPeopleUnsubscribed.Properties.Mask.UseMaskAsDisplayFormat = true;
      this.nboPeopleUnsubscribed.Size = new System.Drawing.Size(188, 20);
      this.nboPeopleUnsubscribed.StyleController = this.layoutControl;
      // 
      // nboEmailsViewed
      // 
      this.nboEmailsViewed.Location = new System.Drawing.Point(336, 171);
      this.nboEmailsViewed.Properties.Appearance.Options.UseTextOptions = true;
      this.nboEmailsViewed.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      this.nboEmailsViewed.Properties.Mask.EditMask = "d";
      this.nboEmailsViewed.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
      this.nboEmailsViewed.Properties.Mask.UseMaskAsDisplayFormat = true;
      this.nboEmailsViewed.Size = new System.Drawing.Size(188, 20);
      this.nboEmailsViewed.StyleController = this.layoutControl;
      // 
      // nboEmailsDelivered
      // 
      this.nboEmailsDelivered.Location = new System.Drawing.Point(336, 131);
      this.nboEmailsDelivered.Properties.Appearance.Options.UseTextOptions = true;
      this.nboEmailsDelivered.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      this.nboEmailsDelivered.Properties.Mask.EditMask = "d";
      this.nboEmailsDelivered.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
      this.nboEmailsDelivered.Properties.Mask.UseMaskAsDisplayFormat = true;
      this.nboEmailsDelivered.Size = new System.Drawing.Size(188, 20);
      this.nboEmailsDelivered.StyleController = this.layoutControl;
      // 
      // nboEmailsSent
      // 
      this.nboEmailsSent.Location = new System.Drawing.Point(336, 91);
      this.nboEmailsSent.Properties.Appearance.Options.UseTextOptions = true;
      this.nboEmailsSent.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      this.nboEmailsSent.Properties.Mask.EditMask = "d";
      this.nboEmailsSent.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
      this.nboEmailsSent.Properties.Mask.UseMaskAsDisplayFormat = true;
      this.nboEmailsSent.Size = new System.Drawing.Size(188, 20);
      this.nboEmailsSent.StyleController = this.layoutControl;
      // 
      // picPicture
      // 
      this.picPicture.Properties.Appearance.BackColor = Color.Transparent;
      this.picPicture.Properties.Appearance.Options.UseBackColor = true;
      this.picPicture.StyleController = this.layoutControl;
      // 
      // txtNote
      // 
      this.txtNote.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                                                                    | System.Windows.Forms.AnchorStyles.Left)
                                                                   | System.Windows.Forms.AnchorStyles.Right)));
      this.txtNote.Location = new System.Drawing.Point(552, 35);
      this.txtNote.Name = "txtNote";
      this.txtNote.Size = new System.Drawing.Size(294, 196);
      this.txtNote.TabIndex = 11;
      // 
      // layoutControl
      // 
      this.layoutControl.AllowCustomization = false;
      this.layoutControl.Controls.Add(this.nboTargetGroup);
      this.layoutControl.Controls.Add(this.nboRevenues);
      this.layoutControl.Controls.Add(this.dtpEnd);
      this.layoutControl.Controls.Add(this.dtpStart);
      this.layoutControl.Controls.Add(this.nboID);
      this.layoutControl.Controls.Add(this.txtName);
      this.layoutControl.Controls.Add(this.cboMarketingType);
      this.layoutControl.Controls.Add(this.nboPeopleUnsubscribed);
      this.layoutControl.Controls.Add(this.nboEmailsViewed);
      this.layoutControl.Controls.Add(this.nboEmailsDelivered);
      this.layoutControl.Controls.Add(this.nboEmailsSent);
      this.layoutControl.Controls.Add(this.txtNote);
      this.layoutControl.Controls.Add(this.picPicture);
      this.layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.layoutControl.HiddenItems.AddRange(new BaseLayoutItem[] { this.lciPicture, this.layoutControlItem21, this.layoutControlItem3, this.layoutControlGroup2, this.layoutControlItem6 });
      this.layoutControl.Location = new System.Drawing.Point(0, 0);
      this.layoutControl.Name = "layoutControl";
      this.layoutControl.OptionsItemText.TextAlignMode = TextAlignMode.CustomSize;
      this.layoutControl.OptionsSerialization.RestoreLayoutItemCustomizationFormText = false;
      this.layoutControl.OptionsSerialization.RestoreLayoutItemText = false;
      this.layoutControl.OptionsView.UseDefaultDragAndDropRendering = false;
      this.layoutControl.OptionsView.UseParentAutoScaleFactor = true;
      this.layoutControl.Root = this.layoutControlGroup1;
      this.layoutControl.Size = new System.Drawing.Size(860, 245);
      this.layoutControl.TabIndex = 1;
      this.layoutControl.Controls.SetChildIndex(this.picPicture, 0);
      this.layoutControl.Controls.SetChildIndex(this.txtNote, 0);
      this.layoutControl.Controls.SetChildIndex(this.nboEmailsSent, 0);
      this.layoutControl.Controls.SetChildIndex(this.nboEmailsDelivered, 0);
      this.layoutControl.Controls.SetChildIndex(this.nboEmailsViewed, 0);
      this.layoutControl.Controls.SetChildIndex(this.nboPeopleUnsubscribed, 0);
      this.layoutControl.Controls.SetChildIndex(this.cboMarketingType, 0);
      this.layoutControl.Controls.SetChildIndex(this.txtName, 0);
      this.layoutControl.Controls.SetChildIndex(this.nboID, 0);
      this.layoutControl.Controls.SetChildIndex(this.dtpStart, 0);
      this.layoutControl.Controls.SetChildIndex(this.dtpEnd, 0);
      this.layoutControl.Controls.SetChildIndex(this.nboRevenues, 0);
      this.layoutControl.Controls.SetChildIndex(this.nboTargetGroup, 0);
      // 
      // lciPicture
      // 
      this.lciPicture.Control = this.picPicture;
      this.lciPicture.Location = new System.Drawing.Point(585, 0);
      this.lciPicture.Name = "picPreviewitem";
      this.lciPicture.Size = new System.Drawing.Size(177, 235);
      this.lciPicture.Text = "picPreviewitem";
      this.lciPicture.TextSize = new System.Drawing.Size(0, 0);
      this.lciPicture.TextVisible = false;
      // 
      // layoutControlItem21
      // 
      this.layoutControlItem21.Location = new System.Drawing.Point(582, 141);
      this.layoutControlItem21.Name = "layoutControlItem21";
      this.layoutControlItem21.Size = new System.Drawing.Size(218, 359);
      // 
      // layoutControlItem3
      //       
      this.layoutControlItem3.Control = this.nboRevenues;
      this.layoutControlItem3.Location = new System.Drawing.Point(300, 0);
      this.layoutControlItem3.Name = "jalsaRenCurrencyBoxitem";
      this.layoutControlItem3.Size = new System.Drawing.Size(218, 500);
      this.layoutControlItem3.Text = "Revenues";
      this.layoutControlItem3.TextLocation = DevExpress.Utils.Locations.Left;
      this.layoutControlItem3.TextSize = new System.Drawing.Size(61, 13);
      this.layoutControlItem3.Translate = "Revenues";
      // 
      // layoutControlGroup2
      // 
      this.layoutControlGroup2.Location = new System.Drawing.Point(276, 0);
      this.layoutControlGroup2.Name = "groupTimeAndFinanceitem";
      this.layoutControlGroup2.Size = new System.Drawing.Size(24, 500);
      this.layoutControlGroup2.Text = "TimeAndFinance";
      this.layoutControlGroup2.Translate = "TimeAndFinance";
      // 
      // layoutControlItem6
      // 
      this.layoutControlItem6.Control = this.nboID;
      this.layoutControlItem6.Location = new System.Drawing.Point(0, 47);
      this.layoutControlItem6.Name = "nboIDitem";
      this.layoutControlItem6.Size = new System.Drawing.Size(252, 47);
      this.layoutControlItem6.Text = "ID";
      this.layoutControlItem6.TextLocation = DevExpress.Utils.Locations.Left;
      this.layoutControlItem6.TextSize = new System.Drawing.Size(27, 13);
      this.layoutControlItem6.Translate = "ID";
      // 
      // layoutControlGroup1
      // 
      
      this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
      this.layoutControlGroup1.GroupBordersVisible = false;
      this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { this.layoutControlGroup3, this.layoutControlGroup4, this.layoutControlGroup9 });
      this.layoutControlGroup1.Name = "Root";
      this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
      this.layoutControlGroup1.Size = new System.Drawing.Size(860, 245);
      this.layoutControlGroup1.Text = "Root";
      this.layoutControlGroup1.TextVisible = false;
      // 
      // layoutControlGroup3
      // 
      this.layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { this.layoutControlItem7, this.layoutControlItem8, this.layoutControlItem4, this.layoutControlItem5, this.emptySpaceItem1 });
      this.layoutControlGroup3.Location = new System.Drawing.Point(0, 0);
      this.layoutControlGroup3.Name = "groupBasicInfoitem";
      this.layoutControlGroup3.Size = new System.Drawing.Size(322, 245);
      this.layoutControlGroup3.Text = "BasicInfo";
      this.layoutControlGroup3.Translate = "BasicInfo";
      // 
      // layoutControlItem7
      // 
      this.layoutControlItem7.Control = this.txtName;
      this.layoutControlItem7.Location = new System.Drawing.Point(0, 0);
      this.layoutControlItem7.Name = "txtNameitem";
      this.layoutControlItem7.Size = new System.Drawing.Size(298, 40);
      this.layoutControlItem7.Text = "Name";
      this.layoutControlItem7.TextLocation = DevExpress.Utils.Locations.Left;
      this.layoutControlItem7.TextSize = new System.Drawing.Size(27, 13);
      this.layoutControlItem7.Translate = "Name";
      // 
      // layoutControlItem8
      // 
      this.layoutControlItem8.Control = this.cboMarketingType;
      this.layoutControlItem8.Location = new System.Drawing.Point(0, 40);
      this.layoutControlItem8.Name = "cboMarketingTypeitem";
      this.layoutControlItem8.Size = new System.Drawing.Size(298, 40);
      this.layoutControlItem8.Text = "Type";
      this.layoutControlItem8.TextLocation = DevExpress.Utils.Locations.Left;
      this.layoutControlItem8.TextSize = new System.Drawing.Size(27, 13);
      this.layoutControlItem8.Translate = "Type";
      // 
      // layoutControlItem4
      // 
      this.layoutControlItem4.Control = this.dtpEnd;
      this.layoutControlItem4.Location = new System.Drawing.Point(153, 80);
      this.layoutControlItem4.Name = "dtpEnditem";
      this.layoutControlItem4.Size = new System.Drawing.Size(145, 120);
      this.layoutControlItem4.Text = "End";
      this.layoutControlItem4.TextLocation = DevExpress.Utils.Locations.Left;
      this.layoutControlItem4.TextSize = new System.Drawing.Size(27, 13);
      this.layoutControlItem4.Translate = "End";
      // 
      // layoutControlItem5
      // 
      this.layoutControlItem5.Control = this.dtpStart;
      this.layoutControlItem5.Location = new System.Drawing.Point(0, 80);
      this.layoutControlItem5.Name = "dtpStartitem";
      this.layoutControlItem5.Size = new System.Drawing.Size(145, 120);
      this.layoutControlItem5.Text = "Start";
      this.layoutControlItem5.TextLocation = DevExpress.Utils.Locations.Left;
      this.layoutControlItem5.TextSize = new System.Drawing.Size(27, 13);
      this.layoutControlItem5.Translate = "Start";
      // 
      // emptySpaceItem1
      // 
      this.emptySpaceItem1.AllowHotTrack = false;
      this.emptySpaceItem1.Location = new System.Drawing.Point(145, 80);
      this.emptySpaceItem1.MaxSize = new System.Drawing.Size(8, 0);
      this.emptySpaceItem1.MinSize = new System.Drawing.Size(8, 10);
      this.emptySpaceItem1.Name = "emptySpaceItem1";
      this.emptySpaceItem1.Size = new System.Drawing.Size(8, 120);
      this.emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
      this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
      // 
      // layoutControlGroup4
      // 
      this.layoutControlGroup4.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { this.layoutControlItem9, this.layoutControlItem10, this.layoutControlItem11, this.layoutControlItem12, this.layoutControlItem2 });
      this.layoutControlGroup4.Location = new System.Drawing.Point(322, 0);
      this.layoutControlGroup4.Name = "groupEmailCampaignStatisticsitem";
      this.layoutControlGroup4.Size = new System.Drawing.Size(216, 245);
      this.layoutControlGroup4.Text = "EmailCampaignStatistics";
      this.layoutControlGroup4.Translate = "EmailCampaignStatistics";
      // 
      // layoutControlItem9
      // 
      this.layoutControlItem9.Control = this.nboPeopleUnsubscribed;
      this.layoutControlItem9.Location = new System.Drawing.Point(0, 160);
      this.layoutControlItem9.Name = "nboPeopleUnsubscribeditem";
      this.layoutControlItem9.Size = new System.Drawing.Size(192, 40);
      this.layoutControlItem9.Text = "PeopleUnsubscribed";
      this.layoutControlItem9.TextLocation = DevExpress.Utils.Locations.Left;
      this.layoutControlItem9.TextSize = new System.Drawing.Size(96, 13);
      this.layoutControlItem9.Translate = "PeopleUnsubscribed";
      // 
      // layoutControlItem10
      // 
      this.layoutControlItem10.Control = this.nboEmailsViewed;
      this.layoutControlItem10.Location = new System.Drawing.Point(0, 120);
      this.layoutControlItem10.Name = "nboEmailsVieweditem";
      this.layoutControlItem10.Size = new System.Drawing.Size(192, 40);
      this.layoutControlItem10.Text = "EmailsViewed";
      this.layoutControlItem10.TextLocation = DevExpress.Utils.Locations.Left;
      this.layoutControlItem10.TextSize = new System.Drawing.Size(96, 13);
      this.layoutControlItem10.Translate = "EmailsViewed";
      // 
      // layoutControlItem11
      // 
      this.layoutControlItem11.Control = this.nboEmailsDelivered;
      this.layoutControlItem11.Location = new System.Drawing.Point(0, 80);
      this.layoutControlItem11.Name = "nboEmailsDelivereditem";
      this.layoutControlItem11.Size = new System.Drawing.Size(192, 40);
      this.layoutControlItem11.Text = "EmailsDelivered";
      this.layoutControlItem11.TextLocation = DevExpress.Utils.Locations.Left;
      this.layoutControlItem11.TextSize = new System.Drawing.Size(96, 13);
      this.layoutControlItem11.Translate = "EmailsDelivered";
      // 
      // layoutControlItem12
      // 
      this.layoutControlItem12.Control = this.nboEmailsSent;
      this.layoutControlItem12.Location = new System.Drawing.Point(0, 40);
      this.layoutControlItem12.Name = "nboEmailsSentitem";
      this.layoutControlItem12.Size = new System.Drawing.Size(192, 40);
      this.layoutControlItem12.Text = "EmailsSent";
      this.layoutControlItem12.TextLocation = DevExpress.Utils.Locations.Left;
      this.layoutControlItem12.TextSize = new System.Drawing.Size(96, 13);
      this.layoutControlItem12.Translate = "EmailsSent";
      // 
      // layoutControlItem2
      // 
      this.layoutControlItem2.Control = this.nboTargetGroup;
      this.layoutControlItem2.Location = new System.Drawing.Point(0, 0);
      this.layoutControlItem2.Name = "nboTargetGroupitem";
      this.layoutControlItem2.Size = new System.Drawing.Size(192, 40);
      this.layoutControlItem2.Text = "TargetGroup";
      this.layoutControlItem2.TextLocation = DevExpress.Utils.Locations.Left;
      this.layoutControlItem2.TextSize = new System.Drawing.Size(96, 13);
      this.layoutControlItem2.Translate = "TargetGroup";
      // 
      // layoutControlGroup9
      // 
      this.layoutControlGroup9.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { this.layoutControlItem1 });
      this.layoutControlGroup9.Location = new System.Drawing.Point(538, 0);
      this.layoutControlGroup9.Name = "layoutControlGroup9";
      this.layoutControlGroup9.Size = new System.Drawing.Size(322, 245);
      this.layoutControlGroup9.Text = "Note";
      this.layoutControlGroup9.Translate = "Note";
      // 
      // layoutControlItem1
      // 
      this.layoutControlItem1.Control = this.txtNote;
      this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
      this.layoutControlItem1.Name = "layoutControlItem1";
      this.layoutControlItem1.Size = new System.Drawing.Size(298, 200);
      this.layoutControlItem1.Text = "Note";
      this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
      this.layoutControlItem1.TextVisible = false;
      this.layoutControlItem1.Translate = "Note";
      // 
      // ModernItemDetailContainer
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.Controls.Add(this.layoutControl);
      this.MinimumSize = new System.Drawing.Size(800, 205);
      this.Name = "ModernItemDetailContainer";
      this.Size = new System.Drawing.Size(860, 245);
      ((ISupportInitialize)(this.nboTargetGroup.Properties)).EndInit();
      ((ISupportInitialize)(this.nboID.Properties)).EndInit();
      ((ISupportInitialize)(this.txtName.Properties)).EndInit();
      ((ISupportInitialize)(this.nboPeopleUnsubscribed.Properties)).EndInit();
      ((ISupportInitialize)(this.nboEmailsViewed.Properties)).EndInit();
      ((ISupportInitialize)(this.nboEmailsDelivered.Properties)).EndInit();
      ((ISupportInitialize)(this.nboEmailsSent.Properties)).EndInit();
      ((ISupportInitialize)(this.picPicture.Properties)).EndInit();
      ((ISupportInitialize)(this.layoutControl)).EndInit();
      this.layoutControl.ResumeLayout(false);
      ((ISupportInitialize)(this.lciPicture)).EndInit();
      ((ISupportInitialize)(this.layoutControlItem21)).EndInit();
      ((ISupportInitialize)(this.layoutControlItem3)).EndInit();
      ((ISupportInitialize)(this.layoutControlGroup2)).EndInit();
      ((ISupportInitialize)(this.layoutControlItem6)).EndInit();
      ((ISupportInitialize)(this.layoutControlGroup1)).EndInit();
      ((ISupportInitialize)(this.layoutControlGroup3)).EndInit();
      ((ISupportInitialize)(this.layoutControlItem7)).EndInit();
      ((ISupportInitialize)(this.layoutControlItem8)).EndInit();
      ((ISupportInitialize)(this.layoutControlItem4)).EndInit();
      ((ISupportInitialize)(this.layoutControlItem5)).EndInit();
      ((ISupportInitialize)(this.emptySpaceItem1)).EndInit();
      ((ISupportInitialize)(this.layoutControlGroup4)).EndInit();
      ((ISupportInitialize)(this.layoutControlItem9)).EndInit();
      ((ISupportInitialize)(this.layoutControlItem10)).EndInit();
      ((ISupportInitialize)(this.layoutControlItem11)).EndInit();
      ((ISupportInitialize)(this.layoutControlItem12)).EndInit();
      ((ISupportInitialize)(this.layoutControlItem2)).EndInit();
      ((ISupportInitialize)(this.layoutControlGroup9)).EndInit();
      ((ISupportInitialize)(this.layoutControlItem1)).EndInit();
      this.ResumeLayout(false);
    }

    #endregion
    #endregion
  }
}
