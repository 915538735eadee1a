/*
 * Shows the local and remote versions of one conflicting item side by side and records the user's
 * choice. The constructor checks its arguments and calls LoadData. LoadData walks the columns both
 * items share and, for each visible non-binary field that differs or is empty on one side, appends
 * a red "caption: value" line to each panel, translating enum-backed values through the
 * EnumerationsManager. OnLoad then puts the modifying user's name into the info label and the
 * remote group caption, so LoadData must already have run. Keeping the local version writes a
 * system Journal item holding the remote values and links it to the local item; the remote button
 * only sets DialogResult.No. Ctrl+C on either button, or the Copy menu, copies a plain-text
 * version of both panels.
 */
using DevExpress.Utils;
using DevExpress.Utils.Drawing;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common.Extensions;
using jalsaRen.Core.GUI.Lang;
using jalsaRen.Core.Interfaces;
using static jalsaRen.Core.Logger;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Resources;
using jalsaRen.Core.Xml.TableDefinition;
using System;
using System.Linq;
using System.Windows.Forms;

namespace jalsaRen.Core.GUI.Dialogs
{

    public sealed class ConflictDialog : jalsaRenDialog
    {
        /// <summary>
        /// LoadData skips these column names even when the two versions differ; the match is the
        /// case-sensitive LINQ Contains.
        /// </summary>
        private static readonly string[] _ignoreFields = new[]
        {
            "ItemVersion",
            "ItemState",
            "OwnerGUID",
            "CreatedByGUID",
            "ModifiedByGUID",
            "ItemChanged",
            "ItemCreated",
        };

        /// <summary>
        /// Created in the constructor over the local store; TranslateEnum and cmdKeepLocal_Click
        /// resolve enumeration values through it.
        /// </summary>
        private readonly EnumerationsManager enumerationsManager;

        private readonly IUserLicenseLocalItemStore itemStore;

        /// <summary>
        /// Null when the three-argument constructor is used; TranslateEnum only uses it to decide
        /// whether a missing remote GUID value is logged.
        /// </summary>
        private readonly IRemoteItemStore remoteItemStore;

        private OutlookItem localItem;

        private OutlookItem remoteItem;

        /// <summary>
        /// FileAs of the user in the remote item's ModifiedByGUID, or null when that user does not
        /// load; string.Format renders null as empty.
        /// </summary>
        private string modifiedByName;

        /// <summary>
        /// Every public constructor chains here, so the controls exist before LoadData writes to
        /// them.
        /// </summary>
        private ConflictDialog()
        {
            InitializeComponent();
            this.copyToolStripMenuItem.Text = this.GetFormResourceString("COPY");
        }

        public ConflictDialog(IUserLicenseLocalItemStore itemStore, OutlookItem localItem, OutlookItem remoteItem)
            : this(itemStore, localItem, remoteItem, null)
        {
        }

        /// <summary>
        /// All comparison text is built inside the constructor, so the panels are filled before the
        /// form is shown.
        /// </summary>
        public ConflictDialog(IUserLicenseLocalItemStore itemStore, OutlookItem localItem, OutlookItem remoteItem, IRemoteItemStore remoteItemStore)
            : this()
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore");
            }

            if (localItem == null)
            {
                throw new ArgumentNullException("localItem");
            }

            if (remoteItem == null)
            {
                throw new ArgumentNullException("remoteItem");
            }

            this.itemStore = itemStore;
            this.localItem = localItem;
            this.remoteItem = remoteItem;
            this.remoteItemStore = remoteItemStore;

            // Must exist before LoadData, whose enum translation uses it.
            this.enumerationsManager = new EnumerationsManager(this.itemStore, true, null);

            this.LoadData();
        }

        protected override void OnLoad(System.EventArgs e)
        {
            base.OnLoad(e);

            // The translated texts are used as format strings whose {0} receives modifiedByName,
            // which LoadData set during construction.
            this.lblInfo.Text = string.Format(this.lblInfo.Text, this.modifiedByName);
            this.gbRight.Text = string.Format(this.gbRight.Text, this.modifiedByName);
        }

        public override string GetWindowTitle()
        {
            // Combines the application name, the dialog caption and the local item's folder
            // caption from its module resources.
            return string.Format(
                "{0}: {1} {2}",
                ApplicationSettings.ApplicationName,
                StaticCachedResourceStringManager.GetResourceString(this.GetType().Assembly, "CAPTION_CONFLICTDIALOG"),
                ModuleManager.GetModuleResourceString(this.localItem.FolderName, "FOLDER_OUTLOOK_CAPTION"));
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private jalsaRen.Core.GUI.Lang.PrintableLangGroupBox gbLeft;
        private jalsaRen.Core.GUI.Lang.PrintableLangGroupBox gbRight;
        private jalsaRen.Core.GUI.Lang.PrintableLangLabel lblLocalFileAs;
        private jalsaRen.Core.GUI.Lang.PrintableLangLabel lblRemoteFileAs;
        private jalsaRen.Core.GUI.Lang.PrintableLangButton cmdKeepLocal;
        private jalsaRen.Core.GUI.Lang.PrintableLangButton cmdKeepRemote;
        private jalsaRen.Core.GUI.Lang.PrintableLangLabel lblLocalFields;
        private jalsaRen.Core.GUI.Lang.PrintableLangLabel lblRemoteFields;
        private jalsaRen.Core.GUI.Lang.PrintableLangLabel lblInfo;
        private System.Windows.Forms.ContextMenuStrip cmCopy;
        private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.gbLeft = new jalsaRen.Core.GUI.Lang.PrintableLangGroupBox();
            this.lblLocalFields = new jalsaRen.Core.GUI.Lang.PrintableLangLabel();
            this.lblLocalFileAs = new jalsaRen.Core.GUI.Lang.PrintableLangLabel();
            this.cmCopy = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.gbRight = new jalsaRen.Core.GUI.Lang.PrintableLangGroupBox();
            this.lblRemoteFields = new jalsaRen.Core.GUI.Lang.PrintableLangLabel();
            this.lblRemoteFileAs = new jalsaRen.Core.GUI.Lang.PrintableLangLabel();
            this.cmdKeepLocal = new jalsaRen.Core.GUI.Lang.PrintableLangButton();
            this.cmdKeepRemote = new jalsaRen.Core.GUI.Lang.PrintableLangButton();
            this.lblInfo = new jalsaRen.Core.GUI.Lang.PrintableLangLabel();
            ((System.ComponentModel.ISupportInitialize)(this.gbLeft)).BeginInit();
            this.gbLeft.SuspendLayout();
            this.cmCopy.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbRight)).BeginInit();
            this.gbRight.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbLeft
            // 
            this.gbLeft.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.gbLeft.Controls.Add(this.lblLocalFields);
            this.gbLeft.Controls.Add(this.lblLocalFileAs);
            this.gbLeft.Location = new System.Drawing.Point(8, 55);
            this.gbLeft.Name = "gbLeft";
            this.gbLeft.Size = new System.Drawing.Size(266, 258);
            this.gbLeft.TabIndex = 1;
            this.gbLeft.Text = "LABEL_ITEM_LOCAL";
            this.gbLeft.Translate = "LABEL_ITEM_LOCAL";
            this.gbLeft.UseTransparentBackground = true;
            // 
            // lblLocalFields
            // 
            this.lblLocalFields.AllowHtmlString = true;
            this.lblLocalFields.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblLocalFields.Appearance.Options.UseTextOptions = true;
            this.lblLocalFields.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
            this.lblLocalFields.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblLocalFields.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblLocalFields.AutoEllipsis = true;
            this.lblLocalFields.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblLocalFields.Location = new System.Drawing.Point(8, 46);
            this.lblLocalFields.Name = "lblLocalFields";
            this.lblLocalFields.Size = new System.Drawing.Size(255, 209);
            this.lblLocalFields.TabIndex = 1;
            // 
            // lblLocalFileAs
            // 
            this.lblLocalFileAs.Appearance.FontSizeDelta = 3;
            this.lblLocalFileAs.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.lblLocalFileAs.Appearance.Options.UseFont = true;
            this.lblLocalFileAs.Appearance.Options.UseTextOptions = true;
            this.lblLocalFileAs.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
            this.lblLocalFileAs.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblLocalFileAs.AutoEllipsis = true;
            this.lblLocalFileAs.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblLocalFileAs.Location = new System.Drawing.Point(8, 21);
            this.lblLocalFileAs.Name = "lblLocalFileAs";
            this.lblLocalFileAs.Size = new System.Drawing.Size(255, 19);
            this.lblLocalFileAs.TabIndex = 0;
            this.lblLocalFileAs.Text = "label1";
            // 
            // cmCopy
            // 
            this.cmCopy.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyToolStripMenuItem});
            this.cmCopy.Name = "cmOptions";
            this.cmCopy.Size = new System.Drawing.Size(103, 26);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(102, 22);
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // gbRight
            // 
            this.gbRight.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)));
            this.gbRight.Controls.Add(this.lblRemoteFields);
            this.gbRight.Controls.Add(this.lblRemoteFileAs);
            this.gbRight.Location = new System.Drawing.Point(314, 55);
            this.gbRight.Name = "gbRight";
            this.gbRight.Size = new System.Drawing.Size(266, 258);
            this.gbRight.TabIndex = 2;
            this.gbRight.Text = "LABEL_ITEM_REMOTE";
            this.gbRight.Translate = "LABEL_ITEM_REMOTE";
            this.gbRight.UseTransparentBackground = true;
            // 
            // lblRemoteFields
            // 
            this.lblRemoteFields.AllowHtmlString = true;
            this.lblRemoteFields.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.lblRemoteFields.Appearance.Options.UseTextOptions = true;
            this.lblRemoteFields.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
            this.lblRemoteFields.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblRemoteFields.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblRemoteFields.AutoEllipsis = true;
            this.lblRemoteFields.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblRemoteFields.ContextMenuStrip = this.cmCopy;
            this.lblRemoteFields.Location = new System.Drawing.Point(8, 46);
            this.lblRemoteFields.Name = "lblRemoteFields";
            this.lblRemoteFields.Size = new System.Drawing.Size(255, 209);
            this.lblRemoteFields.TabIndex = 2;
            // 
            // lblRemoteFileAs
            // 
            this.lblRemoteFileAs.Appearance.FontSizeDelta = 3;
            this.lblRemoteFileAs.Appearance.FontStyleDelta = System.Drawing.FontStyle.Bold;
            this.lblRemoteFileAs.Appearance.Options.UseFont = true;
            this.lblRemoteFileAs.Appearance.Options.UseTextOptions = true;
            this.lblRemoteFileAs.Appearance.TextOptions.Trimming = DevExpress.Utils.Trimming.EllipsisCharacter;
            this.lblRemoteFileAs.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblRemoteFileAs.AutoEllipsis = true;
            this.lblRemoteFileAs.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblRemoteFileAs.Location = new System.Drawing.Point(8, 21);
            this.lblRemoteFileAs.Name = "lblRemoteFileAs";
            this.lblRemoteFileAs.Size = new System.Drawing.Size(255, 19);
            this.lblRemoteFileAs.TabIndex = 0;
            this.lblRemoteFileAs.Text = "label2";
            // 
            // cmdKeepLocal
            // 
            this.cmdKeepLocal.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.cmdKeepLocal.DialogResult = System.Windows.Forms.DialogResult.Yes;
            this.cmdKeepLocal.Location = new System.Drawing.Point(44, 322);
            this.cmdKeepLocal.Name = "cmdKeepLocal";
            this.cmdKeepLocal.Size = new System.Drawing.Size(144, 34);
            this.cmdKeepLocal.TabIndex = 3;
            this.cmdKeepLocal.Text = "BUTTON_CONFLICTDIALOG_USE_VERSION_LOCAL";
            this.cmdKeepLocal.Translate = "BUTTON_CONFLICTDIALOG_USE_VERSION_LOCAL";
            this.cmdKeepLocal.Click += new System.EventHandler(this.cmdKeepLocal_Click);
            this.cmdKeepLocal.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
            // 
            // cmdKeepRemote
            // 
            this.cmdKeepRemote.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.cmdKeepRemote.DialogResult = System.Windows.Forms.DialogResult.No;
            this.cmdKeepRemote.Location = new System.Drawing.Point(402, 322);
            this.cmdKeepRemote.Name = "cmdKeepRemote";
            this.cmdKeepRemote.Size = new System.Drawing.Size(144, 34);
            this.cmdKeepRemote.TabIndex = 4;
            this.cmdKeepRemote.Text = "BUTTON_CONFLICTDIALOG_USE_VERSION_REMOTE";
            this.cmdKeepRemote.Translate = "BUTTON_CONFLICTDIALOG_USE_VERSION_REMOTE";
            this.cmdKeepRemote.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OnKeyDown);
            // 
            // lblInfo
            // 
            this.lblInfo.Appearance.Options.UseTextOptions = true;
            this.lblInfo.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.lblInfo.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.lblInfo.AutoEllipsis = true;
            this.lblInfo.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblInfo.Location = new System.Drawing.Point(8, 12);
            this.lblInfo.Name = "lblInfo";
            this.lblInfo.Size = new System.Drawing.Size(572, 37);
            this.lblInfo.TabIndex = 0;
            this.lblInfo.Text = "CONFLICT_DIALOG_INFO";
            this.lblInfo.Translate = "CONFLICT_DIALOG_INFO";
            // 
            // ConflictDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(592, 366);
            this.ContextMenuStrip = this.cmCopy;
            this.Controls.Add(this.lblInfo);
            this.Controls.Add(this.cmdKeepRemote);
            this.Controls.Add(this.cmdKeepLocal);
            this.Controls.Add(this.gbRight);
            this.Controls.Add(this.gbLeft);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConflictDialog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ConflictDialog";
            ((System.ComponentModel.ISupportInitialize)(this.gbLeft)).EndInit();
            this.gbLeft.ResumeLayout(false);
            this.cmCopy.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gbRight)).EndInit();
            this.gbRight.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        protected override CreateParams CreateParams
        {
            get
            {
                var baseParams = base.CreateParams;
                // Window creation parameters go through the base dialog's DisableCloseButton
                // before the handle is created.
                return DisableCloseButton(baseParams);
            }
        }

        public string LocalFieldsText
        {
            // Returns the raw panel text, including the color markup added by GetConflictItemText.
            get { return this.lblLocalFields.Text; }
        }

        public string RemoteFieldsText
        {
            get { return this.lblRemoteFields.Text; }
        }

        private void LoadData()
        {
            // Caps the height at the primary screen's working area; ResizeDialog compares Height
            // against this cap to detect clamping.
            this.MaximumSize = Screen.PrimaryScreen.WorkingArea.Size;

            // The remote item must hold a Guid in ModifiedByGUID, because the unboxing cast throws
            // on DBNull or any other type.
            this.modifiedByName = this.itemStore.LoadItem((Guid)this.remoteItem["ModifiedByGUID"], "Users")?.FileAs;

            // DBNull or null FileAs is shown as an empty title.
            this.lblLocalFileAs.Text = this.localItem["FileAs"] != DBNull.Value ? (string)this.localItem["FileAs"] ?? string.Empty : string.Empty;
            this.lblRemoteFileAs.Text = this.remoteItem["FileAs"] != DBNull.Value ? (string)this.remoteItem["FileAs"] ?? string.Empty : string.Empty;

            // The tooltip keeps the full title readable when the bold label trims it with an
            // ellipsis.
            this.lblLocalFileAs.ToolTip = this.lblLocalFileAs.Text;
            this.lblRemoteFileAs.ToolTip = this.lblRemoteFileAs.Text;
            this.lblLocalFileAs.AutoEllipsis = true;
            this.lblRemoteFileAs.AutoEllipsis = true;

            // Column captions, visibility and enum metadata come from the local folder's table
            // definition; without it the dialog cannot be built and construction fails.
            var tableDefinition = ModuleManager.GetTableDefinition(this.itemStore, this.localItem.FolderName);

            if (tableDefinition == null)
            {
                throw new NullReferenceException("TableDefinition for folder '" + this.localItem.FolderName + "' was not found");
            }

            // Only columns returned for both items are compared; a column present on one side only
            // is never listed.
            var folderColumns = OutlookItemComparer.GetColumnsIntersection(this.remoteItem, this.localItem);
            
            foreach (var columnName in folderColumns)
            {
                if (_ignoreFields.Contains(columnName))
                {
                    continue;
                }

                var column = tableDefinition.DefaultView.GetColumn(columnName);

                // Columns absent from the default view or hidden there are not shown.
                if (column == null || !column.Visible)
                {
                    continue;
                }

                // A null value is replaced by the type's default, so a null on one side and that
                // default on the other compare equal and are skipped.
                var defaultValue = OutlookItemComparer.GetDefaultValueByType(column.DataType);

                string localValueText = null;
                var localValue = this.localItem[columnName] ?? defaultValue;
                if (localValue != null)
                {
                    // A binary value on either side drops the whole column from both panels.
                    if (localValue is byte[])
                    {
                        continue;
                    }

                    // Decimals are shown as double, so 12.50 and 12.5 both become "12.5" and are
                    // not reported as a conflict.
                    if (localValue is decimal)
                    {
                        localValue = Convert.ToDouble(localValue);
                    }

                    localValueText = localValue.ToString();
                }

                string remoteValueText = null;
                var remoteValue = this.remoteItem[columnName] ?? defaultValue;
                if (remoteValue != null)
                {
                    if (remoteValue is byte[])
                    {
                        continue;
                    }

                    if (remoteValue is decimal)
                    {
                        remoteValue = Convert.ToDouble(remoteValue);
                    }

                    remoteValueText = remoteValue.ToString();
                }

                // Nothing to show when both sides are null or empty.
                if (string.IsNullOrEmpty(localValueText) && string.IsNullOrEmpty(remoteValueText))
                {
                    continue;
                }
                
                // Falls back to the column name when the caption is null or only whitespace.
                var columnCaption = columnName;
                if (column.Caption != null && column.Caption.Trim().Length > 0)
                {
                    columnCaption = column.Caption;
                }

                var localValueTextDisplay = localValueText;
                var remoteValueTextDisplay = remoteValueText;

                // Local is empty and remote has a value. Here only EnumType triggers translation,
                // whereas the other two cases also translate WorkflowParentType columns.
                if (string.IsNullOrEmpty(localValueText))
                {
                    if (column != null && column.EnumType != null)
                    {
                        remoteValueTextDisplay = this.TranslateEnum(column, remoteValueText, true);
                    }

                    this.lblRemoteFields.Text += GetConflictItemText(columnCaption, remoteValueTextDisplay);
                    // The empty side shows DISABLED_CONTROL_TEXT, so both panels keep one line per
                    // listed field.
                    this.lblLocalFields.Text += GetConflictItemText(columnCaption, ControlPermissions.DISABLED_CONTROL_TEXT);
                    continue;
                }

                if (string.IsNullOrEmpty(remoteValueText))
                {
                    if (column != null)
                    {
                        if (column.EnumType != null || column.WorkflowParentType != null)
                        {
                            localValueTextDisplay = this.TranslateEnum(column, localValueText, false);
                        }
                    }

                    this.lblRemoteFields.Text += GetConflictItemText(columnCaption, ControlPermissions.DISABLED_CONTROL_TEXT);
                    this.lblLocalFields.Text += GetConflictItemText(columnCaption, localValueTextDisplay);
                    continue;
                }

                // Values equal after trimming, such as "Smith " and "Smith", are not conflicts;
                // the culture-sensitive comparison is case-sensitive.
                if (string.Compare(localValueText.Trim(), remoteValueText.Trim()) == 0)
                {
                    continue;
                }

                if (column != null)
                {
                    if (column.EnumType != null || column.WorkflowParentType != null)
                    {
                        remoteValueTextDisplay = this.TranslateEnum(column, remoteValueText, true);
                        localValueTextDisplay = this.TranslateEnum(column, localValueText, false);
                    }
                }

                this.lblRemoteFields.Text += GetConflictItemText(columnCaption, remoteValueTextDisplay);
                this.lblLocalFields.Text += GetConflictItemText(columnCaption, localValueTextDisplay);
            }

            // An empty panel is only logged as a warning; the dialog is still shown.
            if (string.IsNullOrEmpty(this.lblRemoteFields.Text))
            {
                Logger.LogWarning(string.Format("No conflict text displayed for remote item with ItemId='{0}', FolderName='{1}'", this.remoteItem.ItemGuid, this.remoteItem.FolderName));
            }

            if (string.IsNullOrEmpty(this.lblLocalFields.Text))
            {
                Logger.LogWarning(string.Format("No conflict text displayed for local item with ItemId='{0}', FolderName='{1}'", this.localItem.ItemGuid, this.localItem.FolderName));
            }

            // Runs after both panels are filled, because it measures their text.
            this.ResizeDialog();
        }

        private void ResizeDialog()
        {
            // Grows the form by the larger shortfall of the two field labels. Example: preferred
            // height 300 against 209 gives 91, so a 366-pixel form becomes 457.
            var delta = Math.Max(this.lblLocalFields.GetPreferredSize(this.lblLocalFields.Size).Height - this.lblLocalFields.Height,
                                 this.lblRemoteFields.GetPreferredSize(this.lblRemoteFields.Size).Height - this.lblRemoteFields.Height);

            if (delta <= 0)
            {
                return;
            }

            this.Height += delta;

            // Height equal to MaximumSize means the growth was clamped and the text may not fit,
            // so both panels switch to vertical centering.
            if (this.Height == this.MaximumSize.Height)
            {
                this.lblLocalFields.Appearance.TextOptions.VAlignment = VertAlignment.Center;
                this.lblRemoteFields.Appearance.TextOptions.VAlignment = VertAlignment.Center;
            }
        }

        private string GetConflictItemText(string column, string value)
        {
            // Each line ends with CRLF; the color tag renders because the labels allow HTML
            // strings, and GetPlainText strips exactly these tags.
            return column + ": <color=red>" + value + "</color>" + "\r\n";
        }

        /// <summary>
        /// VAT columns become a percentage, Rank-keyed columns are matched by integer rank and the
        /// rest by GUID; the result is null when no value matches, and that null is appended as
        /// empty text.
        /// </summary>
        private string TranslateEnum(TableColumn column, string keyFieldValue, bool isRemote)
        {
            if (string.IsNullOrEmpty(keyFieldValue))
            {
                // Callers pass only non-empty values.
                throw new ArgumentNullException("keyFieldValue");
            }

            if (column.EnumType == "VAT")
            {
                return this.ConvertKeyValueToVatRate(keyFieldValue);
            }

            EnumValueItem enumValue = null;

            if (column.KeyField == "Rank")
            {
                // Convert.ToInt32 throws a FormatException when the stored rank text is not an
                // integer.
                enumValue = this.enumerationsManager.LoadEnumeration(column.EnumType).FirstOrDefault(x => x.Rank == Convert.ToInt32(keyFieldValue));
            }
            else if (Guid.TryParse(keyFieldValue, out var itemGuid))
            {
                // A missing remote value is logged only when no remote store was given; missing
                // local values are always logged.
                if (!this.enumerationsManager.TryGetEnumValueItem(itemGuid, out enumValue) && (!isRemote || this.remoteItemStore == null))
                {
                    Logger.LogError("EnumValue with GUID '" + keyFieldValue + "' not found");
                }
            }
            else
            {
                Logger.LogError("Could not translate enumerated field '" + column.ColumnName + "' with '" + column.EnumType + "' enum type by '" + keyFieldValue + "' value");
            }

            return enumValue?.Text;
        }

        private void CopyInformationIntoClipBoard()
        {
            var bufferText = new System.Text.StringBuilder();

            // Group captions have already been formatted in OnLoad, so the copied header includes
            // the user name.
            bufferText.AppendLine(this.gbLeft.Text);
            bufferText.AppendLine(this.lblLocalFileAs.Text);
            bufferText.AppendLine(this.GetPlainText(this.lblLocalFields.Text));
            bufferText.AppendLine();

            bufferText.AppendLine(this.gbRight.Text);
            bufferText.AppendLine(this.lblRemoteFileAs.Text);
            bufferText.AppendLine(this.GetPlainText(this.lblRemoteFields.Text));

            Clipboard.SetText(bufferText.ToString());
        }

        private string GetPlainText(string text)
        {
            // Removes only the color tags; the CRLF line breaks stay.
            return text.Replace("<color=red>", "").Replace("</color>", "");
        }

        private string ConvertKeyValueToVatRate(string keyFieldValue)
        {
            // Parsing follows the current culture. "0.19" gives 19 %, and "0.075" gives 7.5, which
            // Convert.ToInt32 rounds to even as 8 %. Unparseable text is returned unchanged.
            if (decimal.TryParse(keyFieldValue, out var vatRateDecimalValue))
            {
                return string.Format("{0} %", Convert.ToInt32(vatRateDecimalValue * 100));
            }

            return keyFieldValue;
        }

        private void cmdKeepLocal_Click(object sender, System.EventArgs e)
        {
            // Keeping the local version records what was discarded as a system Journal entry.
            var conflict = new OutlookItem("Journal");

            // Null when that JournalType value is not found, in which case TypeEn receives a null
            // GUID.
            var itemGuid = this.enumerationsManager.GetEnumValueItemByName("JournalType - Item Conflict", "JournalType")?.ItemGuid;
            var created = DateTime.Now;

            conflict.SetGuid("TypeEn", itemGuid);
            conflict.SetString("FileAs", string.Format(this.GetResourceString("NEW_CONFLICT"), this.modifiedByName));
            // The note stores the remote values without markup, as they appeared in the right
            // panel.
            conflict.SetString("Note", this.GetPlainText(this.lblRemoteFields.Text));
            conflict.SetDateTime("EventStart", created);
            conflict.SetDateTime("EventEnd", created);
            conflict.SetBoolean("System", true);

            var userGuid = this.itemStore.UserGuid;

            // Compulsory created and changed fields are filled for the current user before the
            // entry is saved.
            ItemManager.SetCreatedItemCompulsoryFields(conflict, userGuid);
            ItemManager.SetChangedItemCompulsoryFields(conflict, userGuid);
            this.itemStore.SaveItem(conflict);


            // Links the local item to the saved journal entry with a GENERAL relation, so the
            // record can be reached from the kept item.
            var relation = new Relation(this.localItem.ItemGuid, conflict.ItemGuid, this.localItem.FolderName, conflict.FolderName, userGuid, "GENERAL");
            relation.SaveRelation(this.itemStore);
        }

        /// <summary>
        /// Attached only to the two buttons' KeyDown, so Ctrl+C copies only while a button has
        /// focus.
        /// </summary>
        private void OnKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.C)
            {
                this.CopyInformationIntoClipBoard();
            }
        }

        private void copyToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // The Copy menu is attached to the form and to the remote fields label.
            this.CopyInformationIntoClipBoard();
        }
    }
}
