using System;
using System.Drawing;
using System.Windows.Forms;

using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Internal;
using DevExpress.LookAndFeel;

using jalsaRen.Core.Constants;
using jalsaRen.Core.Data;
using jalsaRen.Core.DataImporter.ImportServices;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Common.Helpers;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Interfaces.DataImport;
using jalsaRen.Core.Licence;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.Resources;

namespace jalsaRen.Core.GUI.DataImport
{
    /// <summary>
    /// Imports data from one folder to Outlook.
    /// </summary>
    // ReSharper disable once ClassNeverInstantiated.Global - can be instantiated by name
    public class ImportManager
    {
        #region Create

        /// <summary>
        /// Creates import service factory for specified <paramref name="folderName"/>.
        /// </summary>
        /// <param name="folderName">Folder name.</param>
        /// <returns>Import service factory for specified <paramref name="folderName"/>.</returns>
        public static IImportServicesFactory CreateImportServicesFactory(string folderName)
        {
            // Maps a folder name to its import services; the names must match the ItemStore folder
            // constants exactly, or NotSupportedException is thrown.
            if (string.IsNullOrEmpty(folderName))
            {
                throw new ArgumentException($"'{nameof(folderName)}' cannot be null or empty.", nameof(folderName));
            }

            switch (folderName)
            {
                case Tables.Companies:
                    return new CompaniesImportServicesFactory();
                case Tables.Contacts:
                    return new ContactsImportServicesFactory();
                case Tables.Goods:
                    return new GoodsImportServicesFactory();
                case Tables.Journal:
                    return new JournalImportServicesFactory();
                case Tables.Leads:
                    return new LeadsImportServicesFactory();
                case Tables.Projects:
                    return new ProjectsImportServicesFactory();
                default:
                    throw new NotSupportedException($"'{folderName}' folder is not supported for import data from Excel");
            }
        }

        #endregion

        #region Start

	    /// <summary>
	    /// Starts import of Marketing Campaign Responses from provided path to Excel file.
	    /// </summary>
	    /// <param name="marketingItem">Marketing item to which responses will be imported.</param>
	    /// <param name="parent">Parent component for opening dialog window.</param>
	    /// <param name="excelFile">Excel files to import.</param>
	    /// <param name="onCancelImportPrompt">Are you sure you want to close message.</param>
	    public static void StartMarketingCampaignResponsesImport(OutlookItem marketingItem, IWin32Window parent = null, string excelFile = null, string onCancelImportPrompt = null)
	    {
		    // Campaign responses go into the Journal folder, but with a factory bound to the
		    // marketing item instead of the default Journal factory.
		    StartImport(Tables.Journal, new JournalImportServicesFactory(marketingItem), parent, excelFile, onCancelImportPrompt);
		}

        /// <summary>
        /// Starts import, also shows file dialog for selecting Excel file.
        /// </summary>
        /// <param name="folderName">High level Folder name, e.g. 'Contacts'.</param>
        /// <param name="parent">Parent component for opening dialog window.</param>
        /// <param name="excelFile">Excel files to import.</param>
        /// <param name="onCancelImportPrompt">Are you sure you want to close message.</param>
        public static void StartImport(string folderName, IWin32Window parent = null, string excelFile = null, string onCancelImportPrompt = null)
        {
            StartImport(folderName, null, parent, excelFile, onCancelImportPrompt);
        }

        private static void StartImport(string folderName, IImportServicesFactory importServiceFactory = null, IWin32Window parentWindow = null, string excelFile = null, string onCancelImportPrompt = null)
        {
            if (string.IsNullOrEmpty(folderName))
            {
                throw new ArgumentException($"'{nameof(folderName)}' cannot be null or empty.", nameof(folderName));
            }

            // The cached store lives for the whole dialog and is disposed only after it closes, so
            // the dialog and its editors must not use it afterwards.
            using (IUserLicenseLocalItemStore itemStore = DataStorage.CreateCachedItemStore())
            {
                if (parentWindow == null)
                {
                    parentWindow = GetParentWindow();
                }

                // Licence limits are checked before asking for a file, so a blocked import never
                // opens the file dialog.
                if (!CheckLicenseRestrictions(folderName, itemStore, parentWindow))
                {
                    return;
                }

                string fileName = string.IsNullOrEmpty(excelFile) ? GetExcelFileForImport(parentWindow) : excelFile;

                // An empty name means the file dialog was cancelled, and the import stops quietly.
                if (string.IsNullOrEmpty(fileName))
                {
                    return;
                }

                using (var importDataDialog = new DataImportDialog(fileName, itemStore, importServiceFactory ?? CreateImportServicesFactory(folderName)))
                {
                    if (!string.IsNullOrEmpty(onCancelImportPrompt))
                    {
                        // The close prompt is skipped once results are shown or data is imported;
                        // otherwise any answer but Yes keeps the dialog open. The |= keeps a
                        // cancel set by earlier handlers.
                        importDataDialog.FormClosing += (sender, args) =>
                        {
                            switch (importDataDialog.CurrentDialogState)
                            {
                                case DataImportDialog.DialogState.ErrorOccured:
                                case DataImportDialog.DialogState.Finished:
                                    return;
                            }

                            args.Cancel |= MessageBoxHelper.Ask(onCancelImportPrompt, MessageBoxIcon.Question) != DialogResult.Yes;
                        };
                    }

                    if (parentWindow != null)
                    {
                        importDataDialog.ShowDialog(parentWindow);
                    }
                    else
                    {
                        importDataDialog.ShowDialog();
                    }
                }
            }
        }

        #endregion

        #region License Restrictions

        /// <summary>
        /// Checks Special Field Count within the license and shows popup message if exceeded.
        /// </summary>
        /// <param name="folderName">High level Folder name, e.g. 'Contacts'.</param>
        /// <param name="itemStore">Item store used to read number of fields for each table</param>
        /// <param name="parentWindow">Parent window for displaying restriction message.</param>
        /// <returns>True if restriction check was passed otherwise false.</returns>
        private static bool CheckLicenseRestrictions(string folderName, IUserLicenseLocalItemStore itemStore, IWin32Window parentWindow = null) 
        {
            // Returns on the first exceeded restriction, so at most one message box is shown even
            // when several limits are exceeded.
            foreach (var functionalityRestriction in LicenseRestrictionsHelper.CheckSpecialFieldsCountRestriction(folderName, itemStore))
            {
                string additionalRestrictionsTip = ResourceManager.GetResourceString("DataImportCouldNotBeStarted") + " " +
                                                   functionalityRestriction.Message + Environment.NewLine +
                                                   string.Format(GetSharedResourceString($"{functionalityRestriction.Functionality}LimitExceededDataImportAdditionalTip"), functionalityRestriction.Restriction.GetRequiredEditionLocalizedString());

                var argsMessageBox = new DevExpress.XtraEditors.XtraMessageBoxArgs
                {
                    Caption = ApplicationSettings.ApplicationName,
                    Text    = additionalRestrictionsTip,
                    Buttons = new[] { DialogResult.OK, DialogResult.Yes, DialogResult.Cancel },
                    Icon    = XtraMessageHelper.MessageBoxIconToIcon(MessageBoxIcon.Warning),
                    Owner   = parentWindow
                };

                argsMessageBox.Showing += (sender, e) =>
                {
                    int incrementPx = DevExpressGuiHelper.GetDpiScaledSize(8);

                    var upgradeButton = e.Buttons[DialogResult.OK];
                    upgradeButton.Text = ResourceManager.GetResourceString("UpgradePlan");
                    // Each relabelled button is widened to fit its text plus 8 DPI-scaled pixels
                    // of padding per side, e.g. 16 extra pixels at 100% scale.
                    upgradeButton.Size = new Size(upgradeButton.CalcBestSize().Width + (incrementPx * 2), upgradeButton.Size.Height);

                    var manageButton = e.Buttons[DialogResult.Yes];
                    manageButton.Text  = ResourceManager.GetResourceString($"Manage{functionalityRestriction.Functionality}");
                    manageButton.Size  = new Size(manageButton.CalcBestSize().Width + (incrementPx * 2), manageButton.Size.Height);
                };

                var dlgResult = XtraMessageBox.Show(argsMessageBox);

                switch (dlgResult)
                {
                    case DialogResult.OK:
                        UpgradeUserLicenseDialog.Show(functionalityRestriction.Restriction);
                        return false;
                    case DialogResult.Yes:
                        // Opens the field customization page for the folder, e.g.
                        // "customizations/fields/contacts" for Contacts.
                        AdminAppHelper.StartAdministrationPortal("customizations/fields/" + folderName.ToLower());
                        return false;
                    case DialogResult.Cancel:
                        return false;
                    default:
                        // Any result other than the three buttons shown throws.
                        throw new NotImplementedException();
                }
            }
            return true;
        }

      #endregion

        #region FileChoosers

        /// <summary>
        /// Gets full file path to excel file which should be imported.
        /// </summary>
        /// <param name="parent">Parent component for opening dialog window.</param>
        /// <returns>Full file path to excel file which should be imported.</returns>
        public static string GetExcelFileForImport(IWin32Window parent = null)
        {
            using (var fileDialog = new OpenFileDialog { Filter = "Excel files (*.xls; *.xlsx; *.csv)|*.xlsx;*.xls;*.csv" })
            {
                // Returns null when the dialog is not confirmed; callers treat null or empty as
                // cancel.
                return fileDialog.ShowDialog(parent) != DialogResult.OK ? null : fileDialog.FileName;
            }
        }

        #endregion

        #region Parenting

        /// <summary>
        /// The active Outlook explorer window becomes the owner; on failure a warning is logged and
        /// the dialog opens without an owner.
        /// </summary>
        private static IWin32Window GetParentWindow()
        {
            try
            {
                var wpfHandle = OutlookApplicationManager.Instance.ActiveExplorerHandle;
                return new WindowWrapper(wpfHandle);
            }
            catch (Exception e)
            {
                Logger.LogWarning("Could not get Outlook window handle, import dialog parent would not be set.", e);
                return null;
            }
        }

        #endregion

        #region Resources

        /// <summary>
        /// Gets the resource string from shared assembly.
        /// </summary>
        /// <param name="translateKey">Translation key.</param>
        /// <returns>A localized string from the resource file.</returns>
        private static string GetSharedResourceString(string translateKey)
        {
            return StaticCachedResourceStringManager.GetSharedResourceString(translateKey);
        }

        #endregion
    }
}
