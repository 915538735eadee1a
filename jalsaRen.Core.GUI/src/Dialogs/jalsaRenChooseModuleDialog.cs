/*
 * Lets the user pick one module from a column of buttons: one per available module and, when the
 * application setting allows, one per module held back by the current licence. Clicking an
 * unrestricted button stores its folder name in SelectedModule and closes the dialog with OK. A
 * restricted button instead draws a lock, shows its restriction as a tooltip and opens the licence
 * upgrade dialog, leaving this dialog open. Escape closes with Cancel, and the window height is
 * fitted to the buttons once they are laid out.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using DevExpress.Utils.Svg;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;

using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common.Helpers;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Licence.Restrictions;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Resources;
using jalsaRen.Resources;

namespace jalsaRen.Core.GUI.Dialogs {
  public class jalsaRenChooseModuleDialog : jalsaRenDialog {

    /// <summary>
    /// Folder name of the chosen module; it stays null when the dialog is cancelled.
    /// </summary>
    public string SelectedModule { get; private set; }

    /// <summary>
    /// Available modules come first, then restricted ones, which is also the order of the buttons.
    /// </summary>
    private readonly List<Module> modules = new List<Module>();

    private IContainer components;
    private LayoutControl layoutControl;
    private LayoutControlGroup Root;

    public jalsaRenChooseModuleDialog(ILocalItemStore itemStore, IEnumerable<string> availableModules, Dictionary<string, LicenseRestriction> restrictedModules = null) {

      if (itemStore == null) {
        throw new ArgumentNullException("itemStore");
      }
      if (availableModules == null) {
        throw new ArgumentException("availableModules");
      }

      InitializeComponent();

      if(!availableModules.IsEmpty()) {
        modules.AddRange(availableModules.Select(x => new Module(x)));
      }

      // Restricted modules are added only when the setting is on, each keeping its restriction so
      // that CreateModuleButton builds a locked button for it.
      if(ApplicationSettings.ShowFeaturesRestrictedByCurrentLicence && !restrictedModules.IsEmpty()) {
        modules.AddRange(restrictedModules.Select(x => new Module(x.Key, x.Value)));
      }

      InitLayoutControl();

      // Width is kept; height becomes the root group's minimum, so the window grows with the
      // number of buttons.
      this.ClientSize = new System.Drawing.Size(this.ClientSize.Width, this.layoutControl.Root.MinSize.Height);
    }

    /// <summary>
    /// Initializes layout control.
    /// </summary>
    private void InitLayoutControl() {
      layoutControl.BeginUpdate();
      try {
        foreach(Module module in modules) {
          // Each button gets its own layout item with the text hidden, so the caption shows only
          // on the button.
          layoutControl.AddItem(new LayoutControlItem { Control = CreateModuleButton(module), TextVisible = false });
        }
        Root.GroupBordersVisible = false;
      } finally {
        layoutControl.EndUpdate();
      }
    }

    /// <summary>
    /// Seven spaces put in front of every button caption.
    /// </summary>
    private const string paddingString = "       ";

    /// <summary>
    /// Creates module button.
    /// </summary>
    /// <param name="module">Module the button is created for.</param>
    /// <returns>Created button.</returns>
    private SimpleButton CreateModuleButton(Module module) {
      // A restriction selects RestrictedButton, which handles its own click by opening the upgrade
      // dialog.
      var button = module.Restriction == null ? new SimpleButton() : (SimpleButton)new RestrictedButton(module.Restriction);

      button.Text = paddingString + module.DisplayName;
      // The folder name in Tag is what button_Click copies into SelectedModule.
      button.Tag = module.FolderName;

      // set icon
      button.Image = ResourceManager.Instance.GetIconAsBitmap(module.FolderName, IconSizes.Size32);
      button.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;

      // Restricted buttons get neither the handler nor a DialogResult, so clicking them never
      // closes the dialog.
      if(module.Restriction == null) {
        button.Click += this.button_Click;
        button.DialogResult = DialogResult.OK;
      }

      return button;
    }

    /// <summary>
    /// Handles click action for input module.
    /// </summary>
    /// <param name="sender">Sender.</param>
    /// <param name="e">Event arguments.</param>
    private void button_Click(object sender, System.EventArgs e) {
      // Only unrestricted buttons are wired here, and each has its Tag set in CreateModuleButton.
      SimpleButton button = sender as SimpleButton;

      this.SelectedModule = button.Tag.ToString();

      this.Close();
    }

    /// <inheritdoc />
    protected override void OnKeyDown(KeyEventArgs e) {
      // KeyPreview is on, so Escape reaches the form even while a button has focus.
      if(e.KeyCode == Keys.Escape) {
        this.DialogResult = DialogResult.Cancel;
        e.Handled = true;
        this.Close();
        return;
      }

      base.OnKeyDown(e);
    }

    public override string GetWindowTitle() {
      return StaticCachedResourceStringManager.GetResourceString(this.GetType().Assembly, "CHOOSE_MODULE_DIALOG_TITLE");
    }

    protected override void Dispose(bool disposing) {
      if(disposing && (components != null)) {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    private void InitializeComponent() {
      this.layoutControl = new jalsaRenLayoutControl();
      this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
      ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
      this.SuspendLayout();

      this.layoutControl.AllowCustomization = false;
      this.layoutControl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.layoutControl.Location = new System.Drawing.Point(0, 0);
      this.layoutControl.Margin = new System.Windows.Forms.Padding(0);
      this.layoutControl.Name = "layoutControl";
      this.layoutControl.OptionsFocus.EnableAutoTabOrder = false;
      this.layoutControl.OptionsView.EnableTransparentBackColor = false;
      this.layoutControl.Root = this.Root;
      this.layoutControl.Size = new System.Drawing.Size(220, 120);
      this.layoutControl.TabIndex = 1;

      this.Root.CustomizationFormText = "Root";
      this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
      this.Root.GroupBordersVisible = false;
      this.Root.Location = new System.Drawing.Point(0, 0);
      this.Root.Name = "Root";
      this.Root.Size = new System.Drawing.Size(220, 120);
      this.Root.Text = "Root";

      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(220, 120);
      this.Controls.Add(this.layoutControl);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.KeyPreview = true;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "jalsaRenChooseModuleDialog";
      this.ShowIcon = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "jalsaRenChooseModuleDialog";
      ((System.ComponentModel.ISupportInitialize)(this.layoutControl)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
      this.ResumeLayout(false);
    }

    private struct Module {
      private string displayName;


      public Module(string folderName, LicenseRestriction restriction = null) {
        this.FolderName = folderName;
        this.Restriction = restriction;
        // displayName starts null, so DisplayName fetches the caption on its first read.
        this.displayName = null;
      }

      public string FolderName { get; }

      /// <summary>
      /// Looks the caption up by folder name once and keeps it in the field for later reads.
      /// </summary>
      public string DisplayName => displayName ?? (displayName = ModuleManager.GetModuleResourceString(FolderName, "FOLDER_OUTLOOK_CAPTION"));

      public LicenseRestriction Restriction { get; set; }

    }

    private class RestrictedButton : SimpleButton {

      /// <summary>
      /// Gap between the lock image and the right edge, scaled for the current DPI.
      /// </summary>
      private readonly int imageRightPadding = DevExpressGuiHelper.GetDpiScaledSize(8);
      private readonly LicenseRestriction restriction;

      public RestrictedButton(LicenseRestriction restriction) {
        this.restriction = restriction;
      }

      private Image lockImage;

      /// <summary>
      /// Renders the lock icon as a square whose side is imageSize scaled for DPI.
      /// </summary>
      private Image CreateLockImage(int imageSize) {
        SvgImage svgImage = ResourceManager.Instance.GetFluentUIScalableBitmap("FeatureLock");
        return svgImage.Render(DevExpressGuiHelper.GetDpiScaledSize(imageSize, imageSize), null, DevExpress.Utils.DefaultBoolean.Default, DevExpress.Utils.DefaultBoolean.Default);
      }

      protected override void OnMouseEnter(System.EventArgs e) {
        // The tooltip is built on the first hover and reused after that.
        if(SuperTip == null) {
          SuperTip = LicenseRestrictionsHelper.CreateRestrictedFunctionalitySuperToolTip(restriction);
        }

        base.OnMouseEnter(e);
      }

      protected override void OnClick(System.EventArgs e) {
        // The base click runs first, then the upgrade dialog for this restriction is shown.
        base.OnClick(e);
        UpgradeUserLicenseDialog.Show(restriction);
      }
      protected override void OnPaint(PaintEventArgs e) {
        base.OnPaint(e);

        // The lock is rendered once, on the first paint, at 16 DPI-scaled pixels.
        if(lockImage == null) {
          lockImage = this.CreateLockImage(16);
        }

        // The lock sits at the right edge, vertically centred. This is measured from
        // ClientRectangle, so a partial repaint keeps it in the same place.
        Point imageLocation = new Point(ClientRectangle.Width - lockImage.Width - imageRightPadding, (ClientRectangle.Height - lockImage.Height) / 2);
        // With a 200 by 40 client area, a 16-pixel lock and a padding of 8, the image goes to x =
        // 176, y = 12.
        e.Graphics.DrawImage(lockImage, imageLocation);
      }
    }

  }
}
