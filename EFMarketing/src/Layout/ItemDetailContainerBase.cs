/*
 * Detail panel of a marketing item, built from DevExpress editors bound by field name to the
 * item's data: name, ID, type, real start and end, revenues, target group, and read-only email
 * statistics. Initialize hooks the parent form's Load, AfterSaved and AfterRefreshed events. Those
 * handlers lock the type for a sent email campaign, queue a job that carries the Private flag to
 * the marketing list rows, and pull campaign statistics from the account. The internal methods
 * back form commands: mail merge, printing, the marketing list dialog and bulk email sending.
 * Where they act on stored data they first save pending changes. The Is...Enabled methods decide
 * which of these commands are available.
 */
namespace EFMarketing.Layout
{
  using Controls;
  using Emailkampanecz;
  using System;
  using System.Collections;
  using System.Collections.Generic;
  using System.Windows.Forms;
  using jalsaRen.Core.Data;
  using jalsaRen.Core.Data.Helpers;
  using jalsaRen.Core.Extensions;
  using Helpers;
  using jalsaRen.Core;
  using jalsaRen.Core.Enums;
  using jalsaRen.Core.FormsCommon;
  using jalsaRen.Core.FormsCommon.Interfaces;
  using jalsaRen.Core.GUI;
  using jalsaRen.Core.GUI.Data.BusinessObjects;
  using jalsaRen.Core.GUI.Dialogs;
  using jalsaRen.Core.GUI.EventArgs;
  using jalsaRen.Core.GUI.Extensions;
  using jalsaRen.Core.GUI.Interfaces;
  using jalsaRen.Core.Modules;

  public class ItemDetailContainerBase : jalsaRen.Core.GUI.Base.ItemDetailContainerBase, IMarketingItemDetailContainer
  {
    #region Form designer generated fields

    protected jalsaRenNumericBox nboTargetGroup;
    protected MarketingCurrencyBoxBase nboRevenues;
    protected jalsaRenDateEdit dtpEnd;
    protected jalsaRenDateEdit dtpStart;
    protected jalsaRenNumericBox nboID;
    protected jalsaRenTextBox   txtName;
    protected jalsaRenWorkflowTypeComboBox cboMarketingType;
    protected jalsaRenNumericBox nboPeopleUnsubscribed;
    protected jalsaRenNumericBox nboEmailsViewed;
    protected jalsaRenNumericBox nboEmailsDelivered;
    protected jalsaRenNumericBox nboEmailsSent;
    protected jalsaRenPhotoBox picPicture;

    #endregion

    #region Private data members

    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Keeps the start and end date pickers paired for validation; it needs both pickers to exist.
    /// </summary>
    private readonly StartDateEndDateValidator startDateEndDateValidator;

    #endregion

    public ItemDetailContainerBase()
      :        base() 
    {
      this.InitializeComponent();
      // Must run after InitializeComponent, because dtpStart and dtpEnd are still null before it.
      this.startDateEndDateValidator = new StartDateEndDateValidator(this.dtpStart, this.dtpEnd);
    }

    #region Overrides

    /// <summary>
    /// Lets the base container treat the marketing type combo as the item's type selector.
    /// </summary>
    public override jalsaRenTypeComboBox ItemTypeControl
    {
      get { return this.cboMarketingType; }
    }

    /// <summary>
    /// The base setup runs first, then this panel subscribes to the parent form's lifecycle events.
    /// </summary>
    protected override void Initialize(IDataItemDetailForm parentForm)
    {
      base.Initialize(parentForm);

      parentForm.Load += this.OnLoad;
      parentForm.AfterSaved += this.OnAfterSaved;
      parentForm.AfterRefreshed += this.OnAfterRefreshed;
    }

    #region Component Designer generated code
    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (this.components != null))
      {
        this.components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
            this.nboTargetGroup = new jalsaRen.Core.GUI.jalsaRenNumericBox();
      this.nboRevenues = new EFMarketing.Controls.MarketingCurrencyBoxBase();
      this.dtpEnd = new jalsaRen.Core.GUI.jalsaRenDateEdit();
      this.dtpStart = new jalsaRen.Core.GUI.jalsaRenDateEdit();
      this.nboID = new jalsaRen.Core.GUI.jalsaRenNumericBox();
      this.txtName = new jalsaRen.Core.GUI.jalsaRenTextBox();
      this.cboMarketingType = new jalsaRen.Core.GUI.jalsaRenWorkflowTypeComboBox();
      this.nboPeopleUnsubscribed = new jalsaRen.Core.GUI.jalsaRenNumericBox();
      this.nboEmailsViewed = new jalsaRen.Core.GUI.jalsaRenNumericBox();
      this.nboEmailsDelivered = new jalsaRen.Core.GUI.jalsaRenNumericBox();
      this.nboEmailsSent = new jalsaRen.Core.GUI.jalsaRenNumericBox();
      this.picPicture = new jalsaRen.Core.GUI.jalsaRenPhotoBox();
      ((System.ComponentModel.ISupportInitialize)(this.nboTargetGroup.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dtpEnd.Properties.CalendarTimeProperties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dtpEnd.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dtpStart.Properties.CalendarTimeProperties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.dtpStart.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nboID.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nboPeopleUnsubscribed.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nboEmailsViewed.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nboEmailsDelivered.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.nboEmailsSent.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.picPicture.Properties)).BeginInit();
      this.SuspendLayout();
            // 
            // nboTargetGroup
            // 
            this.nboTargetGroup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
      this.nboTargetGroup.Field = "TargetGroup";
      this.nboTargetGroup.Location = new System.Drawing.Point(423, 107);
      this.nboTargetGroup.MinimumSize = new System.Drawing.Size(60, 20);
      this.nboTargetGroup.Name = "nboTargetGroup";
      this.nboTargetGroup.Properties.Appearance.Options.UseTextOptions = true;
      this.nboTargetGroup.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      this.nboTargetGroup.Properties.Mask.EditMask = "d";
      this.nboTargetGroup.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
      this.nboTargetGroup.Properties.Mask.UseMaskAsDisplayFormat = true;
      this.nboTargetGroup.Properties.ReadOnly = true;
      this.nboTargetGroup.Size = new System.Drawing.Size(194, 20);
      this.nboTargetGroup.TabIndex = 6;
      this.nboTargetGroup.TabStop = false;
      this.nboTargetGroup.ValidatorType = jalsaRen.Core.GUI.ValidatorTypes.Int;
            // 
            // nboRevenues
            // 
            this.nboRevenues.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
      this.nboRevenues.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.nboRevenues.Appearance.Options.UseBackColor = true;
      this.nboRevenues.CurrencyField = null;
      this.nboRevenues.DisplayCurrencyEnum = false;
      this.nboRevenues.Field = "FinalRevenues";
      this.nboRevenues.Location = new System.Drawing.Point(423, 83);
      this.nboRevenues.Margin = new System.Windows.Forms.Padding(0);
      this.nboRevenues.Name = "nboRevenues";
      this.nboRevenues.Size = new System.Drawing.Size(194, 20);
      this.nboRevenues.TabIndex = 5;
      this.nboRevenues.TabStop = false;
      this.nboRevenues.TrackDateChanged = false;
            // 
            // dtpEnd
            // 
            this.dtpEnd.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
      this.dtpEnd.EditValue = null;
      this.dtpEnd.Field = "RealEnd";
      this.dtpEnd.Location = new System.Drawing.Point(423, 59);
      this.dtpEnd.MinimumSize = new System.Drawing.Size(80, 20);
      this.dtpEnd.Name = "dtpEnd";
      this.dtpEnd.Properties.Appearance.Options.UseTextOptions = true;
      this.dtpEnd.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      this.dtpEnd.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
      this.dtpEnd.Properties.CalendarView = DevExpress.XtraEditors.Repository.CalendarView.TouchUI;
      this.dtpEnd.Properties.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 997);
      this.dtpEnd.Properties.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
      this.dtpEnd.Properties.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.False;
      this.dtpEnd.Size = new System.Drawing.Size(194, 20);
      this.dtpEnd.TabIndex = 4;
            // 
            // dtpStart
            // 
            this.dtpStart.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
      this.dtpStart.EditValue = null;
      this.dtpStart.Field = "RealStart";
      this.dtpStart.InitValue = jalsaRen.Core.GUI.DateTimePickerInitValueType.None;
      this.dtpStart.Location = new System.Drawing.Point(423, 35);
      this.dtpStart.MinimumSize = new System.Drawing.Size(80, 20);
      this.dtpStart.Name = "dtpStart";
      this.dtpStart.Properties.AllowNullInput = DevExpress.Utils.DefaultBoolean.True;
      this.dtpStart.Properties.Appearance.Options.UseTextOptions = true;
      this.dtpStart.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      this.dtpStart.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton()});
      this.dtpStart.Properties.CalendarView = DevExpress.XtraEditors.Repository.CalendarView.TouchUI;
      this.dtpStart.Properties.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 997);
      this.dtpStart.Properties.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
      this.dtpStart.Properties.VistaDisplayMode = DevExpress.Utils.DefaultBoolean.False;
      this.dtpStart.Size = new System.Drawing.Size(194, 20);
      this.dtpStart.TabIndex = 3;
            // 
            // nboID
            // 
            this.nboID.Field = "ID";
      this.nboID.Location = new System.Drawing.Point(51, 59);
      this.nboID.MinimumSize = new System.Drawing.Size(60, 20);
      this.nboID.Name = "nboID";
      this.nboID.Properties.Appearance.Options.UseTextOptions = true;
      this.nboID.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      this.nboID.Properties.Mask.EditMask = "d";
      this.nboID.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
      this.nboID.Properties.Mask.UseMaskAsDisplayFormat = true;
      this.nboID.Properties.ReadOnly = true;
      this.nboID.Size = new System.Drawing.Size(273, 20);
      this.nboID.TabIndex = 1;
      this.nboID.ValidatorType = jalsaRen.Core.GUI.ValidatorTypes.Int;
            // 
            // txtName
            // 
      this.txtName.EditValue = "";
      this.txtName.Field = "FileAs";
      this.txtName.Location = new System.Drawing.Point(51, 35);
      this.txtName.MinimumSize = new System.Drawing.Size(60, 20);
      this.txtName.Name = "txtName";
      this.txtName.Properties.MaxLength = 256;
      this.txtName.Size = new System.Drawing.Size(273, 20);
      this.txtName.TabIndex = 0;
            // 
            // cboMarketingType
            // 
      this.cboMarketingType.EmptyValueAllowed = false;
      this.cboMarketingType.EnumType = "MarketingType";
      this.cboMarketingType.Field = "TypeEn";
      this.cboMarketingType.Location = new System.Drawing.Point(51, 83);
      this.cboMarketingType.MinimumSize = new System.Drawing.Size(60, 20);
      this.cboMarketingType.Name = "cboMarketingType";
      this.cboMarketingType.Size = new System.Drawing.Size(273, 20);
      this.cboMarketingType.TabIndex = 2;
            // 
            // nboPeopleUnsubscribed
            // 
            this.nboPeopleUnsubscribed.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
      this.nboPeopleUnsubscribed.Field = "PeopleUnsubscribed";
      this.nboPeopleUnsubscribed.Location = new System.Drawing.Point(751, 107);
      this.nboPeopleUnsubscribed.MinimumSize = new System.Drawing.Size(60, 20);
      this.nboPeopleUnsubscribed.Name = "nboPeopleUnsubscribed";
      this.nboPeopleUnsubscribed.Properties.Appearance.Options.UseTextOptions = true;
      this.nboPeopleUnsubscribed.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      this.nboPeopleUnsubscribed.Properties.Mask.EditMask = "d";
      this.nboPeopleUnsubscribed.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
      this.nboPeopleUnsubscribed.Properties.Mask.UseMaskAsDisplayFormat = true;
      this.nboPeopleUnsubscribed.Properties.ReadOnly = true;
      this.nboPeopleUnsubscribed.Size = new System.Drawing.Size(159, 20);
      this.nboPeopleUnsubscribed.TabIndex = 10;
      this.nboPeopleUnsubscribed.TabStop = false;
      this.nboPeopleUnsubscribed.ValidatorType = jalsaRen.Core.GUI.ValidatorTypes.Int;
            // 
            // nboEmailsViewed
            // 
            this.nboEmailsViewed.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
      this.nboEmailsViewed.Field = "EmailsViewed";
      this.nboEmailsViewed.Location = new System.Drawing.Point(751, 83);
      this.nboEmailsViewed.MinimumSize = new System.Drawing.Size(60, 20);
      this.nboEmailsViewed.Name = "nboEmailsViewed";
      this.nboEmailsViewed.Properties.Appearance.Options.UseTextOptions = true;
      this.nboEmailsViewed.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      this.nboEmailsViewed.Properties.Mask.EditMask = "d";
      this.nboEmailsViewed.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
      this.nboEmailsViewed.Properties.Mask.UseMaskAsDisplayFormat = true;
      this.nboEmailsViewed.Properties.ReadOnly = true;
      this.nboEmailsViewed.Size = new System.Drawing.Size(159, 20);
      this.nboEmailsViewed.TabIndex = 9;
      this.nboEmailsViewed.TabStop = false;
      this.nboEmailsViewed.ValidatorType = jalsaRen.Core.GUI.ValidatorTypes.Int;
            // 
            // nboEmailsDelivered
            // 
            this.nboEmailsDelivered.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
      this.nboEmailsDelivered.Field = "EmailsDelivered";
      this.nboEmailsDelivered.Location = new System.Drawing.Point(751, 59);
      this.nboEmailsDelivered.MinimumSize = new System.Drawing.Size(60, 20);
      this.nboEmailsDelivered.Name = "nboEmailsDelivered";
      this.nboEmailsDelivered.Properties.Appearance.Options.UseTextOptions = true;
      this.nboEmailsDelivered.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      this.nboEmailsDelivered.Properties.Mask.EditMask = "d";
      this.nboEmailsDelivered.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
      this.nboEmailsDelivered.Properties.Mask.UseMaskAsDisplayFormat = true;
      this.nboEmailsDelivered.Properties.ReadOnly = true;
      this.nboEmailsDelivered.Size = new System.Drawing.Size(159, 20);
      this.nboEmailsDelivered.TabIndex = 8;
      this.nboEmailsDelivered.TabStop = false;
      this.nboEmailsDelivered.ValidatorType = jalsaRen.Core.GUI.ValidatorTypes.Int;
            // 
            // nboEmailsSent
            // 
            this.nboEmailsSent.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
                        | System.Windows.Forms.AnchorStyles.Right)));
      this.nboEmailsSent.Field = "EmailsSent";
      this.nboEmailsSent.Location = new System.Drawing.Point(751, 35);
      this.nboEmailsSent.MinimumSize = new System.Drawing.Size(60, 20);
      this.nboEmailsSent.Name = "nboEmailsSent";
      this.nboEmailsSent.Properties.Appearance.Options.UseTextOptions = true;
      this.nboEmailsSent.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Far;
      this.nboEmailsSent.Properties.Mask.EditMask = "d";
      this.nboEmailsSent.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.Numeric;
      this.nboEmailsSent.Properties.Mask.UseMaskAsDisplayFormat = true;
      this.nboEmailsSent.Properties.ReadOnly = true;
      this.nboEmailsSent.Size = new System.Drawing.Size(159, 20);
      this.nboEmailsSent.TabIndex = 7;
      this.nboEmailsSent.TabStop = false;
      this.nboEmailsSent.ValidatorType = jalsaRen.Core.GUI.ValidatorTypes.Int;
            // 
            // picPicture
            // 
            this.picPicture.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.picPicture.DefaultBitmapResourceName = "DocumentsNoPreviewPicture";
      this.picPicture.Field = "Picture";
      this.picPicture.Location = new System.Drawing.Point(0, 0);
      this.picPicture.Name = "picPicture";
      this.picPicture.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
      this.picPicture.Properties.Appearance.Options.UseBackColor = true;
      this.picPicture.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
      this.picPicture.Properties.NullText = " ";
      this.picPicture.Properties.PictureInterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
      this.picPicture.Properties.PictureStoreMode = DevExpress.XtraEditors.Controls.PictureStoreMode.ByteArray;
      this.picPicture.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
      this.picPicture.Size = new System.Drawing.Size(100, 96);
      this.picPicture.TabIndex = 1;
            // 
            // ItemDetailContainerBase
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Name = "ItemDetailContainerBase";
      ((System.ComponentModel.ISupportInitialize)(this.nboTargetGroup.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dtpEnd.Properties.CalendarTimeProperties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dtpEnd.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dtpStart.Properties.CalendarTimeProperties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.dtpStart.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nboID.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.txtName.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nboPeopleUnsubscribed.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nboEmailsViewed.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nboEmailsDelivered.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.nboEmailsSent.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.picPicture.Properties)).EndInit();
      this.ResumeLayout(false);

    }
    #endregion


    #endregion

    /// <summary>
    /// Rejects the call while the form holds unsaved edits, because saving the new count would save
    /// those edits too. It then compares the count from MarketingHelper with the displayed value
    /// and saves only on a difference. For example, displayed 120 and real 125 sets 125 and saves,
    /// while 125 against 125 returns without saving.
    /// </summary>
    public void RecalculateTargetGroup()
    {
      if (this.ParentItemDetailForm.IsChanged())
        throw new InvalidOperationException("The are unsaved changes in the data item. The target group field cannot be recomputed and saved because it would save the changes too.");

      var realTargetGroup = MarketingHelper.GetTargetGroupCount(
        (DataItem.ItemGuid),
        (ItemStore));

      var displayedTargetGroup = Convert.ToInt32(this.nboTargetGroup.NumericValue);
      if (displayedTargetGroup == realTargetGroup)
        return;

      this.nboTargetGroup.EditValue = realTargetGroup;
      this.SetChanged();

      this.ParentItemDetailForm.SaveItem(false, true, true);
    }

    internal void ShowMarketingListDialog()
    {
              
      // Pending edits are saved before the dialog opens; a failed or declined save cancels the
      // dialog.
      if (this.ParentItemDetailForm.IsChanged())
      {
        var dialogResult = this.ParentItemDetailForm.SaveItem(false, true, true) ;
        if (!dialogResult) return;
      }

      // The dialog module receives the parent form under the key "ParentOutlookForm".
      var parameters = new Hashtable
      {
        {"ParentOutlookForm", this.ParentItemDetailForm}
      };

      // Call the interface of a specified module.
      using (var marketingListForm = (OutlookDialog)this.FormManager.GetSupportForFunctionality(
        "MarketingList", "ShowMarketingListDialog", parameters))
      {
        // Only an OK close reloads the "MarketingList" relation data of the parent form. A close
        // from any other sender throws.
        marketingListForm.Closed += (sender, e) =>
        {
          if (sender != marketingListForm)
            throw new InvalidOperationException("MarketingListForm instance was expected as sender parameter passed to Closed event handler");

          if (marketingListForm.DialogResult != System.Windows.Forms.DialogResult.OK)
            return;

          this.ParentItemDetailForm.RelationsControl.UpdateData("MarketingList");
        };

        // Modal call; the using block disposes the dialog once it has closed.
        marketingListForm.ShowDialog();
      }
    }

    internal void MailMerge()
    {
      // Selects the contact and address columns of this item's marketing list rows, leaving out
      // removed rows. The query travels as text to the remote MailMerge command, together with the
      // item id and the folder name.
      string sql = string.Format(
        @"SELECT ItemID, Company, Email1Address, Phone, Contact, FirstName, LastName,
                AddressStreet, AddressPostalCode, AddressCity 
                FROM [MarketingList] 
                WHERE MarketingGUID = '{0}' AND ItemState <> '{1}'",
        this.ItemGuid, (int)ItemState.isRemoved);

      Hashtable args = new Hashtable(3)
      {
        {"ItemId", this.ItemGuid},
        {"Folder", "Marketing"},
        {"Query", sql}
      };

      jalsaRen.Core.Remoting.RemoteObjectCaller.ExecuteCommand(jalsaRen.Core.Enums.RemoteCommands.MailMerge, args);
    }

    /// <summary>
    /// Envelopes and labels share PrintItems and differ only in the type string passed to the
    /// remote command.
    /// </summary>
    internal void PrintEnvelopes()
    {
      this.PrintItems("envelopes");
    }

    internal void PrintLabels()
    {
      this.PrintItems("labels");
    }

    /// <summary>
    /// A new, unsaved item always allows list editing. A saved item allows it only while editable
    /// and while its email campaign is not yet sent.
    /// </summary>
    internal bool IsEditationOfMarketingListEnabled()
    {
      return (!this.DataItemCreated) ||
              (this.IsEditable() && !MarketingHelper.IsEmailkampaneczCampaignSent(this.DataItem, this.ItemStore));
    }

    /// <summary>
    /// Items that are not email campaigns always allow mail merge. Campaigns need a saved, editable
    /// item whose campaign has not been sent.
    /// </summary>
    internal bool IsStartMailMergeEnabled()
    {
      if (!MarketingHelper.IsEmailkampaneczCampaign(this.DataItem, this.ItemStore))
        return true;

      return this.DataItemCreated && this.IsEditable()
        && !MarketingHelper.IsEmailkampaneczCampaignSent(this.DataItem, this.ItemStore);
    }

    /// <summary>
    /// Requires a saved, editable item that is an email campaign, has been sent and has a non-empty
    /// campaign hash. The helper calls are skipped when the first check already fails.
    /// </summary>
    internal bool IsCheckMarketingResultsEnabled()
    {
      var isEnabled = this.DataItemCreated && this.IsEditable();

      if (isEnabled)
      {
        isEnabled &= MarketingHelper.IsEmailkampaneczCampaign(this.DataItem, this.ItemStore)
          && MarketingHelper.IsEmailkampaneczCampaignSent(this.DataItem, this.ItemStore)
          && !string.IsNullOrEmpty(this.GetCampaignHash());
      }

      return isEnabled;
    }

    /// <summary>
    /// Callers treat a null or empty result as meaning the item has no campaign hash.
    /// </summary>
    internal string GetCampaignHash()
    {
      return this.DataItem.GetString("EmailCampaignHash", null);
    }

    /// <summary>
    /// Saves first and stops if the save fails. Sending goes ahead only when the account check
    /// succeeds and reports an active account.
    /// </summary>
    internal void SendBulkEmailThroughEmailkampane()
    {
      if (this.ParentItemDetailForm.IsChanged())
      {
        var dialogResult = this.ParentItemDetailForm.SaveItem(false, true, true);
        if (!dialogResult)
          return;
      }

      bool isActive;
      if (EFMarketingModule.TryCheckIfEmailCampaignAccountIsActive(this.ItemStore, true, out isActive, this) && isActive)
      {
        // Locks the type before processing, as OnLoad does for items that already have a campaign
        // hash.
        this.cboMarketingType.ReadOnly = true;
        var emailCampaignCreator = new EmailCampaignCreator(this.ParentItemDetailForm);
        var marketingListContactEmails = this.GetMarketingListContactEmails();
        emailCampaignCreator.ProcessEmailCampaign(marketingListContactEmails);
      }
    }

    /// <summary>
    /// Sends the print type, the folder and the item id to the remote PrintMilhaMailMerge command.
    /// </summary>
    private void PrintItems(string type)
    {
      var args = new Hashtable()
      {
        {"Type", type},
        {"Folder", "Marketing"},
        {"ItemId", this.ItemGuid}
      };

      jalsaRen.Core.Remoting.RemoteObjectCaller.ExecuteCommand(jalsaRen.Core.Enums.RemoteCommands.PrintMilhaMailMerge, args);
    }

    private List<jalsaRen.Core.Api.Emailkampanecz.Models.Contact> GetMarketingListContactEmails()
    {
      // Filter: rows of this marketing item whose Email1Address is neither null nor empty and
      // whose state is not removed. The GUID is passed as a query parameter.
      var columns = string.Format(@"[MarketingGUID] = @MarketingGUID AND 
                  [Email1Address] IS NOT NULL AND 
                  [Email1Address] <> '' AND ItemState <> {0}", (int)ItemState.isRemoved);
      var parameters = new DbQueryParameter("@MarketingGUID", this.DataItem.ItemGuid).ConvertToArray();
      var items = this.ItemStore.SearchItems(columns, "MarketingList", parameters);
      var marketingList = new List<jalsaRen.Core.Api.Emailkampanecz.Models.Contact>();

      // With no matching rows the result is an empty list, never null.
      if (items.IsEmpty()) return marketingList;

      var contactItemTable = ModuleManager.GetTableDefinition(this.ItemStore, "MarketingList");
      // Each row is wrapped in a Contact together with the MarketingList table definition.
      Array.ForEach(items, x => marketingList.Add(new jalsaRen.Core.Api.Emailkampanecz.Models.Contact(this.ItemStore, contactItemTable, x)));
      return marketingList;
    }

    internal bool IsMarketingEmailCampaign()
    {
      // Returns false when no type is chosen. Otherwise it compares the chosen GUID with that of
      // the "Emailkampanecz" value of the MarketingType enumeration.
      var marketingType = (Guid?)this.cboMarketingType.EditValue;
      if (!marketingType.HasValue) return false;

      var enumManager = new EnumerationsManager(this.ItemStore, true);
      var enumValueItem = enumManager.GetEnumValueItemByName("Emailkampanecz", "MarketingType");
      return enumValueItem.ItemGuid == marketingType;
    }

    #region Event Handlers

    private void OnLoad(object sender, EventArgs e)
    {
      // Only existing items that are email campaigns with a campaign hash get a read-only type.
      if (!this.IsNewItem && this.IsMarketingEmailCampaign() && !string.IsNullOrEmpty(this.GetCampaignHash()))
      {
        this.cboMarketingType.ReadOnly = true;
      }
    }

    private void OnAfterSaved(object sender, SaveItemEventArgs e)
    {
      // Queues the stored procedure job with the item GUID, its last modifier and its Private
      // flag, where a missing flag counts as false.
      var updatePrivateFieldQueryParams = new[]
          {
              new DbQueryParameter("@MarketingGUID", DataItem.ItemGuid),
              new DbQueryParameter("@ModifiedByGUID", DataItem.GetGuid("ModifiedByGUID")),
              new DbQueryParameter("@Private", DataItem.GetBoolean("Private", false).Value)
          };
      ItemStore.InsertIntoQueuedJobs("jalsaRenSPLocal_UpdatePrivateFieldOnMarketingListItems", updatePrivateFieldQueryParams);
    }

    private void OnAfterRefreshed(object sender, RefreshFormEventArgs e)
    {
      // The refresh done when an already opened form is shown does not fetch statistics.
      if (e.IsOnShowOpenedFormRefresh)
        return;

      if (string.IsNullOrEmpty(this.GetCampaignHash()))
        return;

      bool isAccountActive;
      // When the account check itself fails, the method returns silently. An inactive account
      // shows the "NotActiveAccount" message instead.
      if (!EFMarketingModule.TryCheckIfEmailCampaignAccountIsActive(this.ItemStore, false, out isAccountActive, this))
        return;

      if (!isAccountActive)
      {
        Messages.Inform(this, "NotActiveAccount");
        return;
      }

      var dataRefresher = new EmailCampaignStatisticsRefresher(this.ItemStore, (WorkflowBusinessObject)this.DataItem);
      // Only a refresh that reports changes triggers the data update notice and a reload of the
      // form.
      if (dataRefresher.Refresh())
      {
        DataStorage.NotifyAboutDataUpdate();
        this.ParentItemDetailForm.RefreshForm(false, false, false);
      }
    }

    #endregion
  }
}
