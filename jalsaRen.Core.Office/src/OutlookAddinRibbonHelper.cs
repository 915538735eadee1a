using System;
using System.Collections.Generic;
using System.Linq;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Office
{
    /// <summary>
    /// Implements methods used by the Ribbon UI in the Outlook Addin.
    /// </summary>
    internal class OutlookAddinRibbonHelper
    {
        #region Member variables

        /// <summary>
        /// Control identifier of the Export/Import group
        /// </summary>
        internal const string EXPORT_IMPORT_GROUP = "jalsaRen_Export_Import_Group";

        /// <summary>
        /// Control identifier of the button to export current set of rows into the Excel file
        /// </summary>
        internal const string EXPORT_TO_EXCEL_BUTTON = "jalsaRen_Export_To_Excel";

        /// <summary>
        /// Control identifier of the button to import rows from a prepared Excel files into jalsaRen-CRM system
        /// </summary>
        internal const string IMPORT_FROM_EXCEL_BUTTON = "jalsaRen_Import_From_Excel";

        /// <summary>
        /// Control identifier of the button to create an Excel template that can be filled and uploaded later in order to import data
        /// </summary>
        internal const string IMPORT_CREATE_TEMPLATE = "jalsaRen_Import_Create_Template";

        /// <summary>
        /// Control identifier of the Folder Views group
        /// </summary>
        internal const string FOLDER_VIEWS_GROUP = "jalsaRen_Folder_Views";

        /// <summary>
        /// Control identifier of the work commitment folder view button
        /// </summary>
        internal const string FOLDER_VIEWS_WORKCOMMITMENT = "jalsaRen_Folder_Views_WorkCommitment";

        /// <summary>
        /// Control identifier of the available resources folder view button
        /// </summary>
        internal const string FOLDER_VIEWS_AVAILABLERESOURCES = "jalsaRen_Folder_Views_AvailableResources";

        /// <summary>
        /// Control identifier of the resource plan folder view button
        /// </summary>
        internal const string FOLDER_VIEWS_RESOURCEPLAN = "jalsaRen_Folder_Views_ResourcePlan";

        /// <summary>
        /// Control identifier of the classic folder view button
        /// </summary>
        internal const string FOLDER_VIEWS_CLASSIC = "jalsaRen_Folder_Views_Classic";

        /// <summary>
        /// Outlook COM interface
        /// </summary>
        private readonly OutlookAccess.Interfaces.IOutlookApplication outlookApplication;

        /// <summary>
        /// The ribbon action handler used in the call
        /// </summary>
        private readonly jalsaRen.Core.Office.Interfaces.IRibbonActionHandler ribbonActionHandler;

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="OutlookAddinRibbonHelper"/> class.
        /// </summary>
        /// <param name="outlookApplication">The outlook application.</param>
        /// <param name="ribbonActionHandler">The ribbon action handler.</param>
        /// <exception cref="System.ArgumentNullException">
        /// outlookApplication
        /// or
        /// ribbonActionHandler
        /// </exception>
        internal OutlookAddinRibbonHelper(OutlookAccess.Interfaces.IOutlookApplication outlookApplication, jalsaRen.Core.Office.Interfaces.IRibbonActionHandler ribbonActionHandler)
        {
            if (outlookApplication == null)
            {
                throw new ArgumentNullException("outlookApplication");
            }

            if (ribbonActionHandler == null)
            {
                throw new ArgumentNullException("ribbonActionHandler");
            }

            this.outlookApplication = outlookApplication;
            this.ribbonActionHandler = ribbonActionHandler;
        }

        #endregion

        #region Getters

        /// <summary>
        /// Gets the label for the desired control.
        /// </summary>
        /// <param name="translationKey">The translation key used to obtain a localized string.</param>
        /// <returns>
        /// A <see cref="Type:System.String" /> that the <see cref="T:Microsoft.Office.Core.IRibbonControl" /> object displays.
        /// </returns>
        internal string GetLabel(string translationKey)
        {
            try
            {
                switch (translationKey)
                {
                    case "Home_Group_jalsaRen_Modules":
                        return this.GetResourceString("jalsaRenCrmModules");
                    case "Home_Group_jalsaRen_GTD":
                        return this.GetResourceString("jalsaRenCrmGtd");
                    case "Home_Group_jalsaRen_Actions":
                        return this.GetResourceString("jalsaRenCrmActions");
                    case "Home_jalsaRen_Save":
                        return this.GetResourceString("TRACK_IN_JALSAREN");
                    case "Home_jalsaRen_Search":
                        return this.GetResourceString("JALSAREN_MENU_SEARCH_TEXT");
                    case "Home_jalsaRen_CRM_New":
                        return this.GetResourceString("JALSAREN_MENU_NEW");
                    case "Home_jalsaRen_CRM_Marketing":
                    case "Home_jalsaRen_CRM_Leads":
                    case "Home_jalsaRen_CRM_Projects":
                    case "Tab_jalsaRen_CRM_Companies":
                    case "Home_jalsaRen_CRM_Companies":
                    case "Tab_jalsaRen_CRM_Contacts":
                    case "Home_jalsaRen_CRM_Contacts":
                    case "Home_jalsaRen_CRM_Reports":
                    case "Home_jalsaRen_CRM_Tasks":
                    case "Tab_jalsaRen_CRM_Tasks":
                        // Keys here end in the module name after the last underscore, e.g.
                        // "Tab_jalsaRen_CRM_Contacts" gives "Contacts", so the Home and Tab
                        // variants of one module share one friendly name.
                        return Modules.ModuleManager.GetModuleFriendlyName(translationKey.Split('_').Last());
                    case "TabeWay":
                        return this.GetRibbonTabName();
                    case "jalsaRen_Preferences_QuickSteps_Group":
                        return this.GetResourceString("JALSAREN_TAB_MENU_QUICK_STEPS");

                    case "jalsaRen_Preferences_Group":
                        return this.GetResourceString("JALSAREN_TAB_MENU_PREFERENCES");
                    case "jalsaRen_Preferences_Settings":
                        return this.GetResourceString("JALSAREN_MENU_JALSAREN_SETTINGS");
                    case "jalsaRen_Preferences_AdministrationSettings":
                        return this.GetResourceString("JALSAREN_MENU_ADMINISTRATION_SETTINGS");
                    case "jalsaRen_Preferences_CommercialOfferBrowser":
                        return this.GetResourceString("JALSAREN_MENU_COMMERCIAL_OFFER_BROWSER");
                    case "jalsaRen_Preferences_SupportCenter":
                        return this.GetResourceString("JALSAREN_MENU_SUPPORT_CENTER");
                    case "jalsaRen_Preferences_UserFeedback":
                        return this.GetResourceString("JALSAREN_MENU_USER_FEEDBACK");
                    case "jalsaRen_Preferences_About":
                        return this.GetResourceString("JALSAREN_MENU_ABOUT_JALSAREN");
                    case "jalsaRen_CRM_Group":
                        return "CRM";
                    case "jalsaRen_CRM_Journals":
                        return Modules.ModuleManager.GetModuleFriendlyName("Journal");
                    case "jalsaRen_CRM_Documents":
                    case "jalsaRen_CRM_Emails":
                    case "jalsaRen_CRM_WorkReports":
                    case "jalsaRen_CRM_Users":
                    case "jalsaRen_CRM_Goods":
                    case "jalsaRen_CRM_Carts":
                    case "jalsaRen_CRM_SalePrices":
                    case "jalsaRen_CRM_CurrencyExchangeRates":
                        // Stripping the "jalsaRen_CRM_" prefix yields the module name, e.g.
                        // "jalsaRen_CRM_WorkReports" gives "WorkReports". Journals is handled
                        // separately above because its module name is the singular "Journal".
                        return Modules.ModuleManager.GetModuleFriendlyName(translationKey.Replace("jalsaRen_CRM_", string.Empty));

                    case "jalsaRen_CRM_Today":
                        return this.GetResourceString("JALSAREN_MENU_JALSAREN_TODAY");
                    case FOLDER_VIEWS_GROUP:
                        return this.GetResourceString("JALSAREN_USERS_VIEW");

                    case FOLDER_VIEWS_CLASSIC:
                        return this.GetResourceString("JALSAREN_FOLDER_VIEW_CLASSIC");
                    case FOLDER_VIEWS_WORKCOMMITMENT:
                        return this.GetResourceString("JALSAREN_USERS_VIEW_PLAN");
                    case FOLDER_VIEWS_AVAILABLERESOURCES:
                        return this.GetResourceString("JALSAREN_USERS_VIEW_AVAILABLERESOURCES");
                    case FOLDER_VIEWS_RESOURCEPLAN:
                        return this.GetResourceString("JALSAREN_PROJECTS_VIEW_PLAN");

                    case EXPORT_IMPORT_GROUP:
                        // The group label depends on the folder currently shown. When exactly one
                        // of export or import is available, the label names that one. When both or
                        // neither are available, it falls back to the combined label.
                        var exportSupported = IsExportSupported(this.GetCurrentFolder());
                        string folderName;
                        // Only the boolean matters here; the folder name comes out of
                        // IsImportSupported but is not used.
                        var importSupported = IsImportSupported(this.ribbonActionHandler, out folderName);
                        if (exportSupported && !importSupported)
                        {
                            return this.GetResourceString("JALSAREN_EXPORT_GROUP");
                        }
                        else if (importSupported && !exportSupported)
                        {
                            return this.GetResourceString("JALSAREN_IMPORT_GROUP");
                        }
                        else
                        {
                            return this.GetResourceString("JALSAREN_EXPORT_IMPORT_GROUP");
                        }

                    case IMPORT_FROM_EXCEL_BUTTON:
                        return Core.GUI.ResourceManager.GetResourceString("MENU_ITEM_IMPORT_FROM_EXCEL");
                    case EXPORT_TO_EXCEL_BUTTON:
                        return Core.GUI.ResourceManager.GetResourceString("ExportToExcel");
                    case IMPORT_CREATE_TEMPLATE:
                        return Core.GUI.ResourceManager.GetResourceString("MENU_ITEM_EXPORT_IMPORT_TEMPLATE");

                    case "GTD_Categorize":
                    case "GTD_Today":
                    case "GTD_Tomorrow":
                    case "GTD_Custom":
                        // The GTD buttons take their resource key from the control id plus a
                        // suffix, e.g. "GTD_Today" reads "GTD_Today_Label". Adding a GTD button
                        // therefore needs a matching resource entry.
                        return this.GetResourceString(translationKey + "_Label");

                    default:
                        // A null label is what unknown keys get. FullTextSearch also compares
                        // against this value, so a null here never matches a non-empty search
                        // string.
                        return null;
                }
            }
            catch (Exception e)
            {
                // Any failure while building a label, such as module lookup or resource access, is
                // logged and turns into a null label instead of propagating into the ribbon
                // callback.
                Logger.LogError("Unable to get label", e);
                return null;
            }
        }

        /// <summary>
        /// Gets the name of the ribbon tab.
        /// </summary>
        /// <returns>Returns the tab name depending on the Outlook version.</returns>
        private string GetRibbonTabName()
        {
            // Only the Office2013 version type gets the upper-case tab caption; every other
            // version gets the mixed-case one.
            if (this.outlookApplication.OutlookVersionType == Core.Enums.OfficeVersionType.Office2013)
            {
                return "JALSAREN-CRM";
            }

            return "jalsaRen-CRM";
        }

        /// <summary>
        /// Gets the super tip for the desired control.
        /// </summary>
        /// <param name="translationKey">The translation key used to obtain a localized string.</param>
        /// <returns>
        /// A <see cref="Type:System.String" /> that the <see cref="T:Microsoft.Office.Core.IRibbonControl" /> object displays.
        /// </returns>
        internal string GetSuperTip(string translationKey)
        {
            switch (translationKey)
            {
                case "Home.NewContent.Leads":
                    return this.GetResourceString("SUPERTIP_NEW_LEAD");
                case "Home.NewContent.Projects":
                    return this.GetResourceString("SUPERTIP_NEW_PROJECT");
                case "Home.NewContent.Companies":
                    return this.GetResourceString("SUPERTIP_NEW_COMPANY");
                case "Home.NewContent.Contacts":
                    return this.GetResourceString("SUPERTIP_NEW_CONTACT");
                case "Home.NewContent.Journal":
                    return this.GetResourceString("SUPERTIP_NEW_JOURNAL");
                case "Home.NewContent.WorkReports":
                    return this.GetResourceString("SUPERTIP_NEW_WORK_REPORT");
                case "Home.NewContent.Vacation":
                    return this.GetResourceString("SUPERTIP_NEW_VACATION");
                case "Home.NewContent.Documents":
                    return this.GetResourceString("SUPERTIP_NEW_DOCUMENT");
                case "Home.NewContent.Emails":
                    return this.GetResourceString("SUPERTIP_NEW_EMAIL");
                case "Home.NewContent.Marketing":
                    return this.GetResourceString("SUPERTIP_NEW_MARKETING");
                case "Home_jalsaRen_Save":
                    return this.GetResourceString("SUPERTIP_JALSAREN_SAVE");
                case "Home_jalsaRen_Search":
                    return this.GetResourceString("SUPERTIP_FIND_IN_JALSAREN");
                case "jalsaRen_CRM_Today":
                    return this.GetResourceString("SUPERTIP_SELECT_TODAY");
                case "Home_jalsaRen_CRM_New":
                    return this.GetResourceString("SUPERTIP_NEW");
                case "Home_jalsaRen_CRM_Marketing":
                    return this.GetResourceString("SUPERTIP_SELECT_MARKETING");
                case "Home_jalsaRen_CRM_Leads":
                    return this.GetResourceString("SUPERTIP_SELECT_LEADS");
                case "Home_jalsaRen_CRM_Projects":
                    return this.GetResourceString("SUPERTIP_SELECT_PROJECTS");
                case "Tab_jalsaRen_CRM_Companies":
                case "Home_jalsaRen_CRM_Companies":
                    return this.GetResourceString("SUPERTIP_SELECT_COMPANIES");
                case "Tab_jalsaRen_CRM_Contacts":
                case "Home_jalsaRen_CRM_Contacts":
                    return this.GetResourceString("SUPERTIP_SELECT_CONTACTS");
                case "Home_jalsaRen_CRM_Tasks":
                case "Tab_jalsaRen_CRM_Tasks":
                    return this.GetResourceString("SUPERTIP_SELECT_TASKS");
                case "Home_jalsaRen_CRM_Reports":
                    return this.GetResourceString("SUPERTIP_SELECT_REPORTS");
                case "jalsaRen_CRM_Journals":
                    return this.GetResourceString("SUPERTIP_SELECT_JOURNALS");
                case "jalsaRen_CRM_Documents":
                    return this.GetResourceString("SUPERTIP_SELECT_DOCUMENTS");
                case "jalsaRen_CRM_Emails":
                    return this.GetResourceString("SUPERTIP_SELECT_EMAILS");
                case "jalsaRen_CRM_WorkReports":
                    return this.GetResourceString("SUPERTIP_SELECT_WORK_REPORTS");
                case "jalsaRen_CRM_Users":
                    return this.GetResourceString("SUPERTIP_SELECT_USERS");
                case "jalsaRen_CRM_Carts":
                    return this.GetResourceString("SUPERTIP_SELECT_CARTS");
                case "jalsaRen_CRM_Goods":
                    return this.GetResourceString("SUPERTIP_SELECT_GOODS");
                case "jalsaRen_CRM_SalePrices":
                    return this.GetResourceString("SUPERTIP_SELECT_SALEPRICE");
                case "jalsaRen_CRM_CurrencyExchangeRates":
                    return this.GetResourceString("SUPERTIP_SELECT_CURRENCY_EXCHANGE_RATES");

                case "jalsaRen_Preferences_SupportCenter":
                    return this.GetResourceString("SUPERTIP_SELECT_SUPPORT_CENTER");
                case "jalsaRen_Preferences_UserFeedback":
                    return this.GetResourceString("SUPERTIP_SELECT_USER_FEEDBACK");
                case "jalsaRen_Preferences_Settings":
                    return this.GetResourceString("SUPERTIP_SELECT_SETTINGS");
                case "jalsaRen_Preferences_AdministrationSettings":
                    return this.GetResourceString("SUPERTIP_SELECT_ADMINISTRATION_SETTINGS");
                case "jalsaRen_Preferences_CommercialOfferBrowser":
                    return this.GetResourceString("SUPERTIP_SELECT_COMMERCIAL_OFFER_BROWSER");
                case "jalsaRen_Preferences_About":
                    return this.GetResourceString("SUPERTIP_SELECT_ABOUT");

                case IMPORT_FROM_EXCEL_BUTTON:
                    return Core.GUI.ResourceManager.GetResourceString("SUPERTIP_IMPORT_FROM_EXCEL");
                case EXPORT_TO_EXCEL_BUTTON:
                    return Core.GUI.ResourceManager.GetResourceString("ExportToExcel_SuperTip");
                case IMPORT_CREATE_TEMPLATE:
                    return Core.GUI.ResourceManager.GetResourceString("SUPERTIP_EXPORT_IMPORT_CREATE_TEMPLATE");

                case FOLDER_VIEWS_CLASSIC:
                    return this.GetResourceString("SUPERTIP_SELECT_FOLDER_VIEW_CLASSIC");
                case FOLDER_VIEWS_WORKCOMMITMENT:
                    // The three graph-style folder views share one licence check, so their tooltip
                    // may show the upgrade hint instead of the normal description.
                    return this.GetFolderViewToolTip("SUPERTIP_SELECT_USERS_VIEW_PLAN");
                case FOLDER_VIEWS_AVAILABLERESOURCES:
                    return this.GetFolderViewToolTip("SUPERTIP_SELECT_AVAILABLERESOURCES_VIEW_PLAN");
                case FOLDER_VIEWS_RESOURCEPLAN:
                    return this.GetFolderViewToolTip("SUPERTIP_SELECT_PROJECTS_VIEW_PLAN");

                case "GTD_Categorize":
                case "GTD_Today":
                case "GTD_Tomorrow":
                case "GTD_Custom":
                    // This follows the same suffix rule as the labels, e.g. "GTD_Custom" reads
                    // "GTD_Custom_SuperTip".
                    return this.GetResourceString(translationKey + "_SuperTip");

                default:
                    return null;
            }
        }

        /// <summary>
        /// Gets the folder view tool tip.
        /// </summary>
        /// <param name="translateKey">The translate key.</param>
        /// <returns>The tooltip string for a folder view button.</returns>
        private string GetFolderViewToolTip(string translateKey)
        {
            Licence.Restrictions.LicenseRestriction restriction;
            // When the loaded licence restricts the graph views, the tooltip becomes the
            // restriction text with an upgrade hint. The translateKey is then ignored.
            if (Licence.UserLicenseLocalHelper.Instance.IsFunctionalityRestrictedByLoadedLicense(Licence.Enumerations.Functionality.CalendarEnchanceViewWithGraphRepresentation, out restriction))
            {
                return restriction.GetRestrictionUserFriendlyString(Core.Licence.Restrictions.LicenseRestriction.MoreInfoTypeHint.ClickOnLockIcon);
            }

            return this.GetResourceString(translateKey);
        }

        /// <summary>
        /// Gets the name of the image resource.
        /// </summary>
        /// <param name="controlIdentifier">The identifier name of the control.</param>
        /// <returns>
        /// A <see cref="Type:System.String" /> that the <see cref="T:Microsoft.Office.Core.IRibbonControl" /> object displays.
        /// </returns>
        internal string GetImageResourceName(string controlIdentifier)
        {
            switch (controlIdentifier)
            {
                case "jalsaRen_Preferences_QuickSteps_Group":
                case "jalsaRen_CRM_Group":
                case "jalsaRen_Preferences_Group":
                case FOLDER_VIEWS_GROUP:
                case EXPORT_IMPORT_GROUP:
                    // Every group control shares the same product image name.
                    return "jalsaRen";
                case "Home_Group_jalsaRen_Actions":
                    return "GroupActions";
                case "Home_Group_jalsaRen_Modules":
                    return "GroupModules";
                case "Home_Group_jalsaRen_GTD":
                    return "GroupTags";
                case "Home_jalsaRen_Save":
                    return "SaveToeWay";
                case "Home_jalsaRen_CRM_New":
                    return "NewItem";
                case "Home_jalsaRen_CRM_Marketing":
                    return "Marketing";
                case "Home_jalsaRen_CRM_Leads":
                    return "Leads";
                case "Home_jalsaRen_CRM_Projects":
                    return "Projects";
                case "Home_jalsaRen_CRM_Companies":
                    return "Companies";
                case "Tab_jalsaRen_CRM_Companies":
                    return "Companies";
                case "Home_jalsaRen_CRM_Contacts":
                    return "Contacts";
                case "Tab_jalsaRen_CRM_Contacts":
                    return "Contacts";
                case "Home_jalsaRen_CRM_Tasks":
                case "Tab_jalsaRen_CRM_Tasks":
                    return "Tasks";
                case "Home_jalsaRen_CRM_Reports":
                    return "Reports";
                case "GTD_Categorize":
                    return "Groups";
                case "GTD_Today":
                case "GTD_Custom":
                    // GTD_Custom deliberately reuses the "today" flag image.
                    return "FlagToday";
                case "GTD_Tomorrow":
                    return "FlagTomorrow";
                case IMPORT_FROM_EXCEL_BUTTON:
                    return "ImportXls";
                case EXPORT_TO_EXCEL_BUTTON:
                    return "ExportXls";
                case IMPORT_CREATE_TEMPLATE:
                    return "SaveXlsTemplate";
                case "jalsaRen_Preferences_Settings":
                    return "Settings";
                case "jalsaRen_Preferences_AdministrationSettings":
                    return "AdministrationSettings";
                case "jalsaRen_Preferences_CommercialOfferBrowser":
                    return "CommercialOfferBrowser";
                case "jalsaRen_Preferences_SupportCenter":
                    return "Help";
                case "jalsaRen_Preferences_UserFeedback":
                    return "Feedback";
                case "jalsaRen_Preferences_About":
                    return "About";
                case "jalsaRen_CRM_Journals":
                    return "Journal";
                case "jalsaRen_CRM_Documents":
                    return "Documents";
                case "jalsaRen_CRM_Emails":
                    return "Emails";
                case "jalsaRen_CRM_WorkReports":
                    return "WorkReports";
                case "jalsaRen_CRM_Users":
                    return "Users";
                case "jalsaRen_CRM_Goods":
                    return "Goods";
                case "jalsaRen_CRM_SalePrices":
                    return "SalePrices";
                case "jalsaRen_CRM_Carts":
                    return "Carts";
                case "jalsaRen_CRM_CurrencyExchangeRates":
                    return "CurrencyExchangeRates";
                case "jalsaRen_CRM_Today":
                    return "Hub";

                case FOLDER_VIEWS_CLASSIC:
                    return "List";
                case FOLDER_VIEWS_WORKCOMMITMENT:
                    return "UserCommitment";
                case FOLDER_VIEWS_AVAILABLERESOURCES:
                    return "UserAvailableResources";
                case FOLDER_VIEWS_RESOURCEPLAN:
                    return "ProjectAssignments";

                // The "Home.NewContent.*" ids come from the tag attribute emitted by
                // GetDynamicMenuContent. The part after the last dot must match a button folder
                // name.
                case "Home.NewContent.Leads":
                    return "Leads";
                case "Home.NewContent.Projects":
                    return "Projects";
                case "Home.NewContent.Companies":
                    return "Companies";
                case "Home.NewContent.Contacts":
                    return "Contacts";
                case "Home.NewContent.Journal":
                    return "Journal";
                case "Home.NewContent.WorkReports":
                    return "WorkReports";
                case "Home.NewContent.Vacation":
                    return "Vacation";
                case "Home.NewContent.Users":
                    return "Users";
                case "Home.NewContent.Documents":
                    return "Documents";
                case "Home.NewContent.Emails":
                    return "Emails";
                case "Home.NewContent.Marketing":
                    return "Marketing";
                case "Home.NewContent.Goods":
                    return "Goods";
                case "Home.NewContent.SalePrices":
                    return "SalePrices";
                case "Home.NewContent.Carts":
                    return "Carts";
                case "Home.NewContent.Tasks":
                    return "Tasks";
                default:
                    return null;
            }
        }

        /// <summary>
        /// Gets the enabled state.
        /// </summary>
        /// <param name="controlIdentifier">The identifier name of the control.</param>
        /// <returns>
        /// A <see cref="Type:System.Boolean" /> that the <see cref="T:Microsoft.Office.Core.IRibbonControl" /> object displays.
        /// </returns>
        internal bool GetEnabled(string controlIdentifier)
        {
            switch (controlIdentifier)
            {
                case EXPORT_TO_EXCEL_BUTTON:
                    // Only the export button has a computed enabled state; every other control is
                    // always enabled.
                    return IsExportToExcelAllowed(this.ribbonActionHandler);
                default:
                    return true;
            }
        }

        /// <summary>
        /// Gets the pressed state
        /// </summary>
        /// <param name="controlIdentifier">The identifier name of the control.</param>
        /// <returns>
        ///   <c>true</c> if the control is pressed; otherwise, <c>false</c>.
        /// </returns>
        internal bool GetPressed(string controlIdentifier)
        {
            switch (controlIdentifier)
            {
                case FOLDER_VIEWS_CLASSIC:
                    return this.IsFolderViewActive(Core.Enums.FolderViewType.Classic);
                case FOLDER_VIEWS_WORKCOMMITMENT:
                    return this.IsFolderViewActive(Core.Enums.FolderViewType.WorkCommitment);
                case FOLDER_VIEWS_AVAILABLERESOURCES:
                    return this.IsFolderViewActive(Core.Enums.FolderViewType.AvailableResources);
                case FOLDER_VIEWS_RESOURCEPLAN:
                    return this.IsFolderViewActive(Core.Enums.FolderViewType.ResourcePlan);

                // Only the four folder-view buttons are toggle-like. Everything else reports not
                // pressed.
                default:
                    return false;
            }
        }

        /// <summary>
        /// Gets the visibility state of the desired control.
        /// </summary>
        /// <param name="controlIdentifier">The identifier name of the control.</param>
        /// <returns>
        ///   <c>true</c> if the control is visible; otherwise, <c>false</c>.
        /// </returns>
        internal bool GetVisible(string controlIdentifier)
        {
            switch (controlIdentifier)
            {
                case "Home_jalsaRen_CRM_New":
                    return IsNewItemMenuVisible();

                case "Home_jalsaRen_CRM_Companies":
                case "Home_jalsaRen_CRM_Contacts":
                    // The module name is taken from the part after the last underscore, e.g.
                    // "Home_jalsaRen_CRM_Companies" gives "Companies".
                    if (!Addins.AddinsHelper.IsModuleAccessible(controlIdentifier.Split('_').Last(), false))
                    {
                        return false;
                    }

                    // This expression is "x || !x", so it is always true once the module is
                    // accessible. The helper is still called, once or twice.
                    return !this.IsContactsOrCompaniesNormalSizeButtonVisible() || this.IsContactsOrCompaniesNormalSizeButtonVisible();

                case "Home_jalsaRen_CRM_Marketing":
                case "Home_jalsaRen_CRM_Leads":
                case "Home_jalsaRen_CRM_Projects":
                case "Tab_jalsaRen_CRM_Companies":
                case "Tab_jalsaRen_CRM_Contacts":
                case "Home_jalsaRen_CRM_Reports":
                case "jalsaRen_CRM_Group":
                case "jalsaRen_CRM_Documents":
                case "jalsaRen_CRM_Emails":
                case "jalsaRen_CRM_WorkReports":
                case "jalsaRen_CRM_Users":
                case "jalsaRen_CRM_Goods":
                case "jalsaRen_CRM_Carts":
                case "jalsaRen_CRM_SalePrices":
                    // These ids must end in the exact module name after the last underscore.
                    // "jalsaRen_CRM_Group" gives "Group", which names no module, so the ribbon XML
                    // gives that group no getVisible.
                    return Addins.AddinsHelper.IsModuleAccessible(controlIdentifier.Split('_').Last(), false);

                case "jalsaRen_CRM_CurrencyExchangeRates":
                    // Currency rates need their own module plus at least one module that uses
                    // currencies, so they do not go through the generic check.
                    return GetCurrencyExchangeRatesVisibilityStatus();

                case "jalsaRen_CRM_Journals":
                    // The control id ends in "Journals", but the module is named "Journal", so the
                    // name is passed explicitly.
                    return Addins.AddinsHelper.IsModuleAccessible("Journal", false);

                case "Home_jalsaRen_CRM_Tasks":
                case "Tab_jalsaRen_CRM_Tasks":
                    return GetTasksButtonVisibilityStatus();

                case EXPORT_TO_EXCEL_BUTTON:
                    // Visibility only asks whether the folder supports export. Whether export is
                    // permitted right now is handled by GetEnabled through IsExportToExcelAllowed.
                    return IsExportSupported(this.GetCurrentFolder());
                case IMPORT_FROM_EXCEL_BUTTON:
                case IMPORT_CREATE_TEMPLATE:
                    string folderName;
                    return IsImportSupported(this.ribbonActionHandler, out folderName);

                case "jalsaRen_Preferences_CommercialOfferBrowser":
                    return ApplicationSettings.ShowCommercialOfferButton;

                default:
                    // Unknown controls are hidden by default, unlike GetEnabled, which enables
                    // unknown controls by default.
                    return false;
            }
        }

        /// <summary>
        /// Gets list view button visibility state.
        /// </summary>
        /// <param name="controlIdentifier">The identifier name of the control.</param>
        /// <returns>
        ///   <c>true</c> if the control is visible; otherwise, <c>false</c>.
        /// </returns>
        internal bool GetFolderViewVisible(string controlIdentifier)
        {
            string currentFolder = this.GetCurrentFolder();
            // With no current URL or no resolvable folder, every folder-view button is hidden.
            if (string.IsNullOrEmpty(currentFolder))
            {
                return false;
            }

            // Folder views exist only for "Users" and "Projects". The classic view is offered in
            // both, the two user views only in Users, and the resource plan only in Projects.
            if (currentFolder != "Users" && currentFolder != "Projects")
            {
                return false;
            }

            switch (controlIdentifier)
            {
                case FOLDER_VIEWS_CLASSIC:
                    return true;
                case FOLDER_VIEWS_WORKCOMMITMENT:
                case FOLDER_VIEWS_AVAILABLERESOURCES:
                    return currentFolder == "Users";
                case FOLDER_VIEWS_RESOURCEPLAN:
                    return currentFolder == "Projects";
                default:
                    return false;
            }
        }

        #region New menu item related

        /// <summary>
        /// Gets the new menu item visibility.
        /// </summary>
        /// <param name="controlIdentifier">The identifier name of the control.</param>
        /// <returns>
        ///   <c>true</c> if the control is visible; otherwise, <c>false</c>.
        /// </returns>
        internal bool GetNewMenuItemVisible(string controlIdentifier)
        {
            switch (controlIdentifier)
            {
                case "Home.NewContent.Marketing":
                case "Home.NewContent.Leads":
                case "Home.NewContent.Projects":
                case "Home.NewContent.Companies":
                case "Home.NewContent.Contacts":
                case "Home.NewContent.Journal":
                case "Home.NewContent.Documents":
                case "Home.NewContent.Tasks":
                case "Home.NewContent.WorkReports":
                case "Home.NewContent.Vacation":
                case "Home.NewContent.Carts":
                case "Home.NewContent.Goods":
                case "Home.NewContent.SalePrices":
                    // Here the module name follows the last dot, e.g. "Home.NewContent.Leads"
                    // gives "Leads". Ids not listed, such as Users or Emails, stay hidden even
                    // though they have images.
                    return Addins.AddinsHelper.IsModuleAccessible(controlIdentifier.Split('.').Last(), false);
            }

            return false;
        }

        /// <summary>
        /// Gets the new menu item enabled state.
        /// </summary>
        /// <param name="controlIdentifier">The identifier name of the control.</param>
        /// <returns>
        ///   <c>true</c> if the control is enabled; otherwise, <c>false</c>.
        /// </returns>
        internal bool GetNewMenuItemEnabled(string controlIdentifier)
        {
            switch (controlIdentifier)
            {
                case "Home.NewContent.Marketing":
                case "Home.NewContent.Leads":
                case "Home.NewContent.Projects":
                case "Home.NewContent.Companies":
                case "Home.NewContent.Contacts":
                case "Home.NewContent.Journal":
                case "Home.NewContent.Documents":
                case "Home.NewContent.Tasks":
                case "Home.NewContent.WorkReports":
                case "Home.NewContent.Vacation":
                case "Home.NewContent.Carts":
                case "Home.NewContent.Goods":
                case "Home.NewContent.SalePrices":
                    // Enabled depends on permission to create records, which is separate from the
                    // visibility check on module access.
                    return Addins.AddinsHelper.CanCreateNewRecordInModule(controlIdentifier.Split('.').Last());
            }

            return false;
        }

        #endregion

        #endregion

        #region OnClick event handlers

        /// <summary>
        /// Handles the OnClick event of the control.
        /// </summary>
        /// <param name="controlIdentifier">The identifier name of the control.</param>
        /// <returns><c>true</c> if the desired action should be executed, <c>false</c> otherwise.</returns>
        internal bool OnClick(string controlIdentifier)
        {
            switch (controlIdentifier)
            {
                case "Home_jalsaRen_Save":
                case "GTD_Today":
                case "GTD_Tomorrow":
                case "GTD_Custom":
                    // These controls are expected to be handled by the caller before reaching this
                    // helper. If they do reach it, the call throws instead of silently doing
                    // nothing.
                    throw new NotSupportedException();

                // CRM -- Today
                case "jalsaRen_CRM_Today":
                    this.ribbonActionHandler.GoToUrl("jalsaRenToday", true);
                    break;

                // CRM -- Marketing
                case "Home_jalsaRen_CRM_Marketing":
                    this.ribbonActionHandler.GoToUrl("Marketing", true);
                    break;

                // CRM -- Leads
                case "Home_jalsaRen_CRM_Leads":
                    this.ribbonActionHandler.GoToUrl("Leads", true);
                    break;

                // CRM -- Projects
                case "Home_jalsaRen_CRM_Projects":
                    // The add-in tab is activated before navigating, so the projects folder views
                    // in that tab become reachable.
                    this.ribbonActionHandler.ActivateTab("TabeWay");
                    // Projects and Users reopen whichever folder view was used last, instead of
                    // always opening the classic list.
                    this.ribbonActionHandler.GoToUrl(FolderViewHelper.GetLastFolderViewUrl("Projects"), true);
                    break;

                // CRM -- Companies
                case "Home_jalsaRen_CRM_Companies":
                case "Tab_jalsaRen_CRM_Companies":
                    this.ribbonActionHandler.GoToUrl("Companies", true);
                    break;

                // CRM -- Contacts
                case "Home_jalsaRen_CRM_Contacts":
                case "Tab_jalsaRen_CRM_Contacts":
                    this.ribbonActionHandler.GoToUrl("Contacts", true);
                    break;

                // CRM -- Tasks
                case "Home_jalsaRen_CRM_Tasks":
                case "Tab_jalsaRen_CRM_Tasks":
                    this.ribbonActionHandler.GoToUrl("Tasks", true);
                    break;

                // CRM -- Journals
                case "jalsaRen_CRM_Journals":
                    this.ribbonActionHandler.GoToUrl("Journal", true);
                    break;

                // CRM -- Documents
                case "jalsaRen_CRM_Documents":
                    this.ribbonActionHandler.GoToUrl("Documents", true);
                    break;

                // CRM -- Emails
                case "jalsaRen_CRM_Emails":
                    this.ribbonActionHandler.GoToUrl("Emails", true);
                    break;

                // CRM -- Work Reports
                case "jalsaRen_CRM_WorkReports":
                    this.ribbonActionHandler.GoToUrl("WorkReports", true);
                    break;

                // CRM -- Users
                case "jalsaRen_CRM_Users":
                    this.ribbonActionHandler.GoToUrl(FolderViewHelper.GetLastFolderViewUrl("Users"), true);
                    break;

                // CRM -- Reports
                case "Home_jalsaRen_CRM_Reports":
                    this.ribbonActionHandler.GoToUrl("jalsaRenReports", true);
                    break;

                // CRM -- Carts
                case "jalsaRen_CRM_Carts":
                    this.ribbonActionHandler.GoToUrl("Carts", true);
                    break;

                // CRM -- Goods
                case "jalsaRen_CRM_Goods":
                    this.ribbonActionHandler.GoToUrl("Goods", true);
                    break;

                // CRM -- SalePrice
                case "jalsaRen_CRM_SalePrices":
                    this.ribbonActionHandler.GoToUrl("SalePrices", true);
                    break;

                // CRM -- CurrencyExchangeRates
                case "jalsaRen_CRM_CurrencyExchangeRates":
                    this.ribbonActionHandler.GoToUrl("CurrencyExchangeRates", true);
                    break;

                // --- Folder Views

                // Classic view
                case FOLDER_VIEWS_CLASSIC:
                    this.GoToClassicView();
                    break;

                // Work commitment
                case FOLDER_VIEWS_WORKCOMMITMENT:
                    this.GoToFolderView("Users", Core.Enums.FolderViewType.WorkCommitment);
                    break;

                // Available Resources
                case FOLDER_VIEWS_AVAILABLERESOURCES:
                    this.GoToFolderView("Users", Core.Enums.FolderViewType.AvailableResources);
                    break;

                // Resource plan
                case FOLDER_VIEWS_RESOURCEPLAN:
                    this.GoToFolderView("Projects", Core.Enums.FolderViewType.ResourcePlan);
                    break;

                // --- Import/Export

                // Import button
                case IMPORT_FROM_EXCEL_BUTTON:
                    this.DoImportFromExcel();
                    break;

                // Export button
                case EXPORT_TO_EXCEL_BUTTON:
                    // Export and template generation do not navigate away. They rewrite the
                    // current URL's "action" parameter and reload it without the flag that the
                    // module buttons pass.
                    this.UpdateCurrentUrlActionParameter("XlsExport");
                    break;
                case IMPORT_CREATE_TEMPLATE:
                    this.UpdateCurrentUrlActionParameter("XlsTemplateExport");
                    break;

                // CRM -- Support Center
                case "jalsaRen_Preferences_SupportCenter":
                    this.GoToWeb("SupportCenter");
                    break;

                // CRM -- User Feedback
                case "jalsaRen_Preferences_UserFeedback":
                    this.GoToWeb("UserFeedback");
                    break;

                // CRM -- settings
                case "jalsaRen_Preferences_Settings":
                    new GUI.Dialogs.CrmSettings.SettingsLoader().ShowDialog();
                    break;

                // CRM -- Administration settings
                case "jalsaRen_Preferences_AdministrationSettings":
                    // Holding Shift while clicking starts the administration application instead
                    // of the web portal. Only Shift alone counts, because ModifierKeys is compared
                    // for equality.
                    if (System.Windows.Forms.Control.ModifierKeys == System.Windows.Forms.Keys.Shift)
                    {
                        GUI.Helpers.AdminAppHelper.StartAdministrationApplication(null, null, true);
                    }
                    else
                    {
                        GUI.Helpers.AdminAppHelper.StartAdministrationPortal(null);
                    }

                    break;

                case "jalsaRen_Preferences_CommercialOfferBrowser":
                    GUI.Helpers.AdminAppHelper.StartAdminPortalOnCommercialOfferPage();
                    break;

                // CRM -- About jalsaRen-CRM
                case "jalsaRen_Preferences_About":
                    this.ShowAboutDialog();
                    break;

                // Settings group toggle button
                case "jalsaRen_Preferences_Group":
                    // For the settings group the return value mirrors the commercial-offer setting
                    // instead of the fixed true.
                    return ApplicationSettings.ShowCommercialOfferButton;

                default:
                    // Unknown controls report false so the caller can treat the click as not
                    // handled.
                    return false;
            }

            // Every handled action reaches this point, and the caller is told to proceed.
            return true;
        }

        /// <summary>
        /// Handles the "OnAction" event of controls within the New dynamic menu.
        /// </summary>
        /// <param name="controlIdentifier">The control identifier.</param>
        internal void OnCreateNewItemClick(string controlIdentifier)
        {
            // "NewContent.Users"
            WindowManager.NewWindow(controlIdentifier.Substring(controlIdentifier.LastIndexOf('.') + 1));
        }

        /// <summary>
        /// Goes to folder view.
        /// </summary>
        /// <param name="folderName">Name of the folder.</param>
        /// <param name="view">The view.</param>
        internal void GoToFolderView(string folderName, Core.Enums.FolderViewType view)
        {
            // Classic view is always allowed. Any other view first checks the licence, and the
            // helper shows the upgrade prompt when the view is restricted.
            if (view != Core.Enums.FolderViewType.Classic && GUI.Extensions.UserLicenseLocalHelperExtensions.ShowUpgradeLicenceWhenFunctionalityIsRestricted(Core.Licence.UserLicenseLocalHelper.Instance, Core.Licence.Enumerations.Functionality.CalendarEnchanceViewWithGraphRepresentation))
            {
                return; // no licence for view
            }

            switch (folderName)
            {
                case "Users":
                    // The chosen view is stored per folder, so the module buttons in OnClick can
                    // reopen the last view used.
                    ApplicationSettings.UsersLastViewType = view;
                    break;
                case "Projects":
                    ApplicationSettings.ProjectsLastViewType = view;
                    break;
                default:
                    // Only Users and Projects store a view type. GoToClassicView passes whatever
                    // folder is current, so any other folder throws here.
                    throw new ArgumentException("Invalid folder '" + folderName + "'", "folderName");
            }

            // For example, Users with WorkCommitment navigates to "Users?view=" followed by that
            // view's URL parameter value.
            this.ribbonActionHandler.GoToUrl(folderName + "?view=" + FolderViewHelper.ConvertFolderViewTypeToUrlParameter(view), true);
        }

        /// <summary>
        /// Goes to an jalsaRen-CRM Web.
        /// </summary>
        /// <param name="address">Type of the Web.</param>
        internal void GoToWeb(string address)
        {
            using (var process = new System.Diagnostics.Process())
            {
                switch (address)
                {
                    case "SupportCenter":
                        process.StartInfo.FileName = ApplicationSettings.GetHelpUrl(null);
                        break;
                    case "UserFeedback":
                        process.StartInfo.FileName = ApplicationSettings.GetUserFeedbackUrl(null);
                        break;
                    // "Online" and any unknown address both open the application URL over https.
                    case "Online":
                        process.StartInfo.FileName = "https://" + ApplicationSettings.ApplicationUrl;
                        break;
                    default:
                        process.StartInfo.FileName = "https://" + ApplicationSettings.ApplicationUrl;
                        break;
                }

                // Starting a process with a URL as FileName relies on the shell opening it in the
                // default browser. The process object is only disposed here, and the browser keeps
                // running.
                process.Start();
            }
        }

        #endregion

        #region Dynamic menu

        /// <summary>
        /// Gets the dynamic menu content.
        /// </summary>
        /// <param name="contentIdentifier">The content identifier.</param>
        /// <returns>A <see cref="Type:System.String" /> object containing XML representation of the dynamic menu structure.</returns>
        internal string GetDynamicMenuContent(string contentIdentifier)
        {
            if (contentIdentifier == "Home_jalsaRen_CRM_New_Content")
            {
                // XML NEW MENU
                var menu = new System.Text.StringBuilder("<menu xmlns=\"http://schemas.microsoft.com/office/2006/01/customui\" >");
                // The menu is built from the add-in's configured New toolbar list, in its order.
                // Separators come before items flagged BeginGroup.
                AddinSettings activeAddinSettings = AddinSettings.GetInstance(typeof(Addins.OutlookAddin.Connect));
                foreach (var newButton in activeAddinSettings.MainToolbar.New)
                {
                    AddinSettings.ToolbarItemButton button = activeAddinSettings.GetButton(newButton.Folder);
                    if (newButton.BeginGroup)
                    {
                        // separator
                        menu.AppendLine("<menuSeparator id=\"mni" + button.Folder + "NewButtonSeparator\" />");
                    }

                    // button
                    menu.Append("<button id=\"" + button.Folder + "\" label=\"" + System.Security.SecurityElement.Escape(button.ItemDisplayName) + "\" tag=\"Home.NewContent." + button.Folder + "\"");
                    // The tag carries the "Home.NewContent.<Folder>" id that the image, supertip,
                    // enabled and visible callbacks switch on. The callback names must match the
                    // ribbon's callback methods. The label is XML-escaped, while the folder is
                    // inserted as is.
                    menu.Append(" onAction=\"NewItem_Click\" getImage=\"GetImage\" getSupertip=\"GetSupertip\" getEnabled=\"GetNewMenuItemEnabled\" getVisible=\"GetNewMenuItemVisible\" />");
                }

                menu.AppendLine("</menu>");
                return menu.ToString();
            }
            else
            {
                // Only the New menu is built dynamically; any other content id throws.
                throw new NotSupportedException();
            }
        }

        #endregion

        #region Full Text Search

        /// <summary>
        /// Static collection of already searched items.
        /// </summary>
        private static readonly List<string> _searchedItems = new List<string>(5);

        /// <summary>
        /// Fulls the text search.
        /// </summary>
        /// <param name="searchString">The search string.</param>
        /// <param name="controlIdentifier">The control identifier.</param>
        internal void FullTextSearch(string searchString, string controlIdentifier)
        {
            if (string.IsNullOrEmpty(searchString))
            {
                return;
            }

            // The control's own label is treated as placeholder text, so searching for the label
            // does nothing.
            if (searchString == this.GetLabel(controlIdentifier))
            {
                return;
            }

            // New terms go to the front and are never reordered or removed. A repeated term keeps
            // its original position.
            if (!_searchedItems.Contains(searchString))
            {
                _searchedItems.Insert(0, searchString);
            }

            this.ribbonActionHandler.GoToUrl("jalsaRenFulltextSearch?q=" + this.PrepareFulltextString(searchString), true);
        }

        /// <summary>
        /// Gets the full text searched values.
        /// </summary>
        /// <returns>Array of items that has been searched so far.</returns>
        internal string[] GetFullTextSearchedValues()
        {
            return _searchedItems.ToArray();
        }

        /// <summary>
        /// Ensures the text can be reliably sent to the web server (URL encoding).
        /// </summary>
        /// <param name="searchString">The search string.</param>
        /// <returns>
        /// Valid escaped data string
        /// </returns>
        private string PrepareFulltextString(string searchString)
        {
            // The text is cropped by words to 96 characters before URL escaping, so the escaped
            // query can still be longer than 96 characters.
            return System.Uri.EscapeDataString(Utility.CropByWords(searchString, 96));
        }

        #endregion

        #region Helpers

        /// <summary>
        /// Goes to classic view for a current folder.
        /// </summary>
        internal void GoToClassicView()
        {
            string currentFolder = this.GetCurrentFolder();
            if (string.IsNullOrEmpty(currentFolder))
            {
                return;
            }

            // For a current folder other than Users or Projects, GoToFolderView throws an
            // ArgumentException.
            this.GoToFolderView(currentFolder, Core.Enums.FolderViewType.Classic);
        }

        /// <summary>
        /// Does the import from excel.
        /// </summary>
        private void DoImportFromExcel()
        {
            string currentFolder = this.GetCurrentFolder();
            if (string.IsNullOrEmpty(currentFolder))
            {
                return;
            }

            // Import always starts for the folder currently shown. When no folder resolves, the
            // click does nothing.
            Core.GUI.DataImport.ImportManager.StartImport(currentFolder, null, null, null);
        }

        /// <summary>
        /// Gets the current folder.
        /// </summary>
        /// <returns>Current folder name on success, null otherwise.</returns>
        private string GetCurrentFolder()
        {
            string url = this.ribbonActionHandler.GetCurrentUrl();
            if (string.IsNullOrEmpty(url))
            {
                return null;
            }

            var h = new FolderViewHelper(url);
            return h.GetCurrentFolder();
        }

        /// <summary>
        /// Shows the about dialog.
        /// </summary>
        private void ShowAboutDialog()
        {
            System.Windows.Forms.IWin32Window win32Window = this.ribbonActionHandler as System.Windows.Forms.IWin32Window;
            // The handler is used as the dialog owner when it is a window. Otherwise the active
            // explorer's handle is wrapped, so the dialog stays modal over the mail client.
            System.Windows.Forms.IWin32Window owner = win32Window != null ? win32Window : new GUI.Common.WindowWrapper(this.outlookApplication.ActiveExplorerHandle);
            using (var dialog = new Core.GUI.Dialogs.AboutDialog())
            {
                dialog.ShowDialog(owner);
            }
        }

        /// <summary>
        /// Updates the current URL action parameter.
        /// </summary>
        /// <param name="action">The action.</param>
        private void UpdateCurrentUrlActionParameter(string action)
        {
            string url;
            if (this.AddActionToCurrentUrl(action, out url))
            {
                // The false flag differs from module navigation, which passes true.
                this.ribbonActionHandler.GoToUrl(url, false);
            }
        }

        /// <summary>
        /// Adds the action to current URL.
        /// </summary>
        /// <param name="action">The action.</param>
        /// <param name="url">The URL.</param>
        /// <returns>True when can be executed.</returns>
        private bool AddActionToCurrentUrl(string action, out string url)
        {
            url = this.ribbonActionHandler.GetCurrentUrl();
            if (string.IsNullOrEmpty(url))
            {
                return false;
            }

            var builder = Net.HttpUrlBuilder.Create(url);
            // This sets or replaces the "action" query value and keeps the rest of the current
            // URL.
            builder["action"] = action;
            url = builder.Url;

            return true;
        }

        /// <summary>
        /// Determines whether [is folder view active] [the specified view type].
        /// </summary>
        /// <param name="viewType">Type of the view.</param>
        /// <returns>
        ///   <c>true</c> if [is folder view active] [the specified view type]; otherwise, <c>false</c>.
        /// </returns>
        internal bool IsFolderViewActive(Core.Enums.FolderViewType viewType)
        {
            string url = this.ribbonActionHandler.GetCurrentUrl();
            if (string.IsNullOrEmpty(url))
            {
                return false;
            }

            var h = new FolderViewHelper(url);
            return h.IsFolderViewActive(viewType);
        }

        /// <summary>
        /// Determines whether [is folder views group visible].
        /// </summary>
        /// <returns><c>true</c> if has folder views, <c>false</c> otherwise.</returns>
        internal bool IsFolderViewsGroupVisible()
        {
            string url = this.ribbonActionHandler.GetCurrentUrl();
            if (string.IsNullOrEmpty(url))
            {
                return false;
            }

            var h = new FolderViewHelper(url);
            var hasFolderViews = h.HasCurrentFolderViews();
            var restricted = Licence.UserLicenseLocalHelper.Instance.IsFunctionalityRestrictedByLoadedLicense(Licence.Enumerations.Functionality.CalendarEnchanceViewWithGraphRepresentation);
            // As a side effect, this visibility check moves the user to the classic view whenever
            // folder views are unavailable or unlicensed and the classic view is not already
            // active.
            if ((!hasFolderViews || restricted) && !this.IsFolderViewActive(Core.Enums.FolderViewType.Classic))
            {
                this.GoToClassicView();
            }

            return hasFolderViews && !restricted;
        }

        /// <summary>
        /// Determines whether new menu items can be displayed
        /// </summary>
        /// <returns><c>true</c> if previously mentioned property is enabled for at least one module; otherwise, <c>false</c></returns>
        internal static bool IsNewItemMenuVisible()
        {
            // The New menu is shown when at least one configured New item's module is accessible.
            // An empty list hides it.
            return AddinSettings.GetInstance(typeof(Addins.OutlookAddin.Connect)).MainToolbar.New
                .Any(x => Addins.AddinsHelper.IsModuleAccessible(x.Folder, false));
        }

        /// <summary>
        /// Gets the currency exchange rates button visibility status.
        /// </summary>
        /// <returns>True when button with currency exchange rates is visible</returns>
        internal static bool GetCurrencyExchangeRatesVisibilityStatus()
        {
            if (!Addins.AddinsHelper.IsModuleAccessible("CurrencyExchangeRates", false))
            {
                return false;
            }

            // At least one module that depends on currency must also be accessible for the rates
            // button to appear.
            return Addins.AddinsHelper.IsAnyOfModulesAccessible(
                "Goals",
                "Carts",
                "Goods",
                "IndividualDiscounts",
                "Leads",
                "Projects",
                "Bonuses",
                "Salaries");
        }

        /// <summary>
        /// Gets the tasks button visibility status.
        /// </summary>
        /// <returns>True when button with tasks is visible</returns>
        internal static bool GetTasksButtonVisibilityStatus()
        {
            // The tasks button needs synchronization, module access and the extended tasks
            // setting, all three.
            if (!ApplicationSettings.Synchronized)
            {
                return false;
            }

            if (!Addins.AddinsHelper.IsModuleAccessible("Tasks", false))
            {
                return false;
            }

            return FormManager.Instance.GlobalSettingsManager.EnableExtendedTasksFunctionality;
        }

        /// <summary>
        /// Determines whether [is contacts or companies normal size button visible].
        /// </summary>
        /// <returns>True when button with companies or contacts can be visible</returns>
        private bool IsContactsOrCompaniesNormalSizeButtonVisible()
        {
            return Addins.AddinsHelper.IsAnyOfModulesAccessible(
                "Marketing",
                "Leads",
                "Projects");
        }

        /// <summary>
        /// Determines whether export is supported for the current module.
        /// </summary>
        /// <param name="folderName">The folder name.</param>
        /// <returns>True if export is supported</returns>
        internal static bool IsExportSupported(string folderName)
        {
            // The Today hub is not a module, but export is supported there.
            if (folderName == "jalsaRenToday")
            {
                return true;
            }

            if (string.IsNullOrEmpty(folderName) || !Modules.ModulesSettings.Instance.IsModule(folderName))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Determines whether import of the data into the current module is supported.
        /// </summary>
        /// <param name="ribbonActionHandler">The ribbon action handler.</param>
        /// <param name="folderName">The folder name.</param>
        /// <returns>True if import is supported</returns>
        internal static bool IsImportSupported(jalsaRen.Core.Office.Interfaces.IRibbonActionHandler ribbonActionHandler, out string folderName)
        {
            folderName = null;

            string url = ribbonActionHandler.GetCurrentUrl();
            if (string.IsNullOrEmpty(url))
            {
                return false;
            }

            FolderViewHelper h = new FolderViewHelper(url);
            folderName = h.GetCurrentFolder();
            if (string.IsNullOrEmpty(folderName) || !Modules.ModulesSettings.Instance.IsModule(folderName))
            {
                return false;
            }

            // Import is refused while any non-classic folder view is active, even in a module that
            // supports import.
            return Convert.ToBoolean(Modules.ModuleManager.ExecuteFunctionality(folderName, "IsImportSupported")) && !h.IsFolderViewActive();
        }

        /// <summary>
        /// Determines whether the export to excel command is valid for the current module
        /// </summary>
        /// <param name="ribbonActionHandler">The ribbon action handler.</param>
        /// <returns><c>true</c> if export is allowed, <c>false</c> otherwise.</returns>
        internal static bool IsExportToExcelAllowed(jalsaRen.Core.Office.Interfaces.IRibbonActionHandler ribbonActionHandler)
        {
            string url = ribbonActionHandler.GetCurrentUrl();
            if (string.IsNullOrEmpty(url))
            {
                return false;
            }

            FolderViewHelper h = new FolderViewHelper(url);
            string folderName = h.GetCurrentFolder();
            if (string.IsNullOrEmpty(folderName))
            {
                return false;
            }

            // The permission check runs before the hub and module checks. It can throw only for an
            // empty name, which was already excluded above.
            if (!IsExportEnabled(folderName))
            {
                return false;
            }

            if (folderName == "jalsaRenToday")
            {
                return true;
            }

            if (!Modules.ModulesSettings.Instance.IsModule(folderName))
            {
                return false;
            }

            // As with import, export is blocked while a special folder view is active.
            return !h.IsFolderViewActive();
        }

        /// <summary>
        /// Determines whether export is enabled for the specified folder.
        /// </summary>
        /// <param name="folderName">Name of the folder.</param>
        /// <returns>True when export is allowed</returns>
        internal static bool IsExportEnabled(string folderName)
        {
            if (string.IsNullOrEmpty(folderName))
            {
                // An empty name throws here instead of returning false.
                throw new ArgumentNullException("folderName");
            }

            if (!ApplicationSettings.IsDatabaseReady)
            {
                return false;
            }

            if (string.IsNullOrEmpty(folderName))
            {
                return false;
            }

            if (folderName == "jalsaRenToday")
            {
                // The hub allows export only when every folder it shows permits export. An empty
                // list of supported folders allows it.
                return !jalsaRen.Core.GUI.Helpers.HubHelper.SupportedFolderNames.Any(x => !FormManager.Instance.ControlPermissions.IsExportEnabled(x));
            }

            if (!Core.Data.ObjectTypeItem.IsFolderNameCorrect(folderName))
            {
                return false;
            }

            return FormManager.Instance.ControlPermissions.IsExportEnabled(folderName);
        }

        #endregion
    }
}
