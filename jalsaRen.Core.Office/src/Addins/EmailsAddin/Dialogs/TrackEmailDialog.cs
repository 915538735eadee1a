/*
 * Provides the modal dialog in which a mail item is tracked: the user chooses a superior item,
 * categories, an optional follow-up date and a GDPR flag. The constructor validates its arguments,
 * reads whether tracking is forced, builds the controls, and then applies the forced-tracking
 * rule, field permissions and the global GDPR setting to the controls. Initialize must be called
 * before the lookup and the category box are used. Callers read the choices back through the
 * properties and GetSelectedCategories. While tracking is forced, the Cancel button is disabled
 * and OnClosing refuses any close that would yield Cancel.
 */
using DevExpress.XtraEditors;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.Helpers;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using jalsaRen.Core.Office.Addins.EmailsAddin.Controls;
using jalsaRen.Core.Office.Addins.EmailsAddin.Controls.Base;
using jalsaRen.Core.Resources;

namespace jalsaRen.Core.Office.Addins.EmailsAddin.Dialogs
{
    [ComVisible(false)]
    public class TrackEmailDialog : jalsaRenDialog, IOutlookDialog
    {
        /// <summary>
        /// Read once in the constructor; both the disabled Cancel button and the veto in OnClosing
        /// depend on it.
        /// </summary>
        private readonly bool isEmailTrackingForced;

        private System.ComponentModel.IContainer components;
        private jalsaRen.Core.GUI.Lang.PrintableLangButton btnOK;
        private jalsaRen.Core.GUI.Lang.PrintableLangButton btnCancel;
        private TrackDialogEmailMultiObjectLookup lukSuperiorItem;
        /// <summary>
        /// InitializeComponent creates the base EmailCategoryBoxBase rather than EmailCategoryBox,
        /// so the save-on-change logic of that subclass does not run here; the selection is read
        /// back through GetSelectedCategories.
        /// </summary>
        private EmailCategoryBoxBase emailCategoryBox;
        private jalsaRen.Core.GUI.Common.Lang.LangLabel lblCategories;
        private jalsaRen.Core.GUI.Common.Lang.LangLabel lblGdprRelevant;
        private jalsaRen.Core.GUI.jalsaRenCheckBox chbGdprRelevant;
        private jalsaRen.Core.GUI.Common.Lang.LangLabel lblFollowUp;
        private jalsaRen.Core.GUI.jalsaRenDateEdit dteFollowUp;
        private jalsaRen.Core.GUI.Common.Lang.LangLabel lblSuperiorItem;

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="TrackEmailDialog"/> class.
        /// </summary>
        /// <param name="itemStore">The item store.</param>
        /// <param name="mailItem">The mail item.</param>
        /// <exception cref="ArgumentNullException">
        /// itemStore
        /// or
        /// mailItem
        /// </exception>
        public TrackEmailDialog(IUserLicenseLocalItemStore itemStore, MailItem mailItem)
        {
            if (itemStore == null) throw new ArgumentNullException("itemStore");
            if (mailItem == null) throw new ArgumentNullException("mailItem");

            ItemStore = itemStore;
            MailItem = mailItem;

            // Must be computed before the control setup below, which reads it.
            isEmailTrackingForced = EmailsTrackingHelper.IsEmailTrackingForced(ItemStore);

            InitializeComponent();

            // Runs after InitializeComponent because the buttons, date edit and GDPR controls only
            // exist from that point.
            btnCancel.Enabled = !isEmailTrackingForced;
            SetFollowUpControlStatus();
            SetGdprControlStatus();
        }

        protected internal MailItem MailItem { get; }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets the item unique indentifier.
        /// </summary>
        /// <value>The item unique indentifier.</value>
        public Guid ItemGuid => MailItem.ItemGuid.Value;

        public string FolderName => MailItem.FolderName;

        /// <summary>
        /// Gets the form manager.
        /// </summary>
        /// <value>The form manager.</value>
        public IFormManager FormManager => jalsaRen.Core.Office.FormManager.Instance;

        /// <summary>
        /// Gets the item store.
        /// </summary>
        /// <value>The item store.</value>
        public IUserLicenseLocalItemStore ItemStore { get; }

        /// <summary>
        /// Gets the superior item identifier.
        /// </summary>
        /// <value>The superior item identifier.</value>
        public Guid? SuperiorItemIdentifier => lukSuperiorItem.SelectedItemGuid;

        /// <summary>
        /// Gets the name of the superior item folder.
        /// </summary>
        /// <value>The name of the superior item folder.</value>
        public string SuperiorItemFolderName => lukSuperiorItem.SelectedItemFolderName;

        /// <summary>
        /// Gets a value indicating whether mail is GDPR relevant.
        /// </summary>
        /// <value>A value indicating whether mail is GDPR relevant.</value>
        public bool IsGdprRelevant => chbGdprRelevant.Checked;

        /// <summary>
        /// Gets the follow up date.
        /// </summary>
        /// <value>The follow up date.</value>
        internal DateTime? FollowUpDate => dteFollowUp.EditValue == null ? null : (DateTime?)dteFollowUp.DateTime;
        #endregion

        #region Public methods

        /// <summary>
        /// Returns whatever the category box currently holds, so it is meaningful only after
        /// Initialize has loaded the box.
        /// </summary>
        internal EmailCategoryBoxBase.CategoryItemInfo[] GetSelectedCategories()
        {
            return emailCategoryBox.GetSelectedCategories();
        }

        /// <summary>
        /// Sets the superior item.
        /// </summary>
        /// <param name="itemGuid">The item GUID.</param>
        /// <param name="folderName">Name of the folder.</param>
        public void SetSuperiorItem(Guid itemGuid, string folderName)
        {
            // An empty folder name is rejected here, as a null one is, with ArgumentNullException.
            if (string.IsNullOrEmpty(folderName)) throw new ArgumentNullException("folderName");
            lukSuperiorItem.SetValue(itemGuid, folderName);
        }

        public void SelectMailCategories(Guid? mailGuid, bool addDefaultCategories)
        {
            emailCategoryBox.SelectMailCategories(mailGuid, addDefaultCategories);
        }

        /// <summary>
        /// The lookup receives this dialog and the store, the category box receives the store;
        /// neither is prepared by the constructor alone.
        /// </summary>
        public void Initialize()
        {
            lukSuperiorItem.Initialize(this, ItemStore);
            emailCategoryBox.Initialize(ItemStore);
        }

        #endregion
        /// <summary>
        /// Handles the Load event of the TrackEmailDialog control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void TrackEmailDialog_Load(object sender, EventArgs e)
        {
            var curAssembly = GetType().Assembly;

                // The title and button captions are replaced at load time with resource strings
                // from this dialog's assembly, overriding the literal designer texts.
                Text = StaticCachedResourceStringManager.GetResourceString(curAssembly, "SAVE_EMAIL_TO_JALSAREN");
                
                btnOK.Text = StaticCachedResourceStringManager.GetResourceString(curAssembly, "BUTTON_OK");
                btnCancel.Text = StaticCachedResourceStringManager.GetResourceString(curAssembly, "BUTTON_CANCEL");
            // Focus starts on the superior item lookup, the first field in the dialog.
            lukSuperiorItem.SetFocus();
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Form.Closing"/> event.
        /// </summary>
        /// <param name="e">A <see cref="System.ComponentModel.CancelEventArgs"/> that contains the event data.</param>
        protected override void OnClosing(CancelEventArgs e)
        {
            // A modal dialog closed from its title bar also ends with Cancel, so while tracking is
            // forced the user can leave only by confirming with OK.
            if (DialogResult == DialogResult.Cancel && isEmailTrackingForced)
            {
                e.Cancel = true;
                return;
            }

            base.OnClosing(e);
        }

        private void SetFollowUpControlStatus()
        {
            var permissions = new ControlPermissions(ItemStore);
            var userGuid = ItemStore.UserGuid;

            // Both Tasks date fields must be editable for the user to keep the follow-up date; if
            // either is read-only, the date edit is disabled.
            if (permissions.IsFieldEditable("Tasks", "StartDate", userGuid) && permissions.IsFieldEditable("Tasks", "DueDate", userGuid))
                return;

            dteFollowUp.Enabled = false;
        }

        private void SetGdprControlStatus()
        {
            var generalSettings = new GlobalSettingsManager(ItemStore, null);

            if (generalSettings.ApplyGeneralDataProtectionRules)
            {
                // With GDPR rules on, the checkbox stays visible but is disabled unless the user
                // may edit the Emails GDPR field.
                if (new ControlPermissions(ItemStore).IsFieldEditable("Emails", "GDPR", ItemStore.UserGuid))
                    return;

                chbGdprRelevant.Enabled = false;
            }
            else
            {
                // Removes the GDPR row: with the designer layout this is 123 − 97 = 26 pixels, and
                // because the buttons are anchored to the bottom they move up into the freed
                // space.
                Height -= btnOK.Top - lblGdprRelevant.Top;
                chbGdprRelevant.Visible = lblGdprRelevant.Visible = false;
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The labels carry resource keys in Text and Translate; rows sit at y 16, 42, 68 and 94,
        /// with bottom-right anchored buttons at y 123.
        /// </summary>
        private void InitializeComponent()
        {
            this.btnOK = new jalsaRen.Core.GUI.Lang.PrintableLangButton();
            this.btnCancel = new jalsaRen.Core.GUI.Lang.PrintableLangButton();
            this.lblCategories = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.lblGdprRelevant = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.chbGdprRelevant = new jalsaRen.Core.GUI.jalsaRenCheckBox();
            this.lblFollowUp = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            this.dteFollowUp = new jalsaRen.Core.GUI.jalsaRenDateEdit();
            this.emailCategoryBox = new jalsaRen.Core.Office.Addins.EmailsAddin.Controls.Base.EmailCategoryBoxBase();
            this.lukSuperiorItem = new jalsaRen.Core.Office.Addins.EmailsAddin.Controls.TrackDialogEmailMultiObjectLookup();
            this.lblSuperiorItem = new jalsaRen.Core.GUI.Common.Lang.LangLabel();
            ((System.ComponentModel.ISupportInitialize)(this.chbGdprRelevant.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dteFollowUp.Properties.CalendarTimeProperties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dteFollowUp.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emailCategoryBox.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(202, 123);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 5;
            this.btnOK.Text = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(283, 123);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 6;
            this.btnCancel.Text = "Cancel";
            // 
            // lblCategories
            // 
            this.lblCategories.Appearance.Options.UseTextOptions = true;
            this.lblCategories.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblCategories.AutoEllipsis = true;
            this.lblCategories.Location = new System.Drawing.Point(12, 45);
            this.lblCategories.Name = "lblCategories";
            this.lblCategories.Size = new System.Drawing.Size(100, 13);
            this.lblCategories.TabIndex = 1;
            this.lblCategories.Text = "EMAIL_CATEGORIES";
            this.lblCategories.Translate = "EMAIL_CATEGORIES";
            // 
            // lblGdprRelevant
            // 
            this.lblGdprRelevant.Appearance.Options.UseTextOptions = true;
            this.lblGdprRelevant.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblGdprRelevant.AutoEllipsis = true;
            this.lblGdprRelevant.Location = new System.Drawing.Point(12, 97);
            this.lblGdprRelevant.Name = "lblGdprRelevant";
            this.lblGdprRelevant.Size = new System.Drawing.Size(83, 13);
            this.lblGdprRelevant.TabIndex = 3;
            this.lblGdprRelevant.Text = "GDPR_RELEVANT";
            this.lblGdprRelevant.Translate = "GDPR_RELEVANT";
            // 
            // chbGdprRelevant
            // 
            this.chbGdprRelevant.Field = null;
            this.chbGdprRelevant.Location = new System.Drawing.Point(117, 94);
            this.chbGdprRelevant.Name = "chbGdprRelevant";
            this.chbGdprRelevant.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.chbGdprRelevant.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.chbGdprRelevant.Properties.AppearanceReadOnly.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.chbGdprRelevant.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            this.chbGdprRelevant.Properties.Caption = "";
            this.chbGdprRelevant.Size = new System.Drawing.Size(16, 20);
            this.chbGdprRelevant.TabIndex = 4;
            // 
            // lblFollowUp
            // 
            this.lblFollowUp.Appearance.Options.UseTextOptions = true;
            this.lblFollowUp.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblFollowUp.AutoEllipsis = true;
            this.lblFollowUp.Location = new System.Drawing.Point(12, 71);
            this.lblFollowUp.Name = "lblFollowUp";
            this.lblFollowUp.Size = new System.Drawing.Size(61, 13);
            this.lblFollowUp.TabIndex = 7;
            this.lblFollowUp.Text = "FOLLOW_UP";
            this.lblFollowUp.Translate = "FOLLOW_UP";
            // 
            // dteFollowUp
            // 
            this.dteFollowUp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dteFollowUp.EditValue = null;
            this.dteFollowUp.Field = null;
            this.dteFollowUp.Location = new System.Drawing.Point(117, 68);
            this.dteFollowUp.MinimumSize = new System.Drawing.Size(80, 20);
            this.dteFollowUp.Name = "dteFollowUp";
            this.dteFollowUp.Properties.Appearance.Options.UseTextOptions = true;
            this.dteFollowUp.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
            this.dteFollowUp.Properties.CalendarTimeProperties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.dteFollowUp.Properties.MaxValue = new System.DateTime(9999, 12, 31, 23, 59, 59, 997);
            this.dteFollowUp.Properties.MinValue = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.dteFollowUp.Size = new System.Drawing.Size(241, 20);
            this.dteFollowUp.TabIndex = 8;
            // 
            // emailCategoryBox
            // 
            this.emailCategoryBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.emailCategoryBox.EditValue = "";
            this.emailCategoryBox.Location = new System.Drawing.Point(117, 42);
            this.emailCategoryBox.Name = "emailCategoryBox";
            this.emailCategoryBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.emailCategoryBox.Size = new System.Drawing.Size(241, 20);
            this.emailCategoryBox.TabIndex = 2;
            // 
            // lukSuperiorItem
            // 
            this.lukSuperiorItem.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lukSuperiorItem.LayoutFolderName = "Emails";
            this.lukSuperiorItem.LayoutKey = "EmailSuperiorItem";
            this.lukSuperiorItem.Location = new System.Drawing.Point(117, 16);
            this.lukSuperiorItem.MinimumSize = new System.Drawing.Size(160, 20);
            this.lukSuperiorItem.Name = "lukSuperiorItem";
            this.lukSuperiorItem.Size = new System.Drawing.Size(241, 20);
            this.lukSuperiorItem.TabIndex = 0;
            // 
            // lblSuperiorItem
            // 
            this.lblSuperiorItem.Appearance.Options.UseTextOptions = true;
            this.lblSuperiorItem.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblSuperiorItem.AutoEllipsis = true;
            this.lblSuperiorItem.Location = new System.Drawing.Point(12, 19);
            this.lblSuperiorItem.Name = "lblSuperiorItem";
            this.lblSuperiorItem.Size = new System.Drawing.Size(110, 13);
            this.lblSuperiorItem.TabIndex = 9;
            this.lblSuperiorItem.Text = "EMAIL_PARENT_LABEL";
            this.lblSuperiorItem.Translate = "EMAIL_PARENT_LABEL";
            // 
            // TrackEmailDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(370, 158);
            this.Controls.Add(this.lblSuperiorItem);
            this.Controls.Add(this.dteFollowUp);
            this.Controls.Add(this.lblFollowUp);
            this.Controls.Add(this.chbGdprRelevant);
            this.Controls.Add(this.lblGdprRelevant);
            this.Controls.Add(this.lblCategories);
            this.Controls.Add(this.emailCategoryBox);
            this.Controls.Add(this.lukSuperiorItem);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TrackEmailDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Insert e-mail to jalsaRen-CRM";
            this.Load += new System.EventHandler(this.TrackEmailDialog_Load);
            ((System.ComponentModel.ISupportInitialize)(this.chbGdprRelevant.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dteFollowUp.Properties.CalendarTimeProperties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dteFollowUp.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emailCategoryBox.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
