/*
 * Shows a dialog that hosts an enum-type editor control and connects it to the management store.
 * The constructor checks its arguments, works out from the enum type item's admin edit mode
 * whether the enum itself may be edited, and passes the item's guid, name and flags to the
 * embedded control. On Load the control loads the enum. Closing with OK asks the control to save
 * and keeps the dialog open if saving fails. Change detection combines the control's own check
 * with the base form's editor tracking, which the base form uses when the user cancels.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common.Editors;
using jalsaRen.Core.GUI.Common.Helpers;
using jalsaRen.Core.GUI.Common.Lang;

namespace jalsaRen.Core.Administration.Pages.EnumsPage
{
    /// <summary>
    /// Dialog for add/modify of enum items.
    /// </summary>
    public class EnumItemDialog : BaseForm
    {
        #region Private data definitions

        /// <summary>
        /// Management store.
        /// </summary>
        private readonly jalsaRenWSManagementStore itemStore;

        /// <summary>
        /// The enum type item.
        /// </summary>
        private readonly Data.OutlookItem enumTypeItem;

        /// <summary>
        /// The window title.
        /// </summary>
        private readonly string windowTitle;

        /// <summary>
        /// Source of data for GUI control.
        /// </summary>
        private BindingSource bindingEnums;

        /// <summary>
        /// Designer container that owns the binding source; Dispose releases it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private LangButton btnOK;
        private LangButton btnCancel;
        /// <summary>
        /// Embedded control that loads, saves and reports changes for the enum; this dialog only
        /// forwards settings and lifecycle calls to it.
        /// </summary>
        private Administration.AdministrationPage.EditEnumTypeUserControl editEnumTypeUserControl;
        private Administration.AdministrationPage.DividingLine dividingLine;
        private PanelControl pnlMain;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="EnumItemDialog" /> class.
        /// </summary>
        /// <param name="itemStore">Store with outlook items.</param>
        /// <param name="icon">An icon displayed as the form icon.</param>
        /// <param name="enumTypeItem">The enum type item.</param>
        /// <param name="windowTitle">The window title; if not <c>null</c> this is used instead of file as.</param>
        /// <exception cref="ArgumentNullException"><paramref name="itemStore"/> is <see langword="null"/>.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="icon"/> is <see langword="null"/>.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="enumTypeItem"/> is <see langword="null"/>.</exception>
        /// <exception cref="ArgumentException"><paramref name="enumTypeItem"/> does not allow editing enum items, last activity, default or visibility.</exception>
        /// <exception cref="NotImplementedException">Enum edit mode determined from <paramref name="enumTypeItem"/> is not implemented.</exception>
        public EnumItemDialog(jalsaRenWSManagementStore itemStore, Icon icon, Data.OutlookItem enumTypeItem, string windowTitle = null)
        {
            // All three arguments are checked before InitializeComponent, so no controls are
            // created for invalid input.
            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore");
            }

            if (icon == null)
            {
                throw new ArgumentNullException("icon");
            }

            if (enumTypeItem == null)
            {
                throw new ArgumentNullException("enumTypeItem");
            }

            this.InitializeComponent();

            // This must follow InitializeComponent, because the control is created there and the
            // designer sets its ItemStore to null; the same store goes to both the field and the
            // control.
            this.itemStore = this.editEnumTypeUserControl.ItemStore = itemStore;
            this.Icon = icon;
            this.enumTypeItem = enumTypeItem;
            // With no title passed, the item's FileAs is used, and SetWindowTitle always shows
            // this stored value.
            this.windowTitle = windowTitle ?? enumTypeItem.FileAs;
            Enums.EnumTypeAdminEditMode enumAdminEditMode = Data.EnumerationsManager.DetermineAdminEditMode(enumTypeItem);
            bool allowEditEnum;
            // Readonly is rejected because rank, default and visibility are always editable here.
            // VisibleRankDefaultOnly leaves only those editable. Editable also allows editing the
            // enum items. Any other mode throws NotImplementedException.
            switch (enumAdminEditMode)
            {
                case Enums.EnumTypeAdminEditMode.Readonly:
                    throw new ArgumentException("This dialog at least always allows to edit rank, default and visibility. Enum '" + enumTypeItem.GetString("EnumName") + "' however denies it.", "enumTypeItem");

                case Enums.EnumTypeAdminEditMode.VisibleRankDefaultOnly:
                    allowEditEnum = false;
                    break;

                case Enums.EnumTypeAdminEditMode.Editable:
                    allowEditEnum = true;
                    break;

                default:
                    throw new NotImplementedException(string.Format("Edit mode '{0}' of enum '{1}' is not implemented.", enumAdminEditMode, enumTypeItem.GetString("EnumName")));
            }

            this.editEnumTypeUserControl.EnumTypeGuid = enumTypeItem.ItemGuid;
            // These settings override the designer defaults and must be in place before the Load
            // event, when the control loads the enum from them.
            this.editEnumTypeUserControl.EnumName = enumTypeItem.GetString("EnumName"); // May be null if enum type is new.
            this.editEnumTypeUserControl.AllowEditEnum = allowEditEnum;
            // Both flags must be present on the item, because reading Value of an empty bool?
            // throws InvalidOperationException.
            this.editEnumTypeUserControl.AllowEditLastActivity = enumTypeItem.GetBoolean("AllowEditLastActivity").Value;
            this.editEnumTypeUserControl.RequireDefaultValue = enumTypeItem.GetBoolean("RequireDefaultValue").Value;
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Sets the title of this form.
        /// </summary>
        /// <param name="additionalInformation">Additional information displayed after form name.</param>
        protected override void SetWindowTitle(string additionalInformation = null)
        {
            // The additionalInformation argument is ignored, so callers cannot add text to this
            // dialog's title.
            base.SetWindowTitle(this.windowTitle);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// List loaded, load enumeration.
        /// </summary>
        /// <param name="sender">The event sender.</param>
        /// <param name="e">The <see cref="EventArgs" /> instance containing the event data.</param>
        private void EnumDetail_Load(object sender, EventArgs e)
        {
            // This runs after the constructor has given the control its store, guid, name and edit
            // flags.
            this.editEnumTypeUserControl.LoadEnum();
        }

        /// <summary>
        /// On closing form, saves the data.
        /// </summary>
        /// <param name="e">The <see cref="System.ComponentModel.CancelEventArgs"/> instance containing the event data.</param>
        protected override void OnClosing(CancelEventArgs e)
        {
            // Saving happens only when the dialog closes with OK. If SaveItems returns false,
            // closing is cancelled so the user can correct the data. Closing with Cancel skips
            // saving.
            if ((this.DialogResult == DialogResult.OK) && !this.editEnumTypeUserControl.SaveItems())
            {
                e.Cancel = true;
            }

            base.OnClosing(e);
        }

        /// <summary>
        /// Determines whether the form data items are changed.
        /// </summary>
        /// <returns><c>true</c> if the form data items are changed; otherwise, <c>false</c>.</returns>
        protected override bool IsFormDataChanged()
        {
            // The control's own change check runs first; if it reports nothing, the base flag set
            // by registered editors decides, so a change in either source counts.
            if (this.editEnumTypeUserControl.IsChanged())
            {
                return true;
            }

            return base.IsFormDataChanged();
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.bindingEnums = new System.Windows.Forms.BindingSource(this.components);
            this.btnOK = new jalsaRen.Core.GUI.Common.Lang.LangButton();
            this.btnCancel = new jalsaRen.Core.GUI.Common.Lang.LangButton();
            this.editEnumTypeUserControl = new jalsaRen.Core.Administration.AdministrationPage.EditEnumTypeUserControl();
            this.dividingLine = new jalsaRen.Core.Administration.AdministrationPage.DividingLine();
            this.pnlMain = new jalsaRen.Core.GUI.Common.Editors.PanelControl();
            ((System.ComponentModel.ISupportInitialize)(this.bindingEnums)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlMain)).BeginInit();
            this.pnlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // bindingEnums
            // 
            this.bindingEnums.Sort = "Rank ASC";
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Location = new System.Drawing.Point(646, 426);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "Ok";
            this.btnOK.Translate = "Ok";
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(727, 426);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Translate = "Cancel";
            // 
            // editEnumTypeUserControl
            // 
            this.editEnumTypeUserControl.AllowEditEnum = true;
            this.editEnumTypeUserControl.AllowEditLastActivity = false;
            this.editEnumTypeUserControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.editEnumTypeUserControl.EnumName = null;
            this.editEnumTypeUserControl.EnumTypeGuid = null;
            this.editEnumTypeUserControl.ItemStore = null;
            this.editEnumTypeUserControl.Location = new System.Drawing.Point(12, 12);
            this.editEnumTypeUserControl.Name = "editEnumTypeUserControl";
            this.editEnumTypeUserControl.RequireDefaultValue = false;
            this.editEnumTypeUserControl.Size = new System.Drawing.Size(790, 378);
            this.editEnumTypeUserControl.TabIndex = 6;
            // 
            // dividingLine
            // 
            this.dividingLine.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.dividingLine.Location = new System.Drawing.Point(12, 396);
            this.dividingLine.Name = "dividingLine";
            this.dividingLine.Size = new System.Drawing.Size(790, 24);
            this.dividingLine.TabIndex = 7;
            // 
            // pnlMain
            // 
            this.pnlMain.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlMain.Controls.Add(this.editEnumTypeUserControl);
            this.pnlMain.Controls.Add(this.dividingLine);
            this.pnlMain.Controls.Add(this.btnCancel);
            this.pnlMain.Controls.Add(this.btnOK);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.Size = new System.Drawing.Size(814, 461);
            this.pnlMain.TabIndex = 8;
            // 
            // EnumItemDialog
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(814, 461);
            this.Controls.Add(this.pnlMain);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(584, 350);
            this.Name = "EnumItemDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "EnumItemDialogTitle";
            this.Translate = "EnumItemDialogTitle";
            this.Load += new System.EventHandler(this.EnumDetail_Load);
            ((System.ComponentModel.ISupportInitialize)(this.bindingEnums)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pnlMain)).EndInit();
            this.pnlMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    } // class EnumItemDialog
} // namespace jalsaRen.Core.Administration.Pages.EnumsPage
