/*
 * A dialog that creates or edits a marketing list source from a gzip-compressed file and a name.
 * The one-argument constructor opens it for a new source, and the three-argument one for an
 * existing item whose Guid is kept in itemGuid. Save checks the file path, the name and that the
 * name is free. SaveMarketing then decompresses the file into the item's Definition, writes the
 * name to FileAs and every language field, and stores the item. The dialog closes with OK only
 * after a successful save.
 */
using DevExpress.XtraEditors.Controls;
using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common.Lang;
using System;
using System.IO;
using System.IO.Compression;
using System.Windows.Forms;

namespace jalsaRen.Core.Administration.Pages.MarketingListSources
{
    public partial class NewMarketingListSourceDialog : BaseForm
    {
        /// <summary>
        /// Gives access to the item store that is used for loading, searching and saving.
        /// </summary>
        private readonly IAdministrationInterface managementStore;
        public NewMarketingListSourceDialog(IAdministrationInterface managementStore)
        {
            InitializeComponent();

            Icon = managementStore.GetCurrentModuleIcon();
            this.managementStore = managementStore;
        }

        /// <summary>
        /// Null for a new source. Only the edit constructor sets it, and it is used both to load
        /// the item and to leave that item out of the duplicate check.
        /// </summary>
        private Guid? itemGuid;

        /// <summary>
        /// Chains to the first constructor so the controls exist before txtName is filled.
        /// </summary>
        public NewMarketingListSourceDialog(IAdministrationInterface managementStore, string name, Guid itemGuid)
          : this(managementStore)
        {
            txtName.Text = name;
            this.itemGuid = itemGuid;
        }

        /// <summary>
        /// The page reads this after OK to rename its row in memory.
        /// </summary>
        public string SourceName
        {
            get
            {
                return txtName.Text;
            }
        }

        /// <summary>
        /// Reads the whole file as gzip and returns the decompressed text, with StreamReader
        /// detecting the encoding and using UTF-8 unless a byte-order mark says otherwise. A
        /// missing file returns null instead of throwing. Data that is not gzip makes GZipStream
        /// throw InvalidDataException, which SaveMarketing catches.
        /// </summary>
        private string DecompressData(string inputPath)
        {
            if (!File.Exists(inputPath))
                return null;

            using (FileStream stream = new FileStream(inputPath, FileMode.Open, FileAccess.Read))
                using(GZipStream zipStream = new GZipStream(stream, CompressionMode.Decompress))
                    using (StreamReader decompressedStream = new StreamReader(zipStream))
                        return decompressedStream.ReadToEnd();
        }

        /// <summary>
        /// On a new source a fresh item is created; on an edit the stored item is loaded and every
        /// field written below replaces its old value. Returns false when nothing was saved.
        /// </summary>
        private bool SaveMarketing()
        {
            Guid userGuid = managementStore.ItemStore.UserGuid;
            OutlookItem item = (!itemGuid.HasValue)
                ? new OutlookItem("MarketingListSources")
                : managementStore.ItemStore.LoadItem(itemGuid.Value, "MarketingListSources");

            try
            {
                // When the file no longer exists, DecompressData returns null and that null is
                // what Definition receives.
                item["Definition"] = DecompressData(txtFilePath.Text);
            }
            catch (InvalidDataException)
            {
                MessageBoxHelper.ShowError(this.GetResourceString("WarnFileInvalidFormat"), this);
                // Returning here skips SaveItem, so Save leaves the dialog open.
                return false;
            }

            item["FileAs"] = txtName.Text;

            // Every language field gets the same name, so the page shows it whichever two-letter
            // language code is current.
            Languages.LANGUAGES.ForEach(x => item[x] = txtName.Text);

            managementStore.ItemStore.SaveItem(item);
            return true;
        }

        private bool IsNameFree(string name)
        {
            // For a new source itemGuid is null, and a fresh Guid that matches no stored item
            // turns the exclusion into a no-op. A null search result fails the Length == 0 test,
            // so the name is then treated as taken.
            if (managementStore.ItemStore.SearchItems("FileAs = @FileAs AND ItemGUID <> @ItemGUID", "MarketingListSources",
                new[] { new DbQueryParameter("@FileAs", name), new DbQueryParameter("@ItemGUID", itemGuid ?? Guid.NewGuid()) })?.Length == 0)
                return true;

            return false;
        }

        private void txtFilePath_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                // Only .ew1 files are offered, and the resource string supplies the filter's
                // description.
                dlg.Filter = this.GetResourceString("ReportFilesFilter") + "(*.ew1)|*.ew1";

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    txtFilePath.Text = dlg.FileName;

                    // An empty name is filled from the file name without its extension, so
                    // Spring.ew1 gives Spring. A name the user has already typed is kept.
                    if (string.IsNullOrEmpty(txtName.Text))
                        txtName.Text = Path.GetFileNameWithoutExtension(dlg.FileName);
                }
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            Save();
        }

        /// <summary>
        /// Checks run in this order: file path, then name, then name uniqueness, which queries the
        /// store. The first failure shows a message and leaves the dialog open.
        /// </summary>
        private void Save()
        {
            if (string.IsNullOrEmpty(txtFilePath.Text))
            {
                MessageBoxHelper.Show(this.GetResourceString("PromptSpecifyFileLocation"), this);
                return;
            }

            if (string.IsNullOrEmpty(txtName.Text))
            {
                MessageBoxHelper.Show(this.GetResourceString("PromptSpecifyMarketingListSourceName"), this);
                return;
            }

            if (!IsNameFree(txtName.Text))
            {
                MessageBoxHelper.Show(this.GetResourceString("WarnNameDuplicated"), this);
                return;
            }

            try
            {
                // The finally block restores the cursor even if saving throws. DialogResult is set
                // only when SaveMarketing returns true, and setting it closes the modal dialog.
                Cursor = Cursors.WaitCursor;
                if (SaveMarketing())
                    DialogResult = DialogResult.OK;
            }
            finally
            {
                Cursor = Cursors.Default;
            }
        }

        private void NewMarketingListSourceDialog_KeyDown(object sender, KeyEventArgs e)
        {
            // Enter runs the same checks as the OK button, and Escape closes the dialog with
            // Cancel.
            switch (e.KeyCode)
            {
                case Keys.Return:
                    Save();
                    break;

                case Keys.Escape:
                    DialogResult = DialogResult.Cancel;
                    break;
            }
        }
    }
}
