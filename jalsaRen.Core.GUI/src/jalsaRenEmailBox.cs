/*
 * A link text box for e-mail addresses whose button opens a new Outlook e-mail to the entered
 * address and is enabled only while the text is a valid address. Edits are buffered for one
 * second; afterwards, if controls are not being loaded, a linked photo box is still empty and the
 * address is valid, a background worker downloads an avatar image keyed by the MD5 hash of the
 * address. The completion handler decodes the returned bytes and places the image into
 * ProfilePhotoControl.
 */
using DevExpress.XtraEditors.Controls;
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Grid.Helpers;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Resources;
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace jalsaRen.Core.GUI
{
  [ToolboxItem(true)]
  [ToolboxBitmap(typeof (jalsaRenLinkTextBox))]
  public class jalsaRenEmailBox : jalsaRenLinkTextBox
  {
    private readonly jalsaRen.Core.Threading.BackgroundWorker downloadProfilePhotoBackgroundWorker;

    [DefaultValue(null)]
    public jalsaRenPhotoBox ProfilePhotoControl { get; set; }

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    protected DevExpress.XtraEditors.Repository.RepositoryItemHyperLinkEdit Properties => base.Properties;

    public jalsaRenEmailBox()
    {
      this.downloadProfilePhotoBackgroundWorker = new jalsaRen.Core.Threading.BackgroundWorker()
      {
        WorkerReportsProgress = false,
        WorkerSupportsCancellation = true
      };
      // A 1000 ms buffered delay raises EditValueChanged once typing pauses, so a download is not
      // started for every keystroke.
      this.Properties.EditValueChangedFiringMode = EditValueChangedFiringMode.Buffered;
      this.Properties.EditValueChangedDelay = 1000;
      this.EditValueChanged += new EventHandler(this.jalsaRenEmailBox_EditValueChanged);
      this.downloadProfilePhotoBackgroundWorker.DoWork += (sender, e) =>
      {
        string downloadUri = (string) e.Argument;
        e.Result = new FileDownloader(downloadUri).DownloadData();
      };
      this.downloadProfilePhotoBackgroundWorker.RunWorkerCompleted += (sender, e) =>
      {
        // A failed download (no connection, no photo for the address) is logged and sets no image.
        if (e.Error != null)
        {
          Logger.LogWarning("Download of the profile photo failed", e.Error);
          return;
        }
        // A cancelled or empty result leaves the photo untouched.
        if (e.Cancelled || e.Result == null)
          return;
        this.ProfilePhotoControl.SetImage(Image.FromStream((Stream) new MemoryStream((byte[]) e.Result)));
      };
    }

    protected override EditorButton CreateOpenLinkEditorButton()
    {
      EditorButton linkEditorButton = new EditorButton(ButtonPredefines.Glyph)
      {
        Enabled = false
      };
      linkEditorButton.ImageOptions.SvgImage = ResourceManager.Instance.GetFluentUIScalableBitmap("Emails").SvgImage;
      linkEditorButton.ImageOptions.SvgImageSize = new Size(14, 14);
      linkEditorButton.Click += new EventHandler(this.OnOpenEmailEditorButtonClick);
      return linkEditorButton;
    }

    protected override void UpdateOpenLinkEditorButton() => this.openLinkEditorButton.Enabled = DataValidator.IsEmailAddressValid(this.Text);

    private void jalsaRenEmailBox_EditValueChanged(object sender, System.EventArgs e)
    {
      if (this.DesignMode)
        return;
      if (this.openLinkEditorButton != null)
        this.UpdateOpenLinkEditorButton();
      // A missing container counts as loading, so nothing is downloaded.
      if (this.OutlookItemContainer?.IsLoadingControls ?? true)
        return;
      // An existing photo is never replaced.
      if (this.ProfilePhotoControl == null || this.ProfilePhotoControl.IsFilled || string.IsNullOrEmpty(this.Text) || !DataValidator.IsEmailAddressValid(this.Text))
        return;
      this.DownloadProfilePhoto();
    }

    private void OnOpenEmailEditorButtonClick(object sender, System.EventArgs e) => OutlookItemHelper.CreateOutlookEmail(this.Text, null, true);

    private void DownloadProfilePhoto()
    {
      // A running download is aborted before the new request starts, so the photo comes from the
      // latest address.
      if (this.downloadProfilePhotoBackgroundWorker.IsBusy)
        this.downloadProfilePhotoBackgroundWorker.Abort();
      // The address is trimmed and lowercased before hashing, so differing case or surrounding
      // spaces request the same image.
      string downloadUri = string.Format("https://www.gravatar.com/avatar/{0}?r=g&d=404", Security.GetMD5(this.Text.Trim().ToLowerInvariant()).ToLowerInvariant());
      this.downloadProfilePhotoBackgroundWorker.RunWorkerAsync(downloadUri);
    }
  }
}
