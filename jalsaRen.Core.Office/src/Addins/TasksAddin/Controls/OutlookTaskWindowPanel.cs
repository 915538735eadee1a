/*
 * Panel embedded in an Outlook task window, made of a top row with a lookup for the task's
 * superior item and, below it, the relation grid tabs. It is built around a window wrapper, then
 * ItemStore must be set and Initialize called before the panel is used. When the user changes the
 * lookup, the panel raises TaskParentChanged with the previous and new parent. For a new parent it
 * also sends a created relation to the wrapper, and for a cleared one it strips the superior item
 * from the task. Height changes go through the wrapper as signed deltas between the current height
 * and the expanded or collapsed target.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Runtime.InteropServices;
using DevExpress.XtraEditors;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Common.Editors;
using jalsaRen.Core.GUI.Common.Extensions;
using jalsaRen.Core.GUI.Common.Lang;
using jalsaRen.Core.GUI.Grid;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.Xml.TableDefinition;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Office.Wrappers;
using jalsaRen.Core.Office.Controls;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.Resources;
using System.ComponentModel;

namespace jalsaRen.Core.Office.Addins.TasksAddin.Controls
{
    [ComVisible(false)]
    public class OutlookTaskWindowPanel : UserControl
    {
        /// <summary>
        /// Default target for the expanded panel; the designer also sizes the control to this
        /// height.
        /// </summary>
        public const int EXPANDED_PANEL_HEIGHT = 230;

        /// <summary>
        /// Height captured at Initialize; CollapseOutlookTaskPanel returns the panel to it.
        /// </summary>
        private int panelHeight;
        private readonly WindowWrapperBase itemParentControl;
        /// <summary>
        /// While true, lookup value changes are ignored, so loading an existing parent raises no
        /// event and creates no relation.
        /// </summary>
        private bool disableSuperiorItemChange;
        /// <summary>
        /// Kept with previousItemTableName so the next TaskParentChanged can report the old parent
        /// alongside the new one.
        /// </summary>
        private Guid? previousItemGuid;
        private string previousItemTableName;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.PanelControl pnlTop;
        private TasksSuperiorItemControl molTaskParent;
        private OutlookGridTabControl ogtcRelationEditor;
        private LangLabel lblSuperiorItem;
        private ClassicStyleController classicStyleController;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IUserLicenseLocalItemStore ItemStore { get; set; }

        public int PanelSuperiorItemHeight
        {
            get { return pnlTop.Height; }
        }

        internal event Action<TaskParentChangedArgs> TaskParentChanged;

        /// <summary>
        /// HideRelationsControlContainer can replace this value, which changes the target of later
        /// expansions.
        /// </summary>
        public int ExpandedPanelHeight { get; private set; } = EXPANDED_PANEL_HEIGHT;

        public OutlookTaskWindowPanel()
        {
            InitializeComponent();
            ClassicStyleController.SetClassicStyle(this.Appearance, this.LookAndFeel);
            // The panel cannot be shrunk below the height of the superior-item lookup.
            this.MinimumSize = new System.Drawing.Size(this.MinimumSize.Width, this.molTaskParent.Height);
        }

        public OutlookTaskWindowPanel(WindowWrapperBase itemParentControl)
            : this()
        {
            // Nearly every member dereferences this wrapper, so an instance made with the
            // parameterless constructor fails once initialized or used.
            this.itemParentControl = itemParentControl;
        }

        #region Initialization
        /// <summary>
        /// ItemStore must already be set, since both the lookup and the relation tabs are
        /// initialized with it.
        /// </summary>
        public void Initialize()
        {
            InitializeMultiObjectLookup(this.molTaskParent, CreateTableView(this.ItemStore, "SuperiorItemTableDefinition.xml"));
            this.panelHeight = this.Height;

            // In the Express version the tabs are hidden but are still registered with the wrapper
            // and initialized below.
            if (this.itemParentControl.OutlookVersionType == OfficeVersionType.Express)
            {
                ogtcRelationEditor.Visible = false;
            }

            this.itemParentControl.RelationsControl = this.ogtcRelationEditor;
            this.ogtcRelationEditor.Initialize(this.ItemStore, this.itemParentControl);
        }

        private void InitializeMultiObjectLookup(SuperiorItemControlBase control, TableView tableView)
        {
            control.ParentWindowHandle = this.itemParentControl.WindowHandle;
            control.InitializeControl(this.itemParentControl,
                this.ItemStore,
                "ItemID",
                "FileAs",
                tableView,
                "FileAs");
            
            // For Office major versions below 15, a colon is appended to the label text.
            if (OfficeUtils.OfficeMajorVersion < 15)
            {
                this.lblSuperiorItem.Text = this.lblSuperiorItem.Text + ":";
            }                
        }

        private TableView CreateTableView(IItemStore itemStore, string fileName)
        {
            Assembly currentAssembly = Assembly.GetExecutingAssembly();
            // The XML definition is read from this assembly's resources under the TasksAddin
            // namespace, and only its default view is used.
            TableDefinition tableDefinition = TableDefinition.LoadTableDefinitionFromAssembly(fileName,
                "jalsaRen.Core.Office.Addins.TasksAddin",
                currentAssembly,
                new Expressions.ExpressionValuesFormatterExtended(itemStore, currentAssembly));

            return tableDefinition.DefaultView;
        }
        #endregion

        public void LoadRelatedItem(Guid itemGuid, string folderName)
        {
            // The guard stays raised only while the value is set, and finally clears it even if
            // SetValue throws.
            disableSuperiorItemChange = true;
            try
            {
                molTaskParent.SetValue(itemGuid, folderName);
                // A loaded parent is locked so the user cannot change it in this window.
                molTaskParent.ReadOnly = true;
            }
            finally
            {
                disableSuperiorItemChange = false;
            }
        }

        public void SetRelatedItemValue(Guid itemGuid, string folderName)
        {
            // Unlike LoadRelatedItem, no guard is raised here, so any change the lookup reports is
            // handled as a normal edit.
            molTaskParent.SetValue(itemGuid, folderName);
        }

        internal object ExecuteAction(jalsaRenActions action, ItemBase item, Hashtable parameters)
        {
            return ogtcRelationEditor.ExecuteAction(action, item, parameters);
        }

        public void OnUpdate()
        {
            this.ogtcRelationEditor.UpdateData();
        }

        public void OnItemSaved()
        {
            // Once the saved task has a parent, the lookup becomes read-only.
            if (molTaskParent.EditValue != null)
            {
                molTaskParent.ReadOnly = true;
            }
         
            this.ShowRelationGrid();
        }

        protected internal void ShowRelationGrid()
        {
            // In the Express version the relation tabs stay hidden.
            if (this.itemParentControl.OutlookVersionType == OfficeVersionType.Express)
            {
                return;
            }

            // Layout is suspended so that showing the tabs and resizing the panel take effect
            // together.
            using (new LayoutSuspender(this))
            {
                this.ogtcRelationEditor.Visible = true;
                this.ExpandOutlookTaskPanel();
            }
        }

        protected internal void ExpandOutlookTaskPanel()
        {
            if (this.Height != ExpandedPanelHeight)
            {
                // Example: at a height of 120 with a target of 230, the wrapper is asked to grow
                // the panel by 110.
                this.itemParentControl.ExpandOutlookTaskPanelHeight(ExpandedPanelHeight - this.Height);
            }
        }

        protected internal void CollapseOutlookTaskPanel()
        {
            if (this.Height != this.panelHeight)
            {
                // Example: captured at 50 and now 230, the delta is -180, so the wrapper shrinks
                // the panel.
                this.itemParentControl.ExpandOutlookTaskPanelHeight(this.panelHeight - this.Height);
            }
        }

        #region Events handling

        private void OnTaskParentEditValueChanged(object sender, EventArgs e)
        {
            if (this.disableSuperiorItemChange)
            {
                return;
            }

            // The task item from the wrapper is disposed when the handler ends; if it is not a
            // TaskItem, nothing happens.
            using (TaskItem task = this.itemParentControl.GetItemBase() as TaskItem)
            {
                if (task == null)
                {
                    return;
                }

                // No selected folder means the parent was cleared, so the event reports null as
                // the new parent and the task loses its superior-item data.
                if (molTaskParent.SelectedItemFolderName == null)
                {
                    OnTaskParentChanged(task, null, null);
                    task.ItemGuid = null;
                    task.RemoveSuperiorItemInformation();
                }
                else
                {
                    // With a folder selected, the edit value is expected to be the chosen item's
                    // Guid.
                    Guid newItemGuid = (Guid)molTaskParent.EditValue;
                    string newItemTableName = molTaskParent.SelectedItemFolderName;

                    OnTaskParentChanged(task, newItemGuid, newItemTableName);

                    //Relation with task
                    Guid contactGenId = FormManager.Instance.PermissionsManager.UserGuid;
                    string relationType = TasksHelper.GetSuperiorItemRelationType(newItemTableName);
                    // The relation goes from this window's item, whose Guid must already have a
                    // value, to the chosen parent, and is attributed to the current user's Guid.
                    UniqueRelation currentItemRelation = new UniqueRelation(itemParentControl.ItemGuid.Value, newItemGuid, this.itemParentControl.FolderName, newItemTableName, contactGenId, relationType);
                    itemParentControl.OnLinkWithChange(task, new RelationChangedEventArgs(currentItemRelation, ItemChangeType.Created, true));
                }
            }
        }

        private void OnTaskParentChanged(TaskItem task, Guid? newItemGuid, string newItemTableName)
        {
            // Handlers receive the old parent before the stored values are moved forward to the
            // new one.
            this.TaskParentChanged?.Invoke(new TaskParentChangedArgs(task,
                this.previousItemGuid,
                this.previousItemTableName,
                newItemGuid,
                newItemTableName));

            this.previousItemGuid = newItemGuid;
            this.previousItemTableName = newItemTableName; 
        }
        #endregion

        /// <summary>
        /// Wyłącza mozliwość edycji relacji specjalnej.
        /// </summary>
        /// <param name="disableRelationTabs">Jeżeli true, wyłacza możliwość operowania na relacjach w zakładkach</param>
        public void DisableTaskParentEdit(bool disableRelationTabs)
        {
            this.molTaskParent.Enabled = false;

            // The lookup is always disabled, while the relation tabs are disabled only on request.
            if (disableRelationTabs)
            {
                this.ogtcRelationEditor.Enabled = false;
            }
        }

        public void DisableTaskParentEdit(string resourceStringForNullText, bool disableRelationTabs)
        {
            // The placeholder text is set and the value cleared before editing is switched off.
            SetNullText(resourceStringForNullText, true);
            DisableTaskParentEdit(disableRelationTabs);
        }

        internal void SetNullText(string text, bool setEditValueNull = true)
        {
            // The text is a resource key, resolved against this assembly's resources.
            this.molTaskParent.NullText = StaticCachedResourceStringManager.GetResourceString(
                Assembly.GetExecutingAssembly(),
                text);
            if (setEditValueNull)
            {
                this.molTaskParent.SetValue(null);
            }
        }

        /// <summary>
        /// Hides related grids (window then should be set to make it visible) and sets requested panel height.
        /// </summary>
        internal void HideRelationsControlContainer(int defaultPanelHeight)
        {
            this.ogtcRelationEditor.Visible = false;

            // Only the target changes; the current height stays as it is until the next expansion.
            this.ExpandedPanelHeight = defaultPanelHeight;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The fill-docked tabs are added before the top-docked row, so that under WinForms dock
        /// order the top row takes its 25-pixel strip and the tabs fill the rest.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.pnlTop = new DevExpress.XtraEditors.PanelControl();
            this.lblSuperiorItem = new LangLabel();
            this.classicStyleController = new ClassicStyleController(this.components);
            this.molTaskParent = new TasksSuperiorItemControl();
            this.ogtcRelationEditor = new OutlookGridTabControl();
            ((System.ComponentModel.ISupportInitialize)(this.pnlTop)).BeginInit();
            this.pnlTop.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.classicStyleController)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.ogtcRelationEditor)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlTop
            // 
            this.pnlTop.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pnlTop.Appearance.Options.UseBackColor = true;
            this.pnlTop.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pnlTop.Controls.Add(this.lblSuperiorItem);
            this.pnlTop.Controls.Add(this.molTaskParent);
            this.pnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTop.Location = new System.Drawing.Point(0, 0);
            this.pnlTop.Name = "pnlTop";
            this.pnlTop.Size = new System.Drawing.Size(657, 25);
            this.pnlTop.TabIndex = 0;
            // 
            // lblSuperiorItem
            // 
            this.lblSuperiorItem.Appearance.Options.UseTextOptions = true;
            this.lblSuperiorItem.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
            this.lblSuperiorItem.AutoEllipsis = true;
            this.lblSuperiorItem.Location = new System.Drawing.Point(3, 3);
            this.lblSuperiorItem.Name = "lblSuperiorItem";
            this.lblSuperiorItem.Size = new System.Drawing.Size(105, 13);
            this.lblSuperiorItem.StyleController = this.classicStyleController;
            this.lblSuperiorItem.TabIndex = 10;
            this.lblSuperiorItem.Text = "TASK_PARENT_LABEL";
            this.lblSuperiorItem.Translate = "TASK_PARENT_LABEL";
            // 
            // molTaskParent
            // 
            this.molTaskParent.LayoutFolderName = "Tasks";
            this.molTaskParent.LayoutKey = "TaskSuperiorItem";
            this.molTaskParent.Location = new System.Drawing.Point(119, 0);
            this.molTaskParent.MinimumSize = new System.Drawing.Size(160, 20);
            this.molTaskParent.Name = "molTaskParent";
            this.molTaskParent.Size = new System.Drawing.Size(323, 20);
            this.molTaskParent.StyleController = this.classicStyleController;
            this.molTaskParent.TabIndex = 0;
            this.molTaskParent.EditValueChanged += new System.EventHandler(this.OnTaskParentEditValueChanged);
            // 
            // ogtcRelationEditor
            // 
            this.ogtcRelationEditor.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.ogtcRelationEditor.Cursor = System.Windows.Forms.Cursors.Default;
            this.ogtcRelationEditor.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ogtcRelationEditor.Location = new System.Drawing.Point(0, 25);
            this.ogtcRelationEditor.Name = "ogtcRelationEditor";
            this.ogtcRelationEditor.Size = new System.Drawing.Size(657, 205);
            this.ogtcRelationEditor.TabIndex = 0;
            // 
            // OutlookTaskWindowPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.ogtcRelationEditor);
            this.Controls.Add(this.pnlTop);
            this.IsOnOutlookInspector = true;
            this.Name = "OutlookTaskWindowPanel";
            this.Size = new System.Drawing.Size(657, EXPANDED_PANEL_HEIGHT);
            ((System.ComponentModel.ISupportInitialize)(this.pnlTop)).EndInit();
            this.pnlTop.ResumeLayout(false);
            this.pnlTop.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.classicStyleController)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.ogtcRelationEditor)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
