/*
 * Asks the user for a name under which to save a grid view, offering the names of existing
 * personal and shared views in a drop-down list. The visible combo box drives a hidden txtFileAs
 * box: selecting an entry copies its name and shared flag into the dialog, and any combo text is
 * mirrored into txtFileAs, which FileAs reads back. ValidateUserInput rejects empty names and
 * backslashes, then defers to ValidateUserViewName subscribers. If a subscriber reports an
 * existing view, the user is asked whether to replace it. On load, license checks decide whether
 * the share check box is hidden, shrinking the form, or shown as restricted.
 */
using System;
using System.Linq;

using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Controls;
using jalsaRen.Core.GUI.Data;
using jalsaRen.Core.GUI.Enums;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.SettingsProviders;
using jalsaRen.Core.Interfaces;
using static jalsaRen.Core.Utility;

namespace jalsaRen.Core.GUI.Dialogs
{
    public class jalsaRenEnterUserViewNameDialog : SaveAsDialog
    {
        /// <summary>
        /// itemStore is checked before InitializeComponent runs, so a null store fails before any
        /// controls are built. The existing view names are loaded straight after the controls are
        /// created, because FillExistingViewsList fills the combo box that InitializeComponent
        /// makes.
        /// </summary>
        public jalsaRenEnterUserViewNameDialog(IUserLicenseLocalItemStore itemStore, UserSettings userSettingsProvider, string settingsBasePath)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore");
            }

            this.InitializeComponent();
            this.itemStore = itemStore;
            this.FillExistingViewsList(userSettingsProvider, settingsBasePath);
        }
        
        public event EventHandler<UserViewNameValidationEventArgs> ValidateUserViewName;


        /// <summary>
        /// The getter trims, so "  Sales " reads as "Sales" and a blank entry reads as empty. The
        /// setter only selects a listed descriptor whose Name equals the value and whose IsShared
        /// matches the current check box. The selection handler then sets the combo text, and the
        /// text handler copies it into txtFileAs. If no descriptor matches, nothing changes.
        /// </summary>
        public override string FileAs
        {
            get
            {
                return txtFileAs.Text.Trim();
            }
            set
            {
                GridUserViewDescriptor gridUserViewDescriptor =
                    viewNameComboBox.Properties.Items.OfType<GridUserViewDescriptor>()
                        .FirstOrDefault(x => x.Name == value && x.IsShared == this.ShareWithEveryone);

                if (gridUserViewDescriptor == null)
                {
                    return;
                }
                this.viewNameComboBox.SelectedItem = gridUserViewDescriptor;
            }
        }

		public bool ShareWithEveryone
		{
			get { return chkShareWithEveryone.Checked; }
			set { chkShareWithEveryone.Checked = value; }
		}

        protected override string FormTitleTranslateKey
        {
            get { return "UserViews_EnterViewName"; }
        }

        protected override string DialogPromptTranslateKey
        {
            get { return "UserViews_ViewName"; }
        }

        /// <summary>
        /// The checks run in a fixed order: empty name, backslash, subscriber validation, then the
        /// replace prompt. The first failing check shows its message and returns false, which keeps
        /// the dialog open.
        /// </summary>
        protected override bool ValidateUserInput()
        {
            if (string.IsNullOrEmpty(FileAs))
            {
                MessageBoxHelper.Inform(this, ResourceManager.GetResourceString("SaveView_EmptyName")
                    , System.Windows.Forms.MessageBoxButtons.OK);

                return false;
            }

            if (FileAs.Contains("\\"))
            {
                MessageBoxHelper.Inform(this, ResourceManager.GetResourceString("SaveView_IllegalChars")
                    , System.Windows.Forms.MessageBoxButtons.OK);

                return false;
            }

			// e stays null when nothing subscribes to ValidateUserViewName, so the replace prompt
			// below is skipped and any non-empty name without a backslash is accepted.
			UserViewNameValidationEventArgs e = null;
            if (ValidateUserViewName != null)
			{
                e = new UserViewNameValidationEventArgs(this.FileAs, this.ShareWithEveryone);
				this.ValidateUserViewName(this, e);
				if (!e.Result)
				{
					return false;
				}
			}

            // Suppose a subscriber sets Result to true and ExistingUserViewName to "Sales". The
            // user is asked to replace "Sales". Answering Yes sets FileAs to "Sales", so the
            // matching listed view with the same shared flag is selected. Any other answer returns
            // false.
            if (e?.ExistingUserViewName != null)
            {
                string existingUserViewName = e.ExistingUserViewName;
                if (e.Result)
                {

                    if (MessageBoxHelper.Ask(this, String.Format(ResourceManager.GetResourceString("SaveView_ReplaceView"), existingUserViewName)
                                             ,System.Windows.Forms.MessageBoxIcon.Question,System.Windows.Forms. MessageBoxDefaultButton.Button1) == System.Windows.Forms.DialogResult.Yes)
                    {
                        this.FileAs = existingUserViewName;
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Personal views are added first, then shared views, into one list. The same name can
        /// therefore appear twice, told apart only by the descriptor's IsShared flag.
        /// </summary>
        private void FillExistingViewsList(UserSettings userSettingsProvider, string settingsBasePath)
        {
            GridViewType[] columnsTypes = new[] {GridViewType.UserViews, GridViewType.SharedUserViews};
            foreach (var columnsType in columnsTypes)
            {
                string configFilePath = LayoutPathProvider.GetUserViewNamesPath(settingsBasePath, columnsType);
                var userViews = userSettingsProvider.GetUserViews(configFilePath);
                this.viewNameComboBox.Properties.Items.AddRange(userViews);
            }
        }

        /// <summary>
        /// This only acts when the license restricts shared views. With restricted features hidden,
        /// the check box is removed and the form shrinks by its height. Otherwise the box stays
        /// visible, marked as restricted by SharedUserViews in place of the functionality the
        /// designer set.
        /// </summary>
        private void CheckLicenseRestriction()
        {
            if (this.itemStore.UserLicenseHelper.IsFunctionalityRestrictedByLoadedLicense(Licence.Enumerations.Functionality.SharedUserViews, out _))
            {
                if (!ApplicationSettings.ShowFeaturesRestrictedByCurrentLicence)
                {
                    this.chkShareWithEveryone.Visible = false;

                    this.Height -= this.chkShareWithEveryone.Height;
                }
                else
                {
                    this.chkShareWithEveryone.RestrictedByFunctionality = Licence.Enumerations.Functionality.SharedUserViews;
                }
            }
        }

        private void jalsaRenEnterUserViewNameDialog_Load(object sender, System.EventArgs e)
        {
            CheckLicenseRestriction();
        }

        /// <summary>
        /// A selection is applied only when it is a GridUserViewDescriptor. The check box is set
        /// before the text, so the shared flag is already current when FileAs is read.
        /// </summary>
        private void OnViewNameComboBoxSelectedIndexChanged(object sender, System.EventArgs e)
        {
            if (this.viewNameComboBox.SelectedIndex != -1)
            {
                GridUserViewDescriptor gridUserViewDescriptor = this.viewNameComboBox.SelectedItem as GridUserViewDescriptor;
                if (gridUserViewDescriptor != null)
                {
                    chkShareWithEveryone.Checked = gridUserViewDescriptor.IsShared;
                    this.viewNameComboBox.Text = gridUserViewDescriptor.Name;
                }
            }
        }

        /// <summary>
        /// This keeps txtFileAs, the hidden source of FileAs, equal to whatever is typed or
        /// selected in the combo box.
        /// </summary>
        private void OnViewNameComboBoxTextChanged(object sender, System.EventArgs e)
        {
            txtFileAs.Text = viewNameComboBox.Text;
        }

        private readonly IUserLicenseLocalItemStore itemStore;

        #region Dispose

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                    components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Designer Generated Code

        private System.ComponentModel.IContainer components;
        private jalsaRen.Core.GUI.Controls.FunctionalityRestrictingCheckBox chkShareWithEveryone;
        private DevExpress.XtraEditors.ComboBoxEdit viewNameComboBox;

        /// <summary>
        /// Method for Designer support - do not modify the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.chkShareWithEveryone = new jalsaRen.Core.GUI.Controls.FunctionalityRestrictingCheckBox();
            this.viewNameComboBox = new DevExpress.XtraEditors.ComboBoxEdit();
            ((System.ComponentModel.ISupportInitialize)(this.txtFileAs.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShareWithEveryone.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.viewNameComboBox.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // txtFileAs
            // 
            this.txtFileAs.Properties.Mask.AutoComplete = DevExpress.XtraEditors.Mask.AutoCompleteType.None;
            this.txtFileAs.Properties.Mask.EditMask = @"[^\\]*";
            this.txtFileAs.Properties.Mask.MaskType = DevExpress.XtraEditors.Mask.MaskType.RegEx;
            this.txtFileAs.Properties.MaxLength = 64;
            this.txtFileAs.TabIndex = 1;
            this.txtFileAs.Visible = false;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(78, 79);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "BUTTON_OK";
            this.btnOK.Translate = "OK";
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new System.Drawing.Point(159, 79);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "BUTTON_CANCEL";
            this.btnCancel.Translate = "Cancel";
            // 
            // lblPrompt
            // 
            this.lblPrompt.Appearance.Options.UseTextOptions = true;
            this.lblPrompt.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblPrompt.TabIndex = 0;
            // 
            // chkShareWithEveryone
            // 
            this.chkShareWithEveryone.Location = new System.Drawing.Point(11, 53);
            this.chkShareWithEveryone.Name = "chkShareWithEveryone";
            this.chkShareWithEveryone.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.chkShareWithEveryone.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.chkShareWithEveryone.Properties.AppearanceReadOnly.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(40)))), ((int)(((byte)(40)))), ((int)(((byte)(40)))));
            this.chkShareWithEveryone.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            this.chkShareWithEveryone.Properties.Caption = "ShareWithEveryone";
            this.chkShareWithEveryone.RestrictedByFunctionality = global::jalsaRen.Core.Licence.Enumerations.Functionality.Gdpr;
            this.chkShareWithEveryone.Size = new System.Drawing.Size(223, 20);
            this.chkShareWithEveryone.TabIndex = 2;
            this.chkShareWithEveryone.Translate = "ShareWithEveryone";
            // 
            // viewNameComboBox
            // 
            this.viewNameComboBox.Location = new System.Drawing.Point(11, 27);
            this.viewNameComboBox.Name = "viewNameComboBox";
            this.viewNameComboBox.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.viewNameComboBox.Size = new System.Drawing.Size(223, 20);
            this.viewNameComboBox.TabIndex = 1;
            this.viewNameComboBox.SelectedIndexChanged += new System.EventHandler(this.OnViewNameComboBoxSelectedIndexChanged);
            this.viewNameComboBox.TextChanged += new System.EventHandler(this.OnViewNameComboBoxTextChanged);
            // 
            // jalsaRenEnterUserViewNameDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(246, 114);
            this.Controls.Add(this.viewNameComboBox);
            this.Controls.Add(this.chkShareWithEveryone);
            this.Name = "jalsaRenEnterUserViewNameDialog";
            this.Text = "Enter view name";
            this.Load += new System.EventHandler(this.jalsaRenEnterUserViewNameDialog_Load);
            this.Controls.SetChildIndex(this.txtFileAs, 0);
            this.Controls.SetChildIndex(this.btnOK, 0);
            this.Controls.SetChildIndex(this.btnCancel, 0);
            this.Controls.SetChildIndex(this.lblPrompt, 0);
            this.Controls.SetChildIndex(this.chkShareWithEveryone, 0);
            this.Controls.SetChildIndex(this.viewNameComboBox, 0);
            ((System.ComponentModel.ISupportInitialize)(this.txtFileAs.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.chkShareWithEveryone.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.viewNameComboBox.Properties)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

    }

    /// <summary>
    /// Result defaults to false, so a subscriber must set it to true or every name is rejected.
    /// ExistingUserViewName, when set, makes the dialog ask whether to replace that view.
    /// </summary>
    public class UserViewNameValidationEventArgs : System.EventArgs
    {
        public UserViewNameValidationEventArgs(string userViewName, bool shareWithEveryone)
        {
            this.UserViewName = userViewName;
            this.IsUserViewSharedWithEveryone = shareWithEveryone;
        }

        public string UserViewName { get; }

        public bool IsUserViewSharedWithEveryone { get; }

        public bool Result { get; set; }

		public string ExistingUserViewName { get; set; }

		public string Message { get; set; }
    }
}
