/*
 * Shows a message with a database-backed combo box so the user can set one field of an item.
 * LoadItem must run before SaveItem, because SaveItem works on the item LoadItem stores. Saving
 * first writes the combo value into the item, then persists the item through the store, and writes
 * the combo's additional data only if that save succeeds. Pressing OK only sets DialogResult; the
 * item is written only when SaveItem is called.
 */
using System.Drawing;
using System.Windows.Forms;

using jalsaRen.Core.Data;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.GUI.Dialogs
{
	public class jalsaRenSetItemFieldDialog : jalsaRenDialog
	{

		#region Constructor & Destructor

		/// <summary>
		/// This constructor is for jalsaRen designer.
		/// </summary>
		private jalsaRenSetItemFieldDialog()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Chaining to the private constructor builds the controls first, so comboBox exists before
		/// it is given the store.
		/// </summary>
		public jalsaRenSetItemFieldDialog(IUserLicenseLocalItemStore itemStore, string message) : this()
		{
			this.itemStore = itemStore;
			comboBox.ItemStore = itemStore;
			lblMessage.Text = message;
		}
		#endregion

		#region Methods

		/// <summary>
		/// Permissions, field and folder are set on the combo box before LoadItem, which reads the
		/// item's value for that field.
		/// </summary>
		public void LoadItem(OutlookItem diItem, string fieldFolder, string field)
		{
			this.diItem = diItem;

			comboBox.InitUserPermissions(diItem, false);
			comboBox.Field = field;
			comboBox.Folder = fieldFolder;
			comboBox.LoadItem(diItem, false);
		}

		/// <summary>
		/// If the store save is abandoned after a conflict, the field value stays in diItem, but
		/// SaveAdditionalData is skipped.
		/// </summary>
		public void SaveItem()
		{
			comboBox.SaveIntoItem(diItem);

			if (this.SaveItemIntoDatabase())
			{
				comboBox.SaveAdditionalData(diItem);
			}
		}

		/// <summary>
		/// Saves changed fields for this item.
		/// </summary>
		/// <returns>True if item was saved. False if the user declined to resolve the conflict.</returns>
		/// 
		private bool SaveItemIntoDatabase()
		{
			try
			{
				this.itemStore.SaveItem(this.diItem);
			}
			catch (ItemConflictException)
			{
				// Each conflict asks the user again and then retries the whole save. This repeats
				// until a save succeeds or the user declines, which returns false. Exceptions
				// other than ItemConflictException pass through to the caller.
				if (!this.OnResolveConflict())
				{
					return false;
				}
				return this.SaveItemIntoDatabase();
			}
			return true;
		}

		/// <summary>
		/// Resolve item conflict using OutlookItemConflictHelper.
		/// </summary>
		/// <returns>True if user decided to save as modified item.</returns>
		private bool OnResolveConflict()
		{
			return OutlookItemConflictHelper.OnResolveConflict(itemStore, diItem, this);
		}
		#endregion

		#region Private variables
		private readonly IUserLicenseLocalItemStore itemStore;
		private OutlookItem diItem;
		#endregion

		#region Dispose

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Designer Generated Code
		private System.ComponentModel.IContainer components;

		private jalsaRenDbComboBox comboBox;
		private jalsaRen.Core.GUI.Lang.PrintableLangLabel lblMessage;
		private jalsaRen.Core.GUI.Lang.PrintableLangButton btnOk;
		private jalsaRen.Core.GUI.Lang.PrintableLangButton btnCancel;

		/// <summary>
		/// Method for Designer support - do not modify the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            this.comboBox = new jalsaRenDbComboBox();
            this.lblMessage = new jalsaRen.Core.GUI.Lang.PrintableLangLabel();
            this.btnOk = new jalsaRen.Core.GUI.Lang.PrintableLangButton();
            this.btnCancel = new jalsaRen.Core.GUI.Lang.PrintableLangButton();
            this.SuspendLayout();
            // 
            // comboBox
            // 
            this.comboBox.DisplayMember = "FileAs";
            this.comboBox.EmptyValueAllowed = false;
            this.comboBox.FolderSortOrder = "FileAs";
            this.comboBox.Location = new System.Drawing.Point(12, 65);
            this.comboBox.Name = "comboBox";
            this.comboBox.Size = new System.Drawing.Size(334, 20);
            this.comboBox.TabIndex = 0;
            this.comboBox.ValueMember = "ItemID";
            // 
            // lblMessage
            // 
            this.lblMessage.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblMessage.Location = new System.Drawing.Point(12, 12);
            this.lblMessage.Name = "lblMessage";
            this.lblMessage.Size = new System.Drawing.Size(334, 13);
            this.lblMessage.TabIndex = 1;
            this.lblMessage.Text = "langLabel1";
            // 
            // btnOk
            // 
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Location = new System.Drawing.Point(180, 122);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new System.Drawing.Size(80, 23);
            this.btnOk.TabIndex = 2;
            this.btnOk.Text = "BUTTON_OK";
            this.btnOk.Translate = "BUTTON_OK";
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(266, 122);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 23);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "BUTTON_CANCEL";
            this.btnCancel.Translate = "BUTTON_CANCEL";
            // 
            // jalsaRenSetItemFieldDialog
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(358, 157);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.lblMessage);
            this.Controls.Add(this.comboBox);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "jalsaRenSetItemFieldDialog";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "jalsaRenSetItemFieldDialog";
            this.ResumeLayout(false);

		}
		#endregion
	}
}
