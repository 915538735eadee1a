/*
 * Shows a modal choice of which records to create from a lead: a project, a company and/or a
 * contact. On load a default box is ticked from global settings, then each box is hidden, disabled
 * or license-locked according to module access, create permission, whether the lead has a customer
 * or contact filled in, and license restrictions. The checkbox change handlers cascade: ticking
 * project makes company and contact follow what the lead has filled and disables them, and ticking
 * company does the same for contact. The Yes button is enabled while at least one box is ticked,
 * and the choice is read back through CreateProject, CreateCompany and CreateContact.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Common.Editors;
using jalsaRen.Core.GUI.Common.Helpers;
using jalsaRen.Core.GUI.Common.Lang;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Lang;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.Licence.Restrictions;
using jalsaRen.Core.Resources;
using EFLead.Layout;
using PictureEdit = DevExpress.XtraEditors.PictureEdit;

namespace EFLead.Controls
{
    public class ConvertDialog : OutlookDialog
    {
        #region Declarations

        /// <summary>
        /// Source of the IsCustomerFilled and IsContactFilled flags, which are read on load and
        /// again on every checkbox change.
        /// </summary>
        private readonly ItemDetailContainerBase itemDetailContainer;

        private IContainer components;
        private PrintableLangButton btnYes;
        private PrintableLangButton btnNo;
        private DevExpress.XtraEditors.StyleController styleController;
        private PrintableLangLabel lblPart1;
        private PrintableLangLabel lblPart2;
        private PrintableLangCheckBox cbProject;
        private PrintableLangCheckBox cbCompany;
        private PrintableLangGroupBox gbxMain;
        private PrintableLangCheckBox cbContact;

        #endregion

        #region Contructor

        public ConvertDialog(IUserLicenseLocalItemStore itemStore, IFormManager formManager, ItemDetailContainerBase itemDetailContainer) :
            base(itemStore, formManager)
        {
            InitializeComponent();
            this.itemDetailContainer = itemDetailContainer;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Order matters. Unticking a box fires the cascade handlers, which can re-enable later
        /// boxes, so later steps must reapply their own disables. Hiding also moves rows: with
        /// designer tops 42, 67 and 92, a missing Projects module gives contact 67 and company 42.
        /// If Companies is missing too, contact then takes company's 42.
        /// </summary>
        private void SetCorrectCheckboxStates()
        {
            SetProjectCheckBoxState();
            SetCompanyCheckBoxState();
            SetContactCheckBoxState();
        }

        private void SetProjectCheckBoxState()
        {
            // Check if Projects are enabled
            bool projectsModuleInstalled = permissionsManager.IsModuleAccessible("Projects", false);
            if (!projectsModuleInstalled)
            {
                cbProject.Checked = cbProject.Visible = false;

                // Swap positions of Customer and Contact 
                cbContact.Top = cbCompany.Top;
                cbCompany.Top = cbProject.Top;

                return;
            }

            // A license restriction takes precedence and skips the permission check, so the box
            // stays enabled but is locked through its EditValueChanging handler.
            if (IsConvertLeadToProjectRestrictedByLicense(out var restriction))
            {
                ApplyConvertToProjectRestriction(restriction);
                return;
            }
            
            // If user doesn't have the rights to create a project disable the option
            if (!permissionsManager.CanCreateItemsInModule("Projects"))
            {
                DisableCheckbox(cbProject, "NO_PERMISSIONS");
            }
        }

        private void SetCompanyCheckBoxState()
        {
            // Check if Companies are enabled
            bool companyInstalled = permissionsManager.IsModuleAccessible("Companies", false);
            if (!companyInstalled)
            {
                cbCompany.Checked = cbCompany.Visible = false;

                // Swap positions of Contact
                cbContact.Top = cbCompany.Top;

                return;
            }

            // If no company is filled in the Lead cannot be converted to a company
            if (!itemDetailContainer.IsCustomerFilled)
            {
                // Both this and the permission check can apply, in which case both reason suffixes
                // are appended to the caption in turn.
                DisableCheckbox(cbCompany, "NOT_FILLED");
            }
            // If user doesn't have the rights to create a company disable the option
            if (!permissionsManager.CanCreateItemsInModule("Companies"))
            {
                DisableCheckbox(cbCompany, "NO_PERMISSIONS");
            }
        }

        private void SetContactCheckBoxState()
        {
            // Check if Contacts are enabled
            if (!permissionsManager.IsModuleAccessible("Contacts", false))
            {
                cbContact.Checked = cbContact.Visible = false;
                return;
            }

            // If no contact is filled in the Lead cannot be converted to a contact
            if (!itemDetailContainer.IsContactFilled)
            {
                DisableCheckbox(cbContact, "NOT_FILLED");
            }
            // If user doesn't have the rights to create a contact disable the option
            if (!permissionsManager.CanCreateItemsInModule("Contacts"))
            {
                DisableCheckbox(cbContact, "NO_PERMISSIONS");
            }
        }

        /// <summary>
        /// Unticking raises CheckedChanged and so runs the cascade before the box is disabled.
        /// </summary>
        private void DisableCheckbox(PrintableLangCheckBox checkbox, string messageResourceKey)
        {
            checkbox.Checked = checkbox.Enabled = false;
            // The reason is looked up in this assembly's resources and appended in brackets to the
            // existing caption.
            checkbox.Text = checkbox.Text + " (" + StaticCachedResourceStringManager.GetResourceString(Assembly.GetExecutingAssembly(), messageResourceKey) + ")";
        }

        #endregion

        #region Events

        private void OnLoad(object sender, EventArgs e)
        {
            Text = StaticCachedResourceStringManager.GetResourceString(Assembly.GetExecutingAssembly(), "LEAD_CONVERT");

            // Setting Checked here fires the cascade handlers and enables Yes before any
            // restriction is applied.
            var globalSettingsManager = new GlobalSettingsManager(ItemStore, null);
            if (globalSettingsManager.ConvertToProject)
            {
                cbProject.Checked = true;
            }
            else
            {
                cbCompany.Checked = true;
            }

            // Runs after the default so that hidden, disabled or locked boxes override the default
            // tick.
            SetCorrectCheckboxStates();
        }

        private void OnYesButtonClick(object sender, EventArgs e)
        {
            // The button's DialogResult closes the dialog; this only shows a busy cursor
            // meanwhile.
            Cursor = Cursors.WaitCursor;
        }

        private void OnNoButtonClick(object sender, EventArgs e)
        {
            Cursor = Cursors.WaitCursor;
        }

        protected override System.Drawing.Icon GetWindowIcon()
        {
            return null;
        }

        #endregion

        #region Properties

        /// <summary>
        /// These read the live checkbox state, so hidden, disabled or license-locked boxes report
        /// false unless something ticked them again.
        /// </summary>
        public bool CreateProject => cbProject.Checked;

        public bool CreateCompany => cbCompany.Checked;

        public bool CreateContact => cbContact.Checked;

        #endregion

        #region Private methods

        private void UpdateYesButtonEnabledStatus()
        {
            // The designer starts Yes disabled; it is recomputed after every checkbox change.
            btnYes.Enabled = cbProject.Checked || cbContact.Checked || cbCompany.Checked;
        }
        
        /// <summary>
        /// Lock icon created by the designer and hidden; it is only shown beside the project box
        /// when a license restricts conversion to a project.
        /// </summary>
        private PictureEdit ProjectsFeatureLock;

        private bool IsConvertLeadToProjectRestrictedByLicense(out LicenseRestriction restriction)
        {
            return ItemStore.UserLicenseHelper.IsFunctionalityRestrictedByLoadedLicense(Functionality.ConvertLeadToProject, out restriction);
        }

        private void ApplyConvertToProjectRestriction(LicenseRestriction restriction)
        {
            cbProject.Checked = false;
            cbProject.SuperTip = LicenseRestrictionsHelper.CreateRestrictedFunctionalitySuperToolTip(restriction);
            // From now on, every attempt to change the box goes through the license check and is
            // cancelled.
            cbProject.EditValueChanging += OnLockedConvertToProjectCheckBoxEditValueChanging;

            int featureLockSize = DevExpressGuiHelper.GetDpiScaledSize(16);
            ProjectsFeatureLock.Image = LicenseRestrictionsHelper.GetFeatureLockedImage(featureLockSize);
            ProjectsFeatureLock.Size = new System.Drawing.Size(featureLockSize, featureLockSize);
            // Places the icon to the left of the box with a scaled gap. The Top is centred on the
            // box: with box height 20 and icon 16, the offset is (20-16)/2 = 2, so top 42 gives
            // 44.
            ProjectsFeatureLock.Left = cbProject.Left - ProjectsFeatureLock.Width - DevExpressGuiHelper.GetDpiScaledSize(4);
            ProjectsFeatureLock.Top = cbProject.Top + (cbProject.Height - ProjectsFeatureLock.Height) / 2;
            ProjectsFeatureLock.Visible = true;
            ProjectsFeatureLock.SuperTip = cbProject.SuperTip;

            // Clicking the lock tries to tick the box, which routes through the EditValueChanging
            // handler and opens the upgrade prompt.
            ProjectsFeatureLock.Click += (sender, e) =>
            {
                cbProject.Checked = true;
            };
        }

        private void cbProject_CheckedChanged(object sender, EventArgs e)
        {
            // Guarded so that a box disabled for lack of permission is never re-enabled here.
            if (permissionsManager.CanCreateItemsInModule("Companies"))
            {
                cbCompany.Enabled = !cbProject.Checked && itemDetailContainer.IsCustomerFilled;
                if (cbProject.Checked)
                {
                    // Setting this raises cbCompany_CheckedChanged as well; the contact block
                    // below runs afterwards and has the final say over contact.
                    cbCompany.Checked = itemDetailContainer.IsCustomerFilled;
                }
            }
            if (permissionsManager.CanCreateItemsInModule("Contacts"))
            {
                // Contact is only enabled while neither project nor company is ticked and the lead
                // has a contact. For example, project ticked with contact filled leaves it
                // disabled but ticked.
                cbContact.Enabled = !cbProject.Checked && !cbCompany.Checked && itemDetailContainer.IsContactFilled;
                if (cbProject.Checked)
                {
                    cbContact.Checked = itemDetailContainer.IsContactFilled;
                }
            }
            UpdateYesButtonEnabledStatus();
        }

        private void cbCompany_CheckedChanged(object sender, EventArgs e)
        {
            if (permissionsManager.CanCreateItemsInModule("Contacts"))
            {
                cbContact.Enabled = !cbCompany.Checked && itemDetailContainer.IsContactFilled;
                if (cbCompany.Checked)
                {
                    cbContact.Checked = itemDetailContainer.IsContactFilled;
                }
            }
            UpdateYesButtonEnabledStatus();
        }

        private void cbContact_CheckedChanged(object sender, EventArgs e)
        {
            UpdateYesButtonEnabledStatus();
        }

        /// <summary>
        /// The license is checked again at change time; if it no longer restricts, the change goes
        /// through unhindered.
        /// </summary>
        private void OnLockedConvertToProjectCheckBoxEditValueChanging(object sender, ChangingEventArgs e)
        {
            if (!IsConvertLeadToProjectRestrictedByLicense(out var restriction))
            {
                return;
            }

            UpgradeUserLicenseDialog.Show(restriction, dialogResult =>
            {
                // If the user did not click the upgrade button (cancelled the dialog), they shouldn't experience any changes
                if (dialogResult != DialogResult.OK)
                {
                    return;
                }

                // After a successful upgrade the lock is removed, so the next click changes the
                // box normally.
                cbProject.EditValueChanging -= OnLockedConvertToProjectCheckBoxEditValueChanging;
                cbProject.SuperTip = null;
                ProjectsFeatureLock.Visible = false;
            });
            // The attempted change is cancelled whatever the dialog outcome, so the click that
            // opened the prompt never ticks the box itself.
            e.Cancel = true;
        }
        #endregion

        #region Designer

        /// <summary>
        /// Releases the designer component container before the base form cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.btnYes = new jalsaRen.Core.GUI.Lang.PrintableLangButton();
            this.btnNo = new jalsaRen.Core.GUI.Lang.PrintableLangButton();
            this.styleController = new DevExpress.XtraEditors.StyleController();
            this.lblPart1 = new jalsaRen.Core.GUI.Lang.PrintableLangLabel();
            this.lblPart2 = new jalsaRen.Core.GUI.Lang.PrintableLangLabel();
            this.cbProject = new jalsaRen.Core.GUI.Lang.PrintableLangCheckBox();
            this.cbCompany = new jalsaRen.Core.GUI.Lang.PrintableLangCheckBox();
            this.gbxMain = new jalsaRen.Core.GUI.Lang.PrintableLangGroupBox();
            this.ProjectsFeatureLock = new DevExpress.XtraEditors.PictureEdit();
            this.cbContact = new jalsaRen.Core.GUI.Lang.PrintableLangCheckBox();
            ((System.ComponentModel.ISupportInitialize)(this.styleController)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbProject.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCompany.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbxMain)).BeginInit();
            this.gbxMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ProjectsFeatureLock.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbContact.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // btnYes
            // 
            this.btnYes.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnYes.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnYes.Enabled = false;
            this.btnYes.Location = new System.Drawing.Point(254, 152);
            this.btnYes.Name = "btnYes";
            this.btnYes.Size = new System.Drawing.Size(60, 23);
            this.btnYes.TabIndex = 1;
            this.btnYes.Text = "LEAD_CONVERT_DIALOG_YES";
            this.btnYes.Translate = "LEAD_CONVERT_DIALOG_YES";
            this.btnYes.Click += new System.EventHandler(this.OnYesButtonClick);
            // 
            // btnNo
            // 
            this.btnNo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnNo.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnNo.Location = new System.Drawing.Point(320, 152);
            this.btnNo.Name = "btnNo";
            this.btnNo.Size = new System.Drawing.Size(60, 23);
            this.btnNo.TabIndex = 2;
            this.btnNo.Text = "LEAD_CONVERT_DIALOG_NO";
            this.btnNo.Translate = "LEAD_CONVERT_DIALOG_NO";
            this.btnNo.Click += new System.EventHandler(this.OnNoButtonClick);
            // 
            // lblPart1
            // 
            this.lblPart1.Appearance.Options.UseTextOptions = true;
            this.lblPart1.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblPart1.Location = new System.Drawing.Point(12, 23);
            this.lblPart1.Name = "lblPart1";
            this.lblPart1.Size = new System.Drawing.Size(160, 13);
            this.lblPart1.TabIndex = 0;
            this.lblPart1.Text = "LEAD_CONVERT_DIALOG_PART1";
            this.lblPart1.Translate = "LEAD_CONVERT_DIALOG_PART1";
            // 
            // lblPart2
            // 
            this.lblPart2.Appearance.Options.UseTextOptions = true;
            this.lblPart2.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblPart2.Location = new System.Drawing.Point(12, 117);
            this.lblPart2.Name = "lblPart2";
            this.lblPart2.Size = new System.Drawing.Size(160, 13);
            this.lblPart2.TabIndex = 4;
            this.lblPart2.Text = "LEAD_CONVERT_DIALOG_PART2";
            this.lblPart2.Translate = "LEAD_CONVERT_DIALOG_PART2";
            // 
            // cbProject
            // 
            this.cbProject.Location = new System.Drawing.Point(24, 42);
            this.cbProject.Name = "cbProject";
            this.cbProject.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.FromArgb(40, 40, 40);
            this.cbProject.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.cbProject.Properties.AppearanceReadOnly.ForeColor = System.Drawing.Color.FromArgb(40, 40, 40);
            this.cbProject.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            this.cbProject.Properties.Caption = "LEAD_CONVERT_DIALOG_PROJECT";
            this.cbProject.Size = new System.Drawing.Size(356, 20);
            this.cbProject.TabIndex = 1;
            this.cbProject.Translate = "LEAD_CONVERT_DIALOG_PROJECT";
            this.cbProject.CheckedChanged += new System.EventHandler(this.cbProject_CheckedChanged);
            // 
            // cbCompany
            // 
            this.cbCompany.Location = new System.Drawing.Point(24, 67);
            this.cbCompany.Name = "cbCompany";
            this.cbCompany.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.FromArgb(40, 40, 40);
            this.cbCompany.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.cbCompany.Properties.AppearanceReadOnly.ForeColor = System.Drawing.Color.FromArgb(40, 40, 40);
            this.cbCompany.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            this.cbCompany.Properties.Caption = "LEAD_CONVERT_DIALOG_COMPANY";
            this.cbCompany.Size = new System.Drawing.Size(356, 20);
            this.cbCompany.TabIndex = 2;
            this.cbCompany.Translate = "LEAD_CONVERT_DIALOG_COMPANY";
            this.cbCompany.CheckedChanged += new System.EventHandler(this.cbCompany_CheckedChanged);
            // 
            // gbxMain
            // 
            this.gbxMain.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gbxMain.Controls.Add(this.ProjectsFeatureLock);
            this.gbxMain.Controls.Add(this.cbContact);
            this.gbxMain.Controls.Add(this.lblPart1);
            this.gbxMain.Controls.Add(this.cbProject);
            this.gbxMain.Controls.Add(this.cbCompany);
            this.gbxMain.Controls.Add(this.lblPart2);
            this.gbxMain.Location = new System.Drawing.Point(6, 7);
            this.gbxMain.Name = "gbxMain";
            this.gbxMain.Size = new System.Drawing.Size(380, 140);
            this.gbxMain.TabIndex = 0;
            this.gbxMain.Text = "LEAD_CONVERT_DIALOG_OPTIONS";
            this.gbxMain.Translate = "LEAD_CONVERT_DIALOG_OPTIONS";
            this.gbxMain.UseTransparentBackground = true;
            // 
            // ProjectsFeatureLock
            // 
            this.ProjectsFeatureLock.Location = new System.Drawing.Point(2, 44);
            this.ProjectsFeatureLock.Name = "ProjectsFeatureLock";
            this.ProjectsFeatureLock.Properties.AllowFocused = false;
            this.ProjectsFeatureLock.Properties.AllowZoom = DevExpress.Utils.DefaultBoolean.False;
            this.ProjectsFeatureLock.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.ProjectsFeatureLock.Properties.Appearance.Options.UseBackColor = true;
            this.ProjectsFeatureLock.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.ProjectsFeatureLock.Properties.ReadOnly = true;
            this.ProjectsFeatureLock.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.ProjectsFeatureLock.Properties.ShowEditMenuItem = DevExpress.Utils.DefaultBoolean.False;
            this.ProjectsFeatureLock.Properties.ShowMenu = false;
            this.ProjectsFeatureLock.Properties.ShowZoomSubMenu = DevExpress.Utils.DefaultBoolean.False;
            this.ProjectsFeatureLock.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Stretch;
            this.ProjectsFeatureLock.Size = new System.Drawing.Size(16, 16);
            this.ProjectsFeatureLock.TabIndex = 5;
            this.ProjectsFeatureLock.Visible = false;
            // 
            // cbContact
            // 
            this.cbContact.Location = new System.Drawing.Point(24, 92);
            this.cbContact.Name = "cbContact";
            this.cbContact.Properties.AppearanceDisabled.ForeColor = System.Drawing.Color.FromArgb(40, 40, 40);
            this.cbContact.Properties.AppearanceDisabled.Options.UseForeColor = true;
            this.cbContact.Properties.AppearanceReadOnly.ForeColor = System.Drawing.Color.FromArgb(40, 40, 40);
            this.cbContact.Properties.AppearanceReadOnly.Options.UseForeColor = true;
            this.cbContact.Properties.Caption = "LEAD_CONVERT_DIALOG_CONTACT";
            this.cbContact.Size = new System.Drawing.Size(356, 20);
            this.cbContact.TabIndex = 3;
            this.cbContact.Translate = "LEAD_CONVERT_DIALOG_CONTACT";
            this.cbContact.CheckedChanged += new System.EventHandler(this.cbContact_CheckedChanged);
            // 
            // ConvertDialog
            // 
            this.AcceptButton = this.btnYes;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnNo;
            this.ClientSize = new System.Drawing.Size(392, 187);
            this.Controls.Add(this.gbxMain);
            this.Controls.Add(this.btnYes);
            this.Controls.Add(this.btnNo);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConvertDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.OnLoad);
            ((System.ComponentModel.ISupportInitialize)(this.styleController)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbProject.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbCompany.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbxMain)).EndInit();
            this.gbxMain.ResumeLayout(false);
            this.gbxMain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ProjectsFeatureLock.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbContact.Properties)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
