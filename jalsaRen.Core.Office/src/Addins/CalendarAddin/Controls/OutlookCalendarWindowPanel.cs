/*
 * Wraps a single CalendarMultiObjectLookup in a DevExpress layout with one captioned item, and
 * exposes the lookup's value, null text, read-only and enabled state, selected row and parent
 * window handle as pass-through properties. The caller constructs the panel, then calls
 * InitializeControl. That method loads a table definition embedded in the executing assembly and
 * hands it to the lookup with the key and display column names. Values go into the lookup through
 * SetValue with a Guid and a folder name. Changes the lookup reports come back out as the panel's
 * EditValueChanged.
 */
namespace jalsaRen.Core.Office.Addins.CalendarAddin.Controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using DevExpress.LookAndFeel;
    using GUI.Common.Editors;
    using GUI.Interfaces;
    using GUI.Data.DatabaseObjectDescriptors;
    using DevExpress.XtraLayout;
    using log4net;
    using jalsaRen.Core.Interfaces;

    /// <summary>
    /// Panel in the appointment window that shows and edits the superior CRM record the appointment
    /// is linked to.
    /// </summary>
    [ComVisible(false)]
    public class OutlookCalendarWindowPanel : GUI.Common.Editors.UserControl
    {
        #region Events

        /// <summary>
        /// Subscribers get the panel as sender and EventArgs.Empty, so the lookup's own event
        /// arguments are not passed on.
        /// </summary>
        public event EventHandler EditValueChanged;

        #endregion

        #region Members

        private IContainer components;

        private CalendarMultiObjectLookup multiObjectLookup;
        private LayoutControl LayoutControl;
        private LayoutControlGroup layoutControlGroup;
        private LayoutControlItem lciSuperiorItem;

        #endregion

        #region Properties

        public string LabelText
        {
            // The caption belongs to the single layout item and reads "SUPERIOR_ITEM" until a
            // caller sets it.
            get { return lciSuperiorItem.Text; }
            set { lciSuperiorItem.Text = value; }
        }

        /// <summary>
        /// The setter casts the value to a nullable Guid, so any other non-null type throws. It
        /// also passes no folder name.
        /// </summary>
        public object ComboEditValue
        {
            get
            {
                // Returns whatever the lookup holds, so the result is not cast back to Guid here.
                return this.multiObjectLookup.EditValue;
            }
            set
            {
                this.multiObjectLookup.SetValue((Guid?)value, null);
            }
        }

        public string NullText
        {
            get
            {
                return this.multiObjectLookup.NullText;
            }
            set
            {
                this.multiObjectLookup.NullText = value;
            }
        }

        public bool ComboReadOnly
        {
            get
            {
                return this.multiObjectLookup.ReadOnly;
            }
            set
            {
                this.multiObjectLookup.ReadOnly = value;
            }
        }

        public bool ComboEnabled
        {
            get
            {
                return this.multiObjectLookup.Enabled;
            }
            set
            {
                this.multiObjectLookup.Enabled = value;
            }
        }

        /// <summary>
        /// Read-only; the value comes straight from the lookup's current selection.
        /// </summary>
        public IDatabaseObjectDescriptor SelectedRow
        {
            get
            {
                return this.multiObjectLookup.SelectedRow;
            }
        }

        public IntPtr ParentWindowHandle
        {
            get
            {
                // No handle is stored in the panel; the lookup keeps it.
                return multiObjectLookup.ParentWindowHandle;
            }
            set
            {
                multiObjectLookup.ParentWindowHandle = value;
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Classic styling is applied after InitializeComponent because the layout controls exist
        /// only from then on. The minimum height then follows the lookup height so the editor is
        /// never clipped.
        /// </summary>
        public OutlookCalendarWindowPanel()
        {
            InitializeComponent();
            ClassicStyleController.SetClassicStyle(this.Appearance, this.LookAndFeel);
            ClassicStyleController.SetClassicStyle(LayoutControl.Appearance, this.LookAndFeel);
            ClassicStyleController.SetClassicStyle(LayoutControl.Root.AppearanceItemCaption, this.LookAndFeel);

            // Only the height changes; the width keeps its current minimum, which the designer
            // sets to 0. With the designer's lookup size of 375 by 20, the result is 0 by 20.
            this.MinimumSize = new Size(this.MinimumSize.Width, multiObjectLookup.Height);
        }

        #endregion

        #region Layout code
        /// <summary>
        /// Must be called before use: it loads the column layout from the embedded
        /// CalendarSuperiorItem.xml and binds the lookup by ItemID, displaying FileAs.
        /// </summary>
        public void InitializeControl(ILinkableDataItemContainer parentDialog, IUserLicenseLocalItemStore localItemStore)
        {
            // The table view is built first because the lookup's InitializeControl takes it as an
            // argument.
            Core.Xml.TableDefinition.TableView tableView = this.InitializeTableView(localItemStore);
            multiObjectLookup.InitializeControl(parentDialog, localItemStore, "ItemID", "FileAs", tableView, "FileAs");
        }

        private Core.Xml.TableDefinition.TableView InitializeTableView(ILocalItemStore localItemStore)
        {
            // GetExecutingAssembly returns the assembly holding this code, so the resource and the
            // formatter resolve against this add-in rather than the caller.
            Assembly assembly = Assembly.GetExecutingAssembly();
            // The formatter gets the same item store and assembly as the loader, so it can
            // evaluate expressions in the definition.
            Expressions.ExpressionValuesFormatterExtended expressionFormatter = new Expressions.ExpressionValuesFormatterExtended(localItemStore, assembly);

            // The resource name and namespace strings must match the embedded file exactly. Only
            // DefaultView is returned, so any other views in the definition are ignored.
            return Core.Xml.TableDefinition.TableDefinition.LoadTableDefinitionFromAssembly(
                "CalendarSuperiorItem.xml", "jalsaRen.Core.Office.Addins.CalendarAddin", assembly, expressionFormatter).DefaultView;
        }

        #endregion

        #region Event handling
        /// <summary>
        /// The event is re-raised with the panel as sender, so listeners do not need to know about
        /// the inner lookup.
        /// </summary>
        private void jalsaRenMultiObjectLookup_EditValueChanged(object sender, EventArgs e)
        {
            // The null-conditional call skips raising the event when nobody has subscribed.
            this.EditValueChanged?.Invoke(this, EventArgs.Empty);
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Shows an existing link and locks the field. Use SetRelatedItemValue to change the value
        /// while keeping it editable.
        /// </summary>
        public void LoadRelatedItem(Guid itemGuid, string folderName)
        {
            this.multiObjectLookup.SetValue(itemGuid, folderName);
            // SetRelatedItemValue leaves ReadOnly untouched, so the field stays locked until
            // ComboReadOnly is set to false.
            this.multiObjectLookup.ReadOnly = true;
        }

        public void SetRelatedItemValue(Guid itemGuid, string folderName)
        {
            // Unlike the ComboEditValue setter, this passes the folder name through to the lookup.
            this.multiObjectLookup.SetValue(itemGuid, folderName);
        }

        #endregion

        #region Windows Form Designer generated code
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Components are disposed only on an explicit Dispose call, not during finalization.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base class disposes child controls, which include the layout control and the
            // lookup inside it.
            base.Dispose(disposing);
        }

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.LayoutControl = new DevExpress.XtraLayout.LayoutControl();
            this.layoutControlGroup = new DevExpress.XtraLayout.LayoutControlGroup();
            this.multiObjectLookup = new CalendarMultiObjectLookup();
            this.lciSuperiorItem = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.LayoutControl)).BeginInit();
            this.LayoutControl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSuperiorItem)).BeginInit();
            this.SuspendLayout();
            // 
            // LayoutControl
            // 
            this.LayoutControl.AllowCustomization = false;
            this.LayoutControl.Controls.Add(this.multiObjectLookup);
            this.LayoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LayoutControl.Location = new System.Drawing.Point(0, 0);
            this.LayoutControl.Name = "LayoutControl";
            this.LayoutControl.Root = this.layoutControlGroup;
            this.LayoutControl.Size = new System.Drawing.Size(468, 20);
            this.LayoutControl.TabIndex = 5;
            // 
            // layoutControlGroup
            // 
            this.layoutControlGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
            this.layoutControlGroup.GroupBordersVisible = false;
            this.layoutControlGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciSuperiorItem});
            this.layoutControlGroup.Name = "layoutControlGroup";
            this.layoutControlGroup.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup.Size = new System.Drawing.Size(468, 20);
            this.layoutControlGroup.TextVisible = false;
            // 
            // multiObjectLookup
            // 
            this.multiObjectLookup.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
            this.multiObjectLookup.LayoutFolderName = "Calendar";
            this.multiObjectLookup.LayoutKey = "CalendarSuperiorItem";
            this.multiObjectLookup.Location = new System.Drawing.Point(93, 0);
            this.multiObjectLookup.MinimumSize = new System.Drawing.Size(160, 20);
            this.multiObjectLookup.Name = "multiObjectLookup";
            this.multiObjectLookup.Size = new System.Drawing.Size(375, 20);
            this.multiObjectLookup.StyleController = this.LayoutControl;
            this.multiObjectLookup.TabIndex = 0;
            this.multiObjectLookup.EditValueChanged += new System.EventHandler(this.jalsaRenMultiObjectLookup_EditValueChanged);
            // 
            // lciSuperiorItem
            // 
            this.lciSuperiorItem.Control = this.multiObjectLookup;
            this.lciSuperiorItem.Location = new System.Drawing.Point(0, 0);
            this.lciSuperiorItem.Name = "lciSuperiorItem";
            this.lciSuperiorItem.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.lciSuperiorItem.Size = new System.Drawing.Size(468, 20);
            this.lciSuperiorItem.Text = "SUPERIOR_ITEM";
            this.lciSuperiorItem.TextLocation = DevExpress.Utils.Locations.Left;
            this.lciSuperiorItem.TextSize = new System.Drawing.Size(81, 13);
            // 
            // OutlookCalendarWindowPanel
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.LayoutControl);
            this.IsOnOutlookInspector = true;
            this.MinimumSize = new System.Drawing.Size(0, 20);
            this.Name = "OutlookCalendarWindowPanel";
            this.Size = new System.Drawing.Size(468, 20);
            ((System.ComponentModel.ISupportInitialize)(this.LayoutControl)).EndInit();
            this.LayoutControl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSuperiorItem)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
