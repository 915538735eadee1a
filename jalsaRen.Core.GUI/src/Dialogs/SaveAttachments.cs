/*
 * A dialog that lists a mail item's attachments in a grid. The user ticks which ones to import,
 * can mark them as GDPR relevant, and can open any one of them through a link column. The
 * constructor turns the attachments into a map from unique, case-insensitive display names to
 * attachments. It looks up the stored email's guid by hash and, if the email is found, its GDPR
 * flag, then builds the grid columns and the bound DataTable. Both opening and importing write the
 * attachments into one random temp folder. On OK, the ticked files are written and their paths,
 * each with its GDPR flag, go to DocumentImporterWithProgress, and then the folder is deleted.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;

using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;

using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Grid;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.Lang;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.Resources;
using jalsaRen.Core.Xml.TableDefinition;

namespace jalsaRen.Core.GUI.Dialogs
{
  public class SaveAttachments : OutlookDialog
  {
    /// <summary>
    /// Keys are the names shown in the grid's AttachmentFileName column and are compared ignoring
    /// case. Grid rows find their attachment again by this key.
    /// </summary>
    private readonly Dictionary<string, Attachment> attachmentsDictionary;
    /// <summary>
    /// The folder is created lazily by SaveAttachment, and DeleteDirectory removes it.
    /// </summary>
    private readonly string tempPath;
    /// <summary>
    /// This is null when no stored email matches the hash, and in that case isGdprRelevant stays
    /// false.
    /// </summary>
    private readonly Guid? emailItemGuid;
    private readonly bool isGdprRelevant;

    private SaveAttachments( Attachment[] attachments, string emailHash, IUserLicenseLocalItemStore itemStore ) 
      : base(false, itemStore)
    {
      InitializeComponent();

      attachmentsDictionary = CreateUniqueAttachmentNames( attachments );
      emailItemGuid = new EmailsHelper( itemStore ).GetStoredMailGuidByHash( emailHash );
      if ( emailItemGuid.HasValue ) isGdprRelevant = OutlookAccess.Library.IsGdprRelevant( itemStore, new ItemIdentificator( emailItemGuid.Value, "Emails" ) );
      tempPath = FileSystem.GetRandomTempFilePath();
      CreateColumnsDefinitions();
      edgAttachments.DataSource = CreateDataTable();
    }    

    public override string GetWindowTitle()
    {
      return StaticCachedResourceStringManager.GetResourceString( GetType().Assembly, "SAVE_EMAIL_ATTACHMENTS" );
    }

    /// <summary>
    /// Shows nothing for a null mail item or one with no attachments. The dialog is disposed when
    /// it closes.
    /// </summary>
    public static void ShowDialog( MailItem mailItem, IUserLicenseLocalItemStore itemStore)
    {
      if ( mailItem == null ) return;
      Attachment[] attachments = mailItem.GetAttachments();
      if ( attachments.IsEmpty() ) return;
      using ( var dialog = new SaveAttachments( attachments, mailItem.Hash, itemStore ) )
        dialog.ShowDialog();
    }

    /// <summary>
    /// Each name is first cleaned of invalid characters. Then " (n)" is inserted before the
    /// extension, counting up from 2 until the name is free. For example, "a.pdf", "A.pdf" and
    /// "a.pdf" become "a.pdf", "A (2).pdf" and "a (3).pdf". The third one skips 2 because "a
    /// (2).pdf" matches "A (2).pdf" when case is ignored.
    /// </summary>
    private Dictionary<string, Attachment> CreateUniqueAttachmentNames(Attachment[] attachments)
    {
      var uniqueAttachments = new Dictionary<string, Attachment>(attachments.Length, StringComparer.OrdinalIgnoreCase);
      foreach (Attachment attachment in attachments)
      {
        string attachmentFileName = FileSystem.RemoveInvalidCharacters(attachment.FileName);
        string attachmentNameWithoutExtension = Path.GetFileNameWithoutExtension(attachmentFileName);
        int index = 1;
        while (uniqueAttachments.ContainsKey(attachmentFileName))
        {
          index++;
          attachmentFileName = $"{attachmentNameWithoutExtension} ({index}){Path.GetExtension(attachmentFileName)}";
        }
        uniqueAttachments.Add(attachmentFileName, attachment);
      }
      return uniqueAttachments;
    }

    private void OpenFile(string path)
    {
      FileCommander.OpenFile(path, true );
    }    

    /// <summary>
    /// An existing file is not overwritten. So an attachment written once by an Open click is
    /// reused when it is saved for import, as long as the folder still exists.
    /// </summary>
    private string SaveAttachment( Attachment attachment, string attachmentName )
    {
      if (!Directory.Exists(tempPath))
        Directory.CreateDirectory(tempPath);

      string fullPath = Path.Combine(tempPath, attachmentName);
      if (!File.Exists(fullPath))
        attachment.SaveAsFile(fullPath);

      return fullPath;
    }

    /// <summary>
    /// The column names must match those in CreateDataTable. The GDPR column is shown only when the
    /// global data-protection setting is on, and it can be edited only if the current user may edit
    /// the GDPR field of Documents.
    /// </summary>
    private void CreateColumnsDefinitions()
    {
      GridViewColumnsBuilder columnsBuilder = new GridViewColumnsBuilder(edgAttachments, gvAttachments, ItemStore, false, false);

      GridColumn saveFileColumn = columnsBuilder.CreateCheckboxColumn( new TableColumn() { ColumnName = "SaveFile" } );
      saveFileColumn.Visible = true;
      saveFileColumn.Width = 15;      
      saveFileColumn.ColumnEdit.ReadOnly = false;
      saveFileColumn.OptionsColumn.AllowEdit = true;

      TableColumn attachmentFileNameColumn = new TableColumn() { ColumnName = "AttachmentFileName", Caption = ResourceManager.GetResourceString( "FILE_NAME" ) };
      GridColumn attachmentFileNameGridColumn = columnsBuilder.CreateGridColumn( attachmentFileNameColumn, 1 );
      attachmentFileNameGridColumn.Visible = true;
      attachmentFileNameGridColumn.Width = 300;

      GridColumn actionGridColumn = columnsBuilder.CreateHyperLinkGridColumn( ResourceManager.GetResourceString( "Action" ), "AttachmentOpenFile", 50, "Default", hyperlinkEdit_Click );
      actionGridColumn.Visible = true;

      GridColumn gdprRelevantColumn = columnsBuilder.CreateCheckboxColumn(new TableColumn() { ColumnName = "GdprRelevant", Caption = ResourceManager.GetResourceString("GdprRelevant") });
      gdprRelevantColumn.Visible = new GlobalSettingsManager( ItemStore ).ApplyGeneralDataProtectionRules;
      gdprRelevantColumn.Width = 50;

      bool permission = new ControlPermissions( ItemStore ).IsFieldEditable( "Documents", "GDPR", ItemStore.UserGuid );
      gdprRelevantColumn.ColumnEdit.ReadOnly = !permission;
      gdprRelevantColumn.OptionsColumn.AllowEdit = permission;
    }

    /// <summary>
    /// Each row starts ticked and takes the email-wide GDPR flag. Its values follow the column
    /// order: SaveFile, name, link text, GdprRelevant.
    /// </summary>
    private DataTable CreateDataTable()
    {
      DataTable dataTable = new DataTable();      
      dataTable.Columns.Add(new DataColumn("SaveFile", typeof(bool)));
      dataTable.Columns.Add(new DataColumn("AttachmentFileName", typeof(string)));
      dataTable.Columns.Add(new DataColumn("AttachmentOpenFile", typeof(string)));
      dataTable.Columns.Add(new DataColumn("GdprRelevant", typeof(bool)));

      string openTxt = StaticCachedResourceStringManager.GetResourceString( GetType().Assembly, "MENU_ITEM_OPEN" );
      foreach (string attachmentName in attachmentsDictionary.Keys)
      {
        dataTable.Rows.Add(new object[] { true, attachmentName, openTxt, isGdprRelevant });
      }
      return dataTable;
    }

    /// <summary>
    /// Deletes the folder recursively. Any failure is only logged as a warning, including the case
    /// where the folder was never created because nothing was opened or saved.
    /// </summary>
    private void DeleteDirectory()
    {
      try
      {
        Directory.Delete(tempPath, true);
      }
      catch (Exception ex)
      {
        Logger.LogWarning("Unable to remove temporary folder '" + tempPath + "'", ex);
      }
    }

    /// <summary>
    /// Writes each ticked attachment and maps its full path to the row's GDPR flag. The paths are
    /// distinct because the names are unique within one folder.
    /// </summary>
    private Dictionary<string, bool> SavePathDocuments()
    {
      DataRowCollection rows = ((DataTable)edgAttachments.DataSource).Rows;
      var paths = new Dictionary<string, bool>( attachmentsDictionary.Count );

      foreach (DataRow row in rows)
      {
        if ((bool)row["SaveFile"])
        {
          var attachmentName = (string)row["AttachmentFileName"];
          paths.Add( SaveAttachment( attachmentsDictionary[attachmentName], attachmentName ), (bool)row["GdprRelevant"]);
        }
      }
      return paths;
    }

    /// <summary>
    /// The finally block deletes the temp folder after the import, and also after an early return
    /// or an exception. The importer is disposed before that deletion runs.
    /// </summary>
    private void btnOK_Click( object sender, System.EventArgs e )
    {
      try
      {
        Dictionary<string, bool> paths = SavePathDocuments();
        if ( paths.IsEmpty() ) return;

        using ( var importer = new DocumentImporterWithProgress( this, ItemStore, paths, null, emailItemGuid ) )
          importer.Save();
      }
      finally
      {
        DeleteDirectory();
      }
    }

    private void btnCancel_Click( object sender, System.EventArgs e )
    {
      DeleteDirectory();
    }

    /// <summary>
    /// Uses the focused row's name to find the attachment, then writes it (or reuses the file
    /// already written) and opens it.
    /// </summary>
    private void hyperlinkEdit_Click(object sender, System.EventArgs e)
    {
      var attachmentName = (string)gvAttachments.GetFocusedRowCellValue("AttachmentFileName");
      Attachment attachment = attachmentsDictionary[attachmentName];
      string path = SaveAttachment( attachment, attachmentName );
      OpenFile(path);
    }

    #region Dispose / InitializeComponent

    protected override void Dispose( bool disposing )
    {
      if (disposing && (components != null))
        components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      this.edgAttachments = new jalsaRen.Core.GUI.Grid.jalsaRenDataGrid();
      this.gvAttachments = new jalsaRen.Core.GUI.Base.GridViewBase();
      this.btnCancel = new jalsaRen.Core.GUI.Lang.PrintableLangButton();
      this.btnOK = new jalsaRen.Core.GUI.Lang.PrintableLangButton();
      ((System.ComponentModel.ISupportInitialize)(this.edgAttachments)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.gvAttachments)).BeginInit();
      this.SuspendLayout();
      // 
      // edgAttachments
      // 
      this.edgAttachments.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right));
      this.edgAttachments.Location = new System.Drawing.Point(0, 0);
      this.edgAttachments.MainView = this.gvAttachments;
      this.edgAttachments.Name = "edgAttachments";
      this.edgAttachments.ShowOnlyPredefinedDetails = true;
      this.edgAttachments.Size = new System.Drawing.Size(473, 264);
      this.edgAttachments.TabIndex = 0;
      this.edgAttachments.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvAttachments});
      // 
      // gvAttachments
      // 
      this.gvAttachments.EnableFiltering = false;
      this.gvAttachments.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
      this.gvAttachments.GridControl = this.edgAttachments;
      this.gvAttachments.Name = "gvAttachments";
      this.gvAttachments.OptionsCustomization.AllowColumnMoving = false;
      this.gvAttachments.OptionsCustomization.AllowGroup = false;
      this.gvAttachments.OptionsSelection.EnableAppearanceFocusedCell = false;
      this.gvAttachments.OptionsSelection.EnableAppearanceFocusedRow = false;
      this.gvAttachments.OptionsSelection.EnableAppearanceHideSelection = false;
      this.gvAttachments.OptionsView.ShowGroupPanel = false;
      this.gvAttachments.OptionsView.ShowIndicator = false;
      // 
      // btnCancel
      // 
      this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.btnCancel.Location = new System.Drawing.Point(385, 270);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(75, 23);
      this.btnCancel.TabIndex = 3;
      this.btnCancel.Text = "Cancel";
      this.btnCancel.Translate = "Cancel";
      // 
      // btnOK
      // 
      this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.btnOK.Location = new System.Drawing.Point(304, 270);
      this.btnOK.Name = "btnOK";
      this.btnOK.Size = new System.Drawing.Size(75, 23);
      this.btnOK.TabIndex = 2;
      this.btnOK.Text = "OK";
      this.btnOK.Translate = "OK";
      this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
      // 
      // SaveAttachments
      // 
      this.AcceptButton = this.btnOK;
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.CancelButton = this.btnCancel;
      this.ClientSize = new System.Drawing.Size(472, 305);
      this.Controls.Add(this.btnCancel);
      this.Controls.Add(this.btnOK);
      this.Controls.Add(this.edgAttachments);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "SaveAttachments";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
      this.Text = "SaveAttachments";
      ((System.ComponentModel.ISupportInitialize)(this.edgAttachments)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.gvAttachments)).EndInit();
      this.ResumeLayout(false);

    }
    #endregion

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components;
    /// <summary>
    /// The grid is bound to the DataTable from CreateDataTable, with gvAttachments as its only
    /// view.
    /// </summary>
    private jalsaRenDataGrid edgAttachments;
    private GridViewBase gvAttachments;
    private PrintableLangButton btnCancel;
    private PrintableLangButton btnOK;
  }
}
