/*
 * Ties a document item to a file on disk, keeps its stored name and extension in step with local
 * copies, and stages files for upload when the item is saved. Initialize hooks four handlers to
 * the parent form. OnLoad records the stored name. UpdateDocumentInformation records a newly
 * picked file. OnBeforeSaved validates and stages the file, and OnAfterSaved moves or deletes
 * local copies and stages a revision. The handlers share two fields: oldFileName, the name at load
 * or last save, and selectedFilePath, the file picked since then.
 */
#region

using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using jalsaRen.Core;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using ModulePermission = jalsaRen.Core.Data.Permissions.ModulePermission;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Enums;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;

#endregion

namespace EFDocument.Layout
{
	/// <summary>
	/// Base ItemDetail control. Contains layout of item detail form.
	/// </summary>
	public class ItemDetailContainerBase : jalsaRen.Core.GUI.Base.ItemDetailContainerBase
	{
		protected jalsaRen.Core.GUI.jalsaRenPreviewBox picPreview;
		protected jalsaRen.Core.FormsCommon.Controls.ParentContactsTextBox srtCompany;
		protected jalsaRen.Core.FormsCommon.Controls.ChildContactsTextBox srtContact;
		protected jalsaRen.Core.FormsCommon.Controls.SuperiorItemMultiObjectLookup molSuperiorItem;
		protected jalsaRen.Core.GUI.jalsaRenEnumComboBox cboImportance;
		protected jalsaRen.Core.GUI.jalsaRenWorkflowTypeComboBox cboDocumentType;
		protected Controls.FileNameTextBox txtDocName;
		protected jalsaRen.Core.GUI.jalsaRenStaticBox stCreationTime;
		protected jalsaRen.Core.GUI.jalsaRenStaticBox stExtension;
		protected jalsaRen.Core.GUI.jalsaRenStaticBox stLastWriteTime;
		protected jalsaRen.Core.FormsCommon.Controls.FileSizeStaticBox stDocSize;

		#region Properties

		/// <summary>
		/// Item type control.
		/// </summary>
		public override jalsaRen.Core.GUI.jalsaRenTypeComboBox ItemTypeControl
		{
			// The base form reads the item type from the document-type combo box.
			get { return cboDocumentType; }
		}

		/// <summary>
		/// Appends "." and Extension to DocName only when an extension is present, e.g. "Report"
		/// and "pdf" give "Report.pdf", while an empty extension leaves "Report".
		/// </summary>
		private string ActualDocumentName
		{
			get
			{
				string documentName = DataItem.GetString("DocName");
				var extension = DataItem.GetString("Extension");
				if (!string.IsNullOrEmpty(extension))
				{
					documentName += "." + extension;
				}
				return documentName;
			}
		}

		/// <summary>
		/// Picking a new file counts as a replacement, not a rename, so this is true only when no
		/// file was picked and the composed name differs from the baseline.
		/// </summary>
		private bool IsDocumentNameChanged
		{
			get { return string.IsNullOrEmpty(this.selectedFilePath) && this.oldFileName != this.ActualDocumentName; }
		}

		#endregion

		/// <summary>
		/// Default constructor.
		/// </summary>
		public ItemDetailContainerBase()
		{
			InitializeComponent();
		}

		/// <summary>
		/// OnBeforeSaved and OnAfterSaved both depend on oldFileName, which OnLoad sets and
		/// OnAfterSaved refreshes.
		/// </summary>
		protected override void Initialize(IDataItemDetailForm parentForm)
		{
			base.Initialize(parentForm);

			parentForm.DataItemCreatedChanged += this.OnDataItemCreatedChanged;
			parentForm.Load += this.OnLoad;
			parentForm.BeforeSaved += this.OnBeforeSaved;
			parentForm.AfterSaved += this.OnAfterSaved;
		}

		/// <summary>
		/// Fills the item's file metadata from the picked file, reloads the read-only boxes and the
		/// preview, and records the path so the next save uploads this file.
		/// </summary>
		internal void UpdateDocumentInformation(string fileName)
		{
			FileSystem.FillDocumentInfo(fileName, this.DataItem);

			stExtension.LoadItem(this.DataItem, false);
			stDocSize.LoadItem(this.DataItem, false);
			stCreationTime.LoadItem(this.DataItem, false);
			stLastWriteTime.LoadItem(this.DataItem, false);
			picPreview.LoadFromFile(fileName);

			this.selectedFilePath = fileName;
			this.SetChanged();

			// The name box is filled from the item only when empty, so a name the user typed
			// survives.
			if (string.IsNullOrEmpty(this.txtDocName.Text))
			{
				this.txtDocName.LoadItem(this.DataItem);
			}

			// The folder is remembered so the next open dialog starts there.
			ApplicationSettings.DocumentSelect_InitPath = Path.GetDirectoryName(fileName);

			this.ValidateChildren();
		}

		internal void ShowRevision()
		{
			// Unsaved edits must be saved first; a No answer or a failed save returns without
			// opening the revisions dialog.
			if (this.ParentItemDetailForm.IsChanged())
			{
				DialogResult isSaved = MessageBoxHelper.Ask(
						this,
						this.ParentItemDetailForm.GetSystemResourceString("QUESTION_SAV_CHANGE"),
						MessageBoxIcon.Question,
						MessageBoxDefaultButton.Button1);

				if (isSaved != DialogResult.Yes || !this.ParentItemDetailForm.SaveItem(false, true, true))
				{
					return;
				}
			}

			using (var documentRevisions = new RevisionsForm(this.ParentItemDetailForm))
			{
				documentRevisions.ShowDialog(this);

				if (documentRevisions.RevisionsUpdated)
				{
					this.Refresh();
				}
			}
		}

		#region Event Handlers

		private void OnDataItemCreatedChanged(object sender, EventArgs e)
		{
			// The search button follows IsFileSelectEnabled each time the created state changes.
			if (this.txtDocName != null)
				this.txtDocName.SearchButtonEnabled = this.IsFileSelectEnabled();
		}

		private void OnLoad(object sender, EventArgs e)
		{
			// Sets the baseline only once; afterwards OnAfterSaved keeps it current.
			if (this.oldFileName == null && this.DataItem.FileAs != null)
			{
				this.oldFileName = this.DataItem.FileAs;
			}
		}

		private void OnBeforeSaved(object sender, CancelEventArgs e)
		{
			// Runs first so a DocName that already ends in its extension isn't doubled by
			// ActualDocumentName.
			this.CheckDocumentName();

			bool revisionsEnabled = IsDocumentRevisionsEnabled();

			// Verify file existence
			if (this.IsDocumentNameChanged && revisionsEnabled && ApplicationSettings.WorkOffline
				&& !File.Exists(AttachmentUtility.GetDocumentLocalPath(this.ItemGuid, this.oldFileName)))
			{
				// When working offline with revisions tracked, a rename needs the local copy under
				// the old name, so without it the save is cancelled.
				EFDocumentModule.ShowInformationMessage("DocumentOfflineRenamed", false);
				e.Cancel = true;
				return;
			}

			bool fileSelected = !string.IsNullOrEmpty(this.selectedFilePath);
			// Upload staging is needed for any picked file, and for a rename only while revisions
			// are tracked.
			bool isUploadingNeeded = ((revisionsEnabled && this.IsDocumentNameChanged) || fileSelected);
			
			if (isUploadingNeeded && !FileSystem.CanCopyFileToUploadingTempFolder(this.ItemGuid))
			{
				EFDocumentModule.ShowInformationMessage("CantUploadFile", false);
				e.Cancel = true;
				return;
			}

			// FileAs is set before validation because ValidateExistingItem compares it with
			// oldFileName.
			this.DataItem.FileAs = this.ActualDocumentName;

			if (this.DataItemCreated)
			{
				this.ValidateExistingItem(e);
			}
			else
			{
				// File.Exists returns false for a null path, so a new item with no picked file is
				// cancelled here.
				this.ValidateNewItem(e);
			}
		}

		private void OnAfterSaved(object sender, SaveItemEventArgs e)
		{
			// Both paths are taken before oldFileName is overwritten at the end of this handler.
			string oldLocalPath = AttachmentUtility.GetDocumentLocalPath(this.ItemGuid, this.oldFileName);
			string newLocalPath = AttachmentUtility.GetDocumentLocalPath(this.ItemGuid, this.DataItem.FileAs);

			// Updating document revisions and manipulating local files
			if (this.IsDocumentNameChanged)
			{
				// On a rename the local copy is moved to the new name, replacing any file already
				// there, before version copies are deleted and a revision is staged.
				if (File.Exists(oldLocalPath))
				{
					if (File.Exists(newLocalPath))
					{
						File.Delete(newLocalPath);
					}
					File.Move(oldLocalPath, newLocalPath);
				}

				//should be deleted because after renaming all revisions other user needs to care that he/she can have local current version
				AttachmentUtility.SecureDeleteFiles(AttachmentUtility.GetDocumentVersionLocalPath(this.ItemGuid));

				this.CreateNewRevision(newLocalPath);
			}
			else if (oldLocalPath != null && !newLocalPath.Equals(oldLocalPath))
			{
				// Without a rename, a changed local path means the old copy and version copies are
				// stale, so they are deleted.
				AttachmentUtility.SecureDeleteFiles(oldLocalPath, AttachmentUtility.GetDocumentVersionLocalPath(this.ItemGuid));
			}

			// A freshly uploaded file marks the attachment offline and clears the selection, so
			// later saves don't upload it again.
			if (this.selectedFilePath != null)
			{
				AttachmentUtility.SetAttachmentOfflineState(this.ItemStore, this.DataItem.ItemGuid, this.FolderName, OfflineDocumentsStates.OFFLINE);
				this.selectedFilePath = null;
			}

			// The saved name becomes the baseline for the next rename check.
			this.oldFileName = this.DataItem.FileAs;
		}

		private void OnSearchButtonClick(object sender, ButtonPressedEventArgs e)
		{
			EFDocumentModule.ShowOpenDocumentDialog(this);
		}

		#endregion

		#region Private methods

		private void ValidateNewItem(CancelEventArgs e)
		{
			if (!File.Exists(this.selectedFilePath))
			{
				this.DisplayWarningMessageAndCancel("FileIsNotFound", e);
				return;
			}

			// If selectedFilePath is open, then copy of this file will throw IOException
			try
			{
				this.CopySelectedDocumentForUpload();
			}
			catch (IOException)
			{
				// Only a lock by another process becomes a warning; any other IOException
				// propagates.
				if (!FileSystem.IsFileUsedByAnotherProcess(this.selectedFilePath))
				{
					throw;
				}

				this.DisplayWarningMessageAndCancel("FileIsOpened", e);
			}
		}

		private void ValidateExistingItem(CancelEventArgs e)
		{
			string currentFileName = this.DataItem.FileAs;

			bool fileSelected = !string.IsNullOrEmpty(this.selectedFilePath);
			bool fileRenamed = this.oldFileName != currentFileName;

			if (fileRenamed || fileSelected)
			{
				string oldLocalPath = AttachmentUtility.GetDocumentLocalPath(this.ItemGuid, this.oldFileName);

				// Renaming or replacing is blocked while another process holds the current local
				// copy open; the message differs when revisions are tracked.
				if (File.Exists(oldLocalPath) && FileSystem.IsFileUsedByAnotherProcess(oldLocalPath))
				{
					this.DisplayWarningMessageAndCancel(this.IsDocumentRevisionsEnabled()
						? "FileIsOpenAndDocumentRevisionsTracked"
						: "FileIsOpened", e);
					return;
				}
			}

			if (fileSelected)
			{
				if (File.Exists(this.selectedFilePath))
				{
					this.CopySelectedDocumentForUpload();
					return;
				}

				this.DisplayWarningMessageAndCancel("FileIsNotFound", e);
			}
		}

		/// <summary>
		/// Stages the local file at the temp upload path as a new revision, downloading the latest
		/// version first when no local copy exists; a failed download skips staging.
		/// </summary>
		private void CreateNewRevision(string localFilePath)
		{
			if (!this.IsDocumentRevisionsEnabled())
			{
				return;
			}

			if (!File.Exists(localFilePath) && !this.DownloadMostRecentDocument())
			{
				return;
			}

			// The final true overwrites any file already staged at the temp path.
			File.Copy(localFilePath, AttachmentUtility.GetFileTempPath(this.ItemGuid, false), true);
		}

		private bool DownloadMostRecentDocument()
		{
			using (var progress = new jalsaRen.Core.GUI.Dialogs.ProgressBar() {StartPosition = FormStartPosition.CenterScreen})
			{
				return EFDocumentModule.LoadMostRecentDocumentAttachment(this.ItemStore, progress, this.DataItem, true);
			}
		}

		/// <summary>
		/// Copies the picked file both into the document's local folder and into the temp upload
		/// area.
		/// </summary>
		private void CopySelectedDocumentForUpload()
		{
			AttachmentUtility.CopyFileToDocumentLocalFolder(this.ItemStore, this.selectedFilePath, this.DataItem, false);
			FileSystem.CopyToTemp(this.DataItem.ItemGuid, this.selectedFilePath);
		}

		private void CheckDocumentName()
		{
			// Strips a trailing ".extension" from DocName, e.g. "Report.pdf" with "pdf" becomes
			// "Report"; EndsWith is case-sensitive, so "Report.PDF" is kept.
			var fullName = (string)this.DataItem["DocName"];
			var extension = (string)this.DataItem["Extension"] ?? string.Empty;

			if (fullName != null && !string.IsNullOrEmpty(extension) && fullName.EndsWith("." + extension))
			{
				this.DataItem["DocName"] = fullName.Substring(0, fullName.Length - extension.Length - 1);
			}
		}

		private bool IsFileSelectEnabled()
		{
			// New items can always pick a file; created items need edit permission.
			if (!this.DataItemCreated)
			{
				// Item is not yet created
				return true;
			}

			return this.PermissionsManager.RequestModulePermission(ModulePermission.mpEdit, this.DataItem);
		}

		private bool IsDocumentRevisionsEnabled()
		{
			// Revisions count as enabled only when the global setting is on and the function isn't
			// restricted.
			return new GlobalSettingsManager(this.ItemStore).TrackDocumentVersions && !EFDocumentModule.IsDocumentsRevisionsFunctionRestricted();
		}

		/// <summary>
		/// Shows the named warning and cancels the save in progress.
		/// </summary>
		private void DisplayWarningMessageAndCancel(string messageName, CancelEventArgs e)
		{
			MessageBoxHelper.Warn(this, this.GetResourceString(messageName));
			e.Cancel = true;
		}

		#endregion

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
			// Disposes designer components only on an explicit dispose, not from a finalizer.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.picPreview = new jalsaRen.Core.GUI.jalsaRenPreviewBox();
			this.stCreationTime = new jalsaRen.Core.GUI.jalsaRenStaticBox();
			this.stExtension = new jalsaRen.Core.GUI.jalsaRenStaticBox();
			this.stLastWriteTime = new jalsaRen.Core.GUI.jalsaRenStaticBox();
			this.srtCompany = new jalsaRen.Core.FormsCommon.Controls.ParentContactsTextBox();
			this.srtContact = new jalsaRen.Core.FormsCommon.Controls.ChildContactsTextBox();
			this.stDocSize = new jalsaRen.Core.FormsCommon.Controls.FileSizeStaticBox();
			this.molSuperiorItem = new jalsaRen.Core.FormsCommon.Controls.SuperiorItemMultiObjectLookup();
			this.cboImportance = new jalsaRen.Core.GUI.jalsaRenEnumComboBox();
			this.cboDocumentType = new jalsaRen.Core.GUI.jalsaRenWorkflowTypeComboBox();
			this.txtDocName = new Controls.FileNameTextBox();
			((System.ComponentModel.ISupportInitialize)(this.picPreview.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.txtDocName.Properties)).BeginInit();
			this.SuspendLayout();
			// 
			// picPreview
			// 
			this.picPreview.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.picPreview.Cursor = System.Windows.Forms.Cursors.Default;
			this.picPreview.Field = "Preview";
			this.picPreview.Location = new System.Drawing.Point(596, 35);
			this.picPreview.MaximumSize = new System.Drawing.Size(210, 140);
			this.picPreview.MinimumSize = new System.Drawing.Size(210, 140);
			this.picPreview.Name = "picPreview";
			this.picPreview.Properties.AllowFocused = false;
			this.picPreview.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.picPreview.Properties.Appearance.Options.UseBackColor = true;
			this.picPreview.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.picPreview.Properties.PictureStoreMode = DevExpress.XtraEditors.Controls.PictureStoreMode.ByteArray;
			this.picPreview.Properties.ReadOnly = true;
			this.picPreview.Properties.ShowMenu = false;
			this.picPreview.Properties.SizeMode = DevExpress.XtraEditors.Controls.PictureSizeMode.Zoom;
			this.picPreview.Size = new System.Drawing.Size(210, 140);
			this.picPreview.TabIndex = 1;
			// 
			// stCreationTime
			// 
			this.stCreationTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.stCreationTime.Appearance.Options.UseTextOptions = true;
			this.stCreationTime.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.stCreationTime.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
			this.stCreationTime.Field = "CreationTime";
			this.stCreationTime.Location = new System.Drawing.Point(472, 83);
			this.stCreationTime.MinimumSize = new System.Drawing.Size(120, 20);
			this.stCreationTime.Name = "stCreationTime";
			this.stCreationTime.Size = new System.Drawing.Size(120, 20);
			this.stCreationTime.TabIndex = 1;
			// 
			// stExtension
			// 
			this.stExtension.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.stExtension.Appearance.Options.UseTextOptions = true;
			this.stExtension.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.stExtension.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
			this.stExtension.Field = "Extension";
			this.stExtension.Location = new System.Drawing.Point(472, 59);
			this.stExtension.MinimumSize = new System.Drawing.Size(120, 20);
			this.stExtension.Name = "stExtension";
			this.stExtension.Size = new System.Drawing.Size(120, 20);
			this.stExtension.TabIndex = 1;
			// 
			// stLastWriteTime
			// 
			this.stLastWriteTime.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.stLastWriteTime.Appearance.Options.UseTextOptions = true;
			this.stLastWriteTime.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.stLastWriteTime.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
			this.stLastWriteTime.Field = "LastWriteTime";
			this.stLastWriteTime.Location = new System.Drawing.Point(472, 107);
			this.stLastWriteTime.MinimumSize = new System.Drawing.Size(120, 20);
			this.stLastWriteTime.Name = "stLastWriteTime";
			this.stLastWriteTime.Size = new System.Drawing.Size(120, 20);
			this.stLastWriteTime.TabIndex = 1;
			// 
			// srtCompany
			// 
			this.srtCompany.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.srtCompany.ChildRelationTextBox = this.srtContact;
			this.srtCompany.DisplayMember = "CompanyName";
			this.srtCompany.LayoutFolderName = "Documents";
			this.srtCompany.LayoutKey = "Company";
			this.srtCompany.Location = new System.Drawing.Point(94, 59);
			this.srtCompany.MinimumSize = new System.Drawing.Size(160, 20);
			this.srtCompany.Name = "srtCompany";
			this.srtCompany.PermissionKey = "Company";
			this.srtCompany.RelationType = "COMPANY";
			this.srtCompany.Size = new System.Drawing.Size(284, 20);
			this.srtCompany.TabIndex = 2;
			this.srtCompany.TableName = "Companies";
			this.srtCompany.TooTipTranslate = "ChooseCompany";
			// 
			// srtContact
			// 
			this.srtContact.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.srtContact.DisplayMember = "FileAs";
			this.srtContact.LayoutFolderName = "Documents";
			this.srtContact.LayoutKey = "Contact";
			this.srtContact.Location = new System.Drawing.Point(94, 83);
			this.srtContact.MinimumSize = new System.Drawing.Size(160, 20);
			this.srtContact.Name = "srtContact";
			this.srtContact.ParentRelationTextBox = this.srtCompany;
			this.srtContact.PermissionKey = "Contact";
			this.srtContact.RelationType = "CONTACT";
			this.srtContact.Size = new System.Drawing.Size(284, 20);
			this.srtContact.TabIndex = 3;
			this.srtContact.TableName = "Contacts";
			this.srtContact.TooTipTranslate = "ChooseContact";
			// 
			// stDocSize
			// 
			this.stDocSize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.stDocSize.Appearance.Options.UseTextOptions = true;
			this.stDocSize.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			this.stDocSize.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Horizontal;
			this.stDocSize.Field = "DocSize";
			this.stDocSize.Location = new System.Drawing.Point(472, 35);
			this.stDocSize.MinimumSize = new System.Drawing.Size(120, 20);
			this.stDocSize.Name = "stDocSize";
			this.stDocSize.Size = new System.Drawing.Size(120, 20);
			this.stDocSize.TabIndex = 1;
			// 
			// molSuperiorItem
			// 
			this.molSuperiorItem.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.molSuperiorItem.CompanyBox = this.srtCompany;
			this.molSuperiorItem.ContactBox = this.srtContact;
			this.molSuperiorItem.DatabaseObjectDescriptorType = DatabaseObjectDescriptorType.EmailSuperiorItemDescriptor;
			this.molSuperiorItem.DataTables = new string[] {
        "Leads",
        "Projects",
        "Marketing"};
			this.molSuperiorItem.DisplayMember = "FileAs";
			this.molSuperiorItem.LayoutFolderName = "Documents";
			this.molSuperiorItem.LayoutKey = "SuperiorItem";
			this.molSuperiorItem.Location = new System.Drawing.Point(94, 35);
			this.molSuperiorItem.MinimumSize = new System.Drawing.Size(160, 20);
			this.molSuperiorItem.Name = "molSuperiorItem";
			this.molSuperiorItem.PermissionKey = "SuperiorItem";
			this.molSuperiorItem.RelationType = "SUPERIORITEM";
			this.molSuperiorItem.Size = new System.Drawing.Size(284, 20);
			this.molSuperiorItem.TabIndex = 0;
			this.molSuperiorItem.TableDefinitionXml = "SuperiorItemTableDefinition.xml";
			this.molSuperiorItem.ToolTipResourceKey = "SuperiorItemToolTip";
			this.molSuperiorItem.ValueMember = "ItemID";
			// 
			// cboImportance
			// 
			this.cboImportance.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.cboImportance.EnumType = "Importance";
			this.cboImportance.Field = "ImportanceEn";
			this.cboImportance.Location = new System.Drawing.Point(94, 155);
			this.cboImportance.MinimumSize = new System.Drawing.Size(60, 20);
			this.cboImportance.Name = "cboImportance";
			this.cboImportance.Size = new System.Drawing.Size(284, 20);
			this.cboImportance.TabIndex = 6;
			// 
			// cboDocumentType
			// 
			this.cboDocumentType.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.cboDocumentType.EmptyValueAllowed = false;
			this.cboDocumentType.EnumType = "DocumentType";
			this.cboDocumentType.Field = "DocTypeEn";
			this.cboDocumentType.Location = new System.Drawing.Point(94, 131);
			this.cboDocumentType.MinimumSize = new System.Drawing.Size(60, 20);
			this.cboDocumentType.Name = "cboDocumentType";
			this.cboDocumentType.Size = new System.Drawing.Size(284, 20);
			this.cboDocumentType.TabIndex = 5;
			// 
			// txtDocName
			// 
			this.txtDocName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.txtDocName.EditValue = "";
			this.txtDocName.Field = "DocName";
			this.txtDocName.Location = new System.Drawing.Point(94, 107);
			this.txtDocName.MinimumSize = new System.Drawing.Size(60, 20);
			this.txtDocName.Name = "txtDocName";
			this.txtDocName.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
			new DevExpress.XtraEditors.Controls.EditorButton()});
			this.txtDocName.Properties.MaxLength = 118;
			this.txtDocName.Size = new System.Drawing.Size(284, 20);
			this.txtDocName.TabIndex = 4;
			this.txtDocName.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.OnSearchButtonClick);
			// 
			// ItemDetailContainerBase
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "ItemDetailContainerBase";
			((System.ComponentModel.ISupportInitialize)(this.picPreview.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.txtDocName.Properties)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Baseline name from load or last save, used to detect renames and locate the old local
		/// copy.
		/// </summary>
		private string oldFileName;
		/// <summary>
		/// Path of a file picked since the last save; null or empty means no replacement is
		/// pending.
		/// </summary>
		private string selectedFilePath;
	}
}
