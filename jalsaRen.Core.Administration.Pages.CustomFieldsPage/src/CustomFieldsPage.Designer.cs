using System;
using System.ComponentModel;
using System.Data;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Administration.AdministrationPage.Controls;

namespace jalsaRen.Core.Administration.Pages.CustomFieldsPage
{
    partial class CustomFieldsPage
    {
        /// <summary>
        ///  Clean up any resources being used.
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

        #region Component Designer generated code

        /// <summary>
        ///  Required method for Designer support - do not modify
        ///  the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            customFieldsDataset = new CustomFieldsDataset();
            grdModules = new PageGridControl();
            grvModules = new PageGridView();
            colModuleFriendlyName = new GridColumn();
            colObjectType = new GridColumn();
            splitMain = new SplitContainerControl();
            grdFields = new PageGridControl();
            cmFields = new System.Windows.Forms.ContextMenuStrip(components);
            moveUpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            moveDownToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            grvFields = new PageGridView();
            colRank = new GridColumn();
            colName = new GridColumn();
            colType = new GridColumn();
            colSettings = new GridColumn();
            colComment = new GridColumn();
            colItemId = new GridColumn();
            colFieldId = new GridColumn();
            colCategory = new GridColumn();
            colGeneralSection = new GridColumn();
            ((System.ComponentModel.ISupportInitialize) customFieldsDataset).BeginInit();
            ((System.ComponentModel.ISupportInitialize) grdModules).BeginInit();
            ((System.ComponentModel.ISupportInitialize) grvModules).BeginInit();
            ((System.ComponentModel.ISupportInitialize) splitMain).BeginInit();
            splitMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) grdFields).BeginInit();
            cmFields.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize) grvFields).BeginInit();
            SuspendLayout();
            // 
            // customFieldsDataset
            // 
            customFieldsDataset.DataSetName = "CustomFieldsDataset";
            customFieldsDataset.SchemaSerializationMode = SchemaSerializationMode.IncludeSchema;
            // 
            // grdModules
            // 
            grdModules.Dock = System.Windows.Forms.DockStyle.Fill;
            grdModules.Location = new System.Drawing.Point(0, 0);
            grdModules.MainView = grvModules;
            grdModules.Name = "grdModules";
            grdModules.Size = new System.Drawing.Size(202, 408);
            grdModules.TabIndex = 0;
            grdModules.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { grvModules });
            // 
            // grvModules
            // 
            grvModules.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            grvModules.Columns.AddRange(new GridColumn[] { colModuleFriendlyName, colObjectType });
            grvModules.GridControl = grdModules;
            grvModules.Name = "grvModules";
            grvModules.OptionsCustomization.AllowColumnMoving = false;
            grvModules.OptionsCustomization.AllowFilter = false;
            grvModules.OptionsCustomization.AllowGroup = false;
            grvModules.OptionsCustomization.AllowSort = false;
            grvModules.OptionsMenu.EnableColumnMenu = false;
            grvModules.OptionsMenu.EnableFooterMenu = false;
            grvModules.OptionsMenu.EnableGroupPanelMenu = false;
            grvModules.OptionsSelection.InvertSelection = true;
            grvModules.OptionsView.ShowGroupPanel = false;
            grvModules.OptionsView.ShowIndicator = false;
            grvModules.OptionsView.ShowVerticalLines = DefaultBoolean.False;
            grvModules.Parent = this;
            grvModules.SortInfo.AddRange(new GridColumnSortInfo[] { new GridColumnSortInfo(colModuleFriendlyName, DevExpress.Data.ColumnSortOrder.Ascending) });
            grvModules.FocusedRowChanged += grvModules_FocusedRowChanged;
            // 
            // colModuleFriendlyName
            // 
            colModuleFriendlyName.Caption = "ModuleName";
            colModuleFriendlyName.FieldName = "ModuleFriendlyName";
            colModuleFriendlyName.Name = "colModuleFriendlyName";
            colModuleFriendlyName.OptionsColumn.AllowEdit = false;
            colModuleFriendlyName.Visible = true;
            colModuleFriendlyName.VisibleIndex = 0;
            // 
            // colObjectType
            // 
            colObjectType.FieldName = "ObjectTypeID";
            colObjectType.Name = "colObjectType";
            // 
            // splitMain
            // 
            splitMain.Dock = System.Windows.Forms.DockStyle.Fill;
            splitMain.Location = new System.Drawing.Point(0, 0);
            splitMain.Name = "splitMain";
            // 
            // splitMain.Panel1
            // 
            splitMain.Panel1.Controls.Add(grdModules);
            splitMain.Panel1.Text = "Panel1";
            // 
            // splitMain.Panel2
            // 
            splitMain.Panel2.Controls.Add(grdFields);
            splitMain.Panel2.Text = "Panel2";
            splitMain.Size = new System.Drawing.Size(608, 408);
            splitMain.SplitterPosition = 202;
            splitMain.TabIndex = 1;
            splitMain.Text = "splitContainerControl1";
            splitMain.SplitterMoved += splitMain_SplitterMoved;
            // 
            // grdFields
            // 
            grdFields.ContextMenuStrip = cmFields;
            grdFields.Dock = System.Windows.Forms.DockStyle.Fill;
            grdFields.Location = new System.Drawing.Point(0, 0);
            grdFields.MainView = grvFields;
            grdFields.Name = "grdFields";
            grdFields.Size = new System.Drawing.Size(401, 408);
            grdFields.TabIndex = 1;
            grdFields.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] { grvFields });
            grdFields.RowDoubleClick += grdFields_RowDoubleClick;
            // 
            // cmFields
            // 
            cmFields.Items.AddRange(new System.Windows.Forms.ToolStripItem[] { moveUpToolStripMenuItem, moveDownToolStripMenuItem });
            cmFields.Name = "cmFields";
            cmFields.Size = new System.Drawing.Size(236, 48);
            // 
            // moveUpToolStripMenuItem
            // 
            moveUpToolStripMenuItem.Name = "moveUpToolStripMenuItem";
            moveUpToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.RButton | System.Windows.Forms.Keys.MButton | System.Windows.Forms.Keys.Space | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Control;
            moveUpToolStripMenuItem.Size = new System.Drawing.Size(235, 22);
            moveUpToolStripMenuItem.Text = "Move Up";
            moveUpToolStripMenuItem.Click += moveUpToolStripMenuItem_Click;
            // 
            // moveDownToolStripMenuItem
            // 
            moveDownToolStripMenuItem.Name = "moveDownToolStripMenuItem";
            moveDownToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.Back | System.Windows.Forms.Keys.Space | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Control;
            moveDownToolStripMenuItem.Size = new System.Drawing.Size(235, 22);
            moveDownToolStripMenuItem.Text = "Move Down";
            moveDownToolStripMenuItem.Click += moveDownToolStripMenuItem_Click;
            // 
            // grvFields
            // 
            grvFields.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            grvFields.Columns.AddRange(new GridColumn[] { colRank, colName, colType, colSettings, colComment, colItemId, colFieldId, colCategory, colGeneralSection });
            grvFields.GridControl = grdFields;
            grvFields.Name = "grvFields";
            grvFields.OptionsBehavior.Editable = false;
            grvFields.OptionsCustomization.AllowColumnMoving = false;
            grvFields.OptionsCustomization.AllowFilter = false;
            grvFields.OptionsCustomization.AllowGroup = false;
            grvFields.OptionsCustomization.AllowSort = false;
            grvFields.OptionsMenu.EnableColumnMenu = false;
            grvFields.OptionsMenu.EnableFooterMenu = false;
            grvFields.OptionsMenu.EnableGroupPanelMenu = false;
            grvFields.OptionsView.ShowAutoFilterRow = true;
            grvFields.OptionsView.ShowGroupPanel = false;
            grvFields.Parent = this;
            grvFields.SortInfo.AddRange(new GridColumnSortInfo[] { new GridColumnSortInfo(colRank, DevExpress.Data.ColumnSortOrder.Ascending) });
            grvFields.KeyDown += gridView_KeyDown;
            // 
            // colRank
            // 
            colRank.Caption = "Rank";
            colRank.FieldName = "Rank";
            colRank.MaxWidth = 58;
            colRank.MinWidth = 58;
            colRank.Name = "colRank";
            colRank.OptionsColumn.AllowSize = false;
            colRank.Visible = true;
            colRank.VisibleIndex = 0;
            colRank.Width = 58;
            // 
            // colName
            // 
            colName.Caption = "FieldName";
            colName.FieldName = "Name";
            colName.Name = "colName";
            colName.OptionsColumn.AllowEdit = false;
            colName.OptionsColumn.ReadOnly = true;
            colName.Visible = true;
            colName.VisibleIndex = 1;
            colName.Width = 90;
            // 
            // colType
            // 
            colType.Caption = "Type";
            colType.FieldName = "Type";
            colType.Name = "colType";
            colType.Visible = true;
            colType.VisibleIndex = 2;
            colType.Width = 70;
            // 
            // colSettings
            // 
            colSettings.Caption = "Settings";
            colSettings.FieldName = "Settings";
            colSettings.Name = "colSettings";
            colSettings.Visible = true;
            colSettings.VisibleIndex = 3;
            // 
            // colComment
            // 
            colComment.Caption = "Comment";
            colComment.FieldName = "Comment";
            colComment.Name = "colComment";
            colComment.OptionsColumn.AllowEdit = false;
            colComment.OptionsColumn.ReadOnly = true;
            colComment.Visible = true;
            colComment.VisibleIndex = 7;
            colComment.Width = 118;
            // 
            // colItemId
            // 
            colItemId.FieldName = "ItemID";
            colItemId.Name = "colItemId";
            colItemId.OptionsColumn.AllowEdit = false;
            // 
            // colFieldId
            // 
            colFieldId.Caption = "DbField";
            colFieldId.FieldName = "FieldID";
            colFieldId.Name = "colFieldId";
            colFieldId.Visible = true;
            colFieldId.VisibleIndex = 4;
            colFieldId.Width = 50;
            // 
            // colCategory
            // 
            colCategory.Caption = "Category";
            colCategory.FieldName = "Category";
            colCategory.Name = "colCategory";
            colCategory.Visible = true;
            colCategory.VisibleIndex = 5;
            colCategory.Width = 118;
            // 
            // colGeneralSection
            // 
            colGeneralSection.Caption = "General";
            colGeneralSection.FieldName = "GeneralSection";
            colGeneralSection.MaxWidth = 50;
            colGeneralSection.MinWidth = 50;
            colGeneralSection.Name = "colGeneralSection";
            colGeneralSection.OptionsColumn.AllowSize = false;
            colGeneralSection.Visible = true;
            colGeneralSection.VisibleIndex = 6;
            colGeneralSection.Width = 50;
            // 
            // CustomFieldsPage
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(splitMain);
            Name = "CustomFieldsPage";
            Size = new System.Drawing.Size(608, 408);
            ((System.ComponentModel.ISupportInitialize) customFieldsDataset).EndInit();
            ((System.ComponentModel.ISupportInitialize) grdModules).EndInit();
            ((System.ComponentModel.ISupportInitialize) grvModules).EndInit();
            ((System.ComponentModel.ISupportInitialize) splitMain).EndInit();
            splitMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize) grdFields).EndInit();
            cmFields.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize) grvFields).EndInit();
            ResumeLayout(false);
        }

        #endregion

        private CustomFieldsDataset customFieldsDataset;
        private System.ComponentModel.IContainer components;
        private PageGridControl grdModules;
        private PageGridView grvModules;
        private GridColumn colModuleFriendlyName;
        private GridColumn colObjectType;
        private SplitContainerControl splitMain;
        private PageGridControl grdFields;
        private PageGridView grvFields;
        private GridColumn colName;
        private GridColumn colComment;
        private GridColumn colItemId;
        private GridColumn colRank;
        private System.Windows.Forms.ContextMenuStrip cmFields;
        private System.Windows.Forms.ToolStripMenuItem moveUpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem moveDownToolStripMenuItem;
        private GridColumn colType;
        private GridColumn colFieldId;
        private GridColumn colCategory;
        private GridColumn colGeneralSection;
        private GridColumn colSettings;
    }
}
