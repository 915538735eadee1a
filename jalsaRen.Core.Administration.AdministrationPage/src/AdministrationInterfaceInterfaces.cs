using System;
using System.Drawing;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraNavBar;
using jalsaRen.Core.jalsaRenWS;

using DevExpress.XtraBars.Ribbon;

namespace jalsaRen.Core.Administration.AdministrationPage
{
    /// <summary>
    /// Page ability while in edit mode flags
    /// </summary>
    public enum AdminPageEditAbilityEnum
    {
        /// <summary>
        /// All abilities are disabled
        /// </summary>
        None = 0,

        /// <summary>
        /// New button is enabled
        /// </summary>
        New = 1,

        /// <summary>
        /// Edit button is enabled
        /// </summary>
        Edit = 2,

        /// <summary>
        /// Delete button is enabled
        /// </summary>
        Delete = 4,

        /// <summary>
        /// Copy button is enabled
        /// </summary>
        Copy = 8,

        /// <summary>
        /// Download licence key button is enabled
        /// </summary>
        DownloadLicenceKey = 16,
    }

    /// <summary>
    /// Administration interface
    /// </summary>
    public interface IAdministrationInterface
    {
        /// <summary>
        /// User name
        /// </summary>
        string UserName { get; }

        /// <summary>
        /// Database management object provided by web service.
        /// DataStore objects are used to communicate with MS SQL database
        /// </summary>
        jalsaRenWSManagementStore ItemStore { get; }

        /// <summary>
        /// Gets page content panel
        /// </summary>
        PanelControl ContentPanel { get; }

        /// <summary>
        /// Gets module tree view
        /// </summary>
        TreeView ContentTree { get; }

        /// <summary>
        /// Images to use with tree and ribbon
        /// </summary>
        ImageCollection Images { get; }

        /// <summary>
        /// Gets administration navigation bar
        /// </summary>
        NavBarControl ContentNavBar { get; }

        /// <summary>
        /// Gets or sets the title of application
        /// </summary>
        string ApplicationCaption { get; set; }

        /// <summary>
        /// Gets or sets caption and description of delete button
        /// </summary>
        string DeleteCaption { get; set; }

        /// <summary>
        /// Gets or sets whether you can create new (also used by copy)
        /// </summary>
        bool CreateNewEnabled { get; set; }

        /// <summary>
        /// Gets or sets whether you can delete
        /// </summary>
        bool DeleteEnabled { get; set; }

        /// <summary>
        /// Gets or sets whether you can edit
        /// </summary>
        bool EditEnabled { get; set; }

        /// <summary>
        /// Gets or sets whether you can copy
        /// </summary>
        bool CopyEnabled { get; set; }

        /// <summary>
        /// Gets or sets whether busy panel should be shown while page is loading
        /// </summary>
        bool ShowBusyPanel { get; set; }

        /// <summary>
        /// Gets Administration Interface logout time pulled from web service
        /// </summary>
        int InactivityAutomaticLogoutTime { get; set; }

        /// <summary>
        /// Gets icon for currently selected module
        /// </summary>
        /// <returns>Selected module icon</returns>
        Icon GetCurrentModuleIcon();

        /// <summary>
        /// Shows busy panel while executing action
        /// </summary>
        /// <param name="action">Action to do</param>
        void ShowBusyPanelTextOnAction(Action action, string caption = null, string description = null);

        /// <summary>
        /// Asynchronously updates "Buy license" bar item caption
        /// </summary>
        /// <remarks>
        /// Needed because accessing web service is slow while interface is loading
        /// </remarks>
        void UpdateBarItemLicenceCaptionAsync();

        /// <summary>
        /// Checks whether user can be deactivated
        /// </summary>
        /// <param name="userName">Username to check</param>
        /// <returns>If you can deactivate user</returns>
        /// <remarks>
        /// Returns false if user has less permission than you
        /// </remarks>
        bool CanDeactivateUser(string userName);

        /// <summary>
        /// Locks module navigation
        /// </summary>
        void LockNavigation();

        /// <summary>
        /// Unlocks module navigation
        /// </summary>
        void UnlockNavigation();

        /// <summary>
        /// Shows contextual tabs for specified control
        /// </summary>
        /// <param name="contextualRibbonControl">Contextual ribbon tab</param>
        void ShowContextualRibbonControl(IPageContextualRibbonControl contextualRibbonControl);

        /// <summary>
        /// Changes page
        /// </summary>
        /// <param name="pageName">Page name to change</param>
        /// <param name="action">Action to perform after change</param>
        void NavigateToPage(PageTypes pageName, AdminPageEditAbilityEnum? action = null);
    }
}
