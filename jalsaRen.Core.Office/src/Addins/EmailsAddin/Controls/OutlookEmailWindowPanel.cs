/*
 * Builds a one-row strip that holds the parent-record lookup and the e-mail category box, both
 * bound to the same e-mail window. The constructor creates and styles the layout. The owner then
 * assigns ItemStore and calls Initialize, which sets up both editors and, based on the current
 * user's module permissions, hides the lookup or makes both editors read-only. Later calls for
 * actions, disabling and reloads are passed to the two editors. ReloadSuperiorItemControlValue
 * returns early when the shown value already matches.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.GUI.Common.Editors;
using jalsaRen.Core.GUI.Common.Lang;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Resources;
using jalsaRen.Core.Office.Interfaces;

namespace jalsaRen.Core.Office.Addins.EmailsAddin.Controls
{

  /// <summary>
  /// Strip on an Outlook e-mail window that holds the parent-record lookup and the e-mail category
  /// box.
  /// </summary>
  [System.Runtime.InteropServices.ComVisible(false)]
  public class OutlookEmailWindowPanel : jalsaRen.Core.GUI.Common.Editors.UserControl
  {
    /// <summary>
    /// The e-mail window both editors are bound to. Its ItemGuid and DataItem also decide which
    /// permission CanAddOrUpdateEmailRelations checks.
    /// </summary>
    private readonly IItemParentControl itemParentControl;
    /// <summary>
    /// Null until the owner assigns it, and Initialize needs it.
    /// </summary>
    public  IUserLicenseLocalItemStore ItemStore { get; set; }

    public OutlookEmailWindowPanel(IItemParentControl itemParentControl)
    {
      this.itemParentControl = itemParentControl;

      InitializeComponent();

      ClassicStyleController.SetClassicStyle(Appearance, LookAndFeel);
      ClassicStyleController.SetClassicStyle(layoutControl.Appearance, LookAndFeel);
      ClassicStyleController.SetClassicStyle(layoutControl.Root.AppearanceItemCaption, LookAndFeel);

      // Runs after InitializeComponent because the editors exist only from then on. The width is
      // kept and the height becomes the taller editor's, for example max(20, 20) = 20.
      MinimumSize = new Size(MinimumSize.Width, Math.Max(molSuperiorItem.Height, catBoxEmail.Height));
    }

    /// <summary>
    /// ItemStore must be assigned before this is called, because both editors and the permission
    /// checks use it.
    /// </summary>
    public void Initialize()
    {
      // The lookup is initialized before the visibility check, so it is fully set up even when its
      // layout item is then hidden.
      molSuperiorItem.Initialize(ItemStore, itemParentControl);

      // Hidden unless at least one of Projects, Leads or Marketing is accessible.
      if (!IsSuperiorItemSupported())
      {
        // Moves the item out of the visible layout into the customization list. The lookup still
        // exists and still receives ExecuteAction and reload calls.
        lciSuperiorItem.HideToCustomization();
      }

      catBoxEmail.Initialize(ItemStore, itemParentControl);

      if (!CanAddOrUpdateEmailRelations())
      {
        // The chained assignment locks both editors together. Nothing in this class clears
        // ReadOnly again.
        molSuperiorItem.ReadOnly = catBoxEmail.ReadOnly = true;
      }
    }

    protected override void OnCreateControl()
    {
      base.OnCreateControl();

      // Only Office major versions below 15 get a trailing colon on the captions.
      if (OfficeUtils.OfficeMajorVersion < 15)
      {
        lciSuperiorItem.Text += ":";
        lciEmailCategoryBox.Text += ":";
      }
    }

    internal void ExecuteAction(jalsaRenActions action, System.Collections.Hashtable parameters)
    {
      // Each action goes to both editors, and each editor picks what it handles. The lookup acts
      // only on RemoveRelation.
      molSuperiorItem.ExecuteAction(action, parameters);
      catBoxEmail.ExecuteAction(action, parameters);
    }

    public void DisablePanelControls()
    {
      // Unlike the ReadOnly state set in Initialize, this greys out both editors.
      molSuperiorItem.Enabled = false;
      catBoxEmail.Enabled = false;
    }

    public void ReloadCategoryBox()
    {
      catBoxEmail.Reload();
    }

    public void ReloadSuperiorItemControlValue(Guid? superiorItemGuid, string superiorItemFolderName)
    {
      if (superiorItemGuid.HasValue)
      {
        // An unchanged value is not reloaded, so the permission checks in LoadItem do not run
        // again.
        if (Equals(molSuperiorItem.EditValue, superiorItemGuid.Value))
        {
          return;
        }
        // LoadItem can return without changing the value while the database is not ready, so a
        // later call with the same GUID tries again.
        molSuperiorItem.LoadItem(superiorItemGuid.Value, superiorItemFolderName);
      }
      else
      {
        if (molSuperiorItem.EditValue == null)
        {
          return;
        }
        // Clearing goes straight to SetValue and skips LoadItem's permission checks.
        molSuperiorItem.SetValue(null);
      }
    }

    internal void SetNullText(string text)
    {
      // The one-argument form always clears the current value as well.
      SetNullText(text, true);
    }

    /// <summary>
    /// The text is a resource key and is resolved before it is shown.
    /// </summary>
    internal void SetNullText(string text, bool setEditValueNull)
    {
      molSuperiorItem.NullText = StaticCachedResourceStringManager.GetResourceString(Assembly.GetExecutingAssembly(), text);
      if (!setEditValueNull)
      {
        return;
      }

      molSuperiorItem.SetValue(null);
    }

    private bool IsSuperiorItemSupported()
    {
      var modules = new[] { "Projects", "Leads", "Marketing" };

      var permissionsManager = PermissionsManager.Create(ItemStore);
      // Any stops at the first accessible module. For example, access to Leads alone is enough to
      // keep the lookup visible.
      return modules.Any(x => permissionsManager.IsModuleAccessible(x));
    }

    private bool CanAddOrUpdateEmailRelations()
    {
      var permissionsManager = PermissionsManager.Create(ItemStore);
      // A new or unloaded e-mail needs create rights in Emails. An existing one needs edit rights,
      // or the global setting that allows relations on non-editable items.
      if (!itemParentControl.ItemGuid.HasValue || itemParentControl.DataItem == null)
      {
        // This branch covers an e-mail without a GUID or without a loaded data item.
        return permissionsManager.CanCreateItemsInModule("Emails");
      }

      return permissionsManager.RequestModulePermission(Data.Permissions.ModulePermission.mpEdit, itemParentControl.DataItem)
        || new GlobalSettingsManager(ItemStore).AllowAddRelationsToNonEditableItems == Enums.AddRelationsToNonEditableItemsTypes.Allow;
    }

    #region Designer generated code

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
        components.Dispose();

      base.Dispose(disposing);
    }

    private System.ComponentModel.IContainer components;
    private EmailMultiObjectLookup molSuperiorItem;
    private EmailCategoryBox catBoxEmail;
    private DevExpress.XtraLayout.LayoutControl layoutControl;
    private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup;
    private LangLayoutControlItem lciEmailCategoryBox;
    private LangLayoutControlItem lciSuperiorItem;
    private EmptySpaceItem emptySpaceItem;

    private void InitializeComponent()
    {
      this.layoutControl = new DevExpress.XtraLayout.LayoutControl();
      this.catBoxEmail = new EmailCategoryBox();
      this.molSuperiorItem = new EmailMultiObjectLookup();
      this.layoutControlGroup = new DevExpress.XtraLayout.LayoutControlGroup();
      this.lciEmailCategoryBox = new LangLayoutControlItem();
      this.lciSuperiorItem = new LangLayoutControlItem();
      this.emptySpaceItem = new DevExpress.XtraLayout.EmptySpaceItem();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
      this.layoutControl.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.catBoxEmail.Properties)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.lciEmailCategoryBox)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.lciSuperiorItem)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem)).BeginInit();
      this.SuspendLayout();
      // 
      // layoutControl
      // 
      this.layoutControl.Controls.Add(this.catBoxEmail);
      this.layoutControl.Controls.Add(this.molSuperiorItem);
      this.layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.layoutControl.Location = new System.Drawing.Point(0, 0);
      this.layoutControl.Name = "layoutControl";
      this.layoutControl.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(847, 0, 650, 400);
      this.layoutControl.Root = this.layoutControlGroup;
      this.layoutControl.Size = new System.Drawing.Size(800, 20);
      this.layoutControl.TabIndex = 4;
      // 
      // catBoxEmail
      // 
      this.catBoxEmail.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
      this.catBoxEmail.Location = new System.Drawing.Point(521, 0);
      this.catBoxEmail.MinimumSize = new System.Drawing.Size(0, 20);
      this.catBoxEmail.Name = "catBoxEmail";
      this.catBoxEmail.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
      this.catBoxEmail.Size = new System.Drawing.Size(279, 20);
      this.catBoxEmail.StyleController = this.layoutControl;
      this.catBoxEmail.TabIndex = 2;
      // 
      // molSuperiorItem
      // 
      this.molSuperiorItem.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
      this.molSuperiorItem.LayoutFolderName = "Emails";
      this.molSuperiorItem.LayoutKey = "EmailSuperiorItem";
      this.molSuperiorItem.Location = new System.Drawing.Point(122, 0);
      this.molSuperiorItem.MinimumSize = new System.Drawing.Size(160, 20);
      this.molSuperiorItem.Name = "molSuperiorItem";
      this.molSuperiorItem.Size = new System.Drawing.Size(275, 20);
      this.molSuperiorItem.StyleController = this.layoutControl;
      this.molSuperiorItem.TabIndex = 0;
      // 
      // layoutControlGroup
      // 
      this.layoutControlGroup.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
      this.layoutControlGroup.GroupBordersVisible = false;
      this.layoutControlGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciEmailCategoryBox,
            this.lciSuperiorItem,
            this.emptySpaceItem});
      this.layoutControlGroup.Name = "Root";
      this.layoutControlGroup.OptionsItemText.TextAlignMode = DevExpress.XtraLayout.TextAlignModeGroup.AlignLocal;
      this.layoutControlGroup.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
      this.layoutControlGroup.Size = new System.Drawing.Size(800, 20);
      this.layoutControlGroup.TextVisible = false;
      // 
      // lciEmailCategoryBox
      // 
      this.lciEmailCategoryBox.Control = this.catBoxEmail;
      this.lciEmailCategoryBox.Location = new System.Drawing.Point(409, 0);
      this.lciEmailCategoryBox.Name = "lciEmailCategoryBox";
      this.lciEmailCategoryBox.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
      this.lciEmailCategoryBox.Size = new System.Drawing.Size(391, 20);
      this.lciEmailCategoryBox.Text = "EMAIL_CATEGORIES";
      this.lciEmailCategoryBox.TextLocation = DevExpress.Utils.Locations.Left;
      this.lciEmailCategoryBox.TextSize = new System.Drawing.Size(100, 13);
      this.lciEmailCategoryBox.Translate = "EMAIL_CATEGORIES";
      // 
      // lciSuperiorItem
      // 
      this.lciSuperiorItem.Control = this.molSuperiorItem;
      this.lciSuperiorItem.Location = new System.Drawing.Point(0, 0);
      this.lciSuperiorItem.Name = "lciSuperiorItem";
      this.lciSuperiorItem.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
      this.lciSuperiorItem.Size = new System.Drawing.Size(397, 20);
      this.lciSuperiorItem.Text = "EMAIL_PARENT_LABEL";
      this.lciSuperiorItem.TextLocation = DevExpress.Utils.Locations.Left;
      this.lciSuperiorItem.TextSize = new System.Drawing.Size(110, 13);
      this.lciSuperiorItem.Translate = "EMAIL_PARENT_LABEL";
      // 
      // emptySpaceItem
      // 
      this.emptySpaceItem.AllowHotTrack = false;
      this.emptySpaceItem.Location = new System.Drawing.Point(397, 0);
      this.emptySpaceItem.MaxSize = new System.Drawing.Size(12, 0);
      this.emptySpaceItem.MinSize = new System.Drawing.Size(12, 10);
      this.emptySpaceItem.Name = "emptySpaceItem";
      this.emptySpaceItem.Size = new System.Drawing.Size(12, 20);
      this.emptySpaceItem.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
      this.emptySpaceItem.TextSize = new System.Drawing.Size(0, 0);
      // 
      // OutlookEmailWindowPanel
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.Controls.Add(this.layoutControl);
      this.IsOnOutlookInspector = true;
      this.MinimumSize = new System.Drawing.Size(0, 20);
      this.Name = "OutlookEmailWindowPanel";
      this.Size = new System.Drawing.Size(800, 20);
      ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
      this.layoutControl.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.catBoxEmail.Properties)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.lciEmailCategoryBox)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.lciSuperiorItem)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem)).EndInit();
      this.ResumeLayout(false);

    }
    #endregion
  }
}
