using System.Windows.Forms;
using jalsaRen.Core.DataInterface;
using DevExpress.XtraNavBar;

namespace AdministrationPage
{
    /// <summary>
    /// <c>IAdministrationInterface</c> is interface for Administrator pages
    /// to interact with <c>Administrator</c> module.
    /// </summary>
    public interface IAdministrationInterface
    {
        /// <summary>
        /// User name which oppened Administration module
        /// </summary>
        string UserName { get; }

        /// <summary>
        /// Administrations connection to jalsaRen web service used for communication
        /// </summary>
        jalsaRenWSManagementStore Connection { get; }

        /// <summary>
        /// Adminsitrations connection to jalsaRen Memos web service
        /// </summary>
        jalsaRenWSMemosManagementStore MemosManagementStore { get; set; }

        /// <summary>
        /// Content panel to add UI 
        /// </summary>
        DevExpress.XtraEditors.PanelControl ContentPanel { get; }

        /// <summary>
        /// Bar manager to associate bars
        /// </summary>
        DevExpress.XtraBars.BarManager BarManager { get; }

        /// <summary>
        /// Panel for tool bar
        /// </summary>
        Panel ToolbarPanel { get; }

        /// <summary>
        /// Navigation tree
        /// </summary>
        TreeView ContentTree { get; }

        /// <summary>
        /// Image (Icon) collection. Used as a source for images
        /// </summary>
        DevExpress.Utils.ImageCollection Images { get; }

        /// <summary>
        /// Navigation bar control. Used as a source navigation.
        /// </summary>
        NavBarControl ContentNavBar { get; }

        /// <summary>
        /// Sets main window caption
        /// </summary>
        string ApplicationCaption { get; set; }

        /// <summary>
        /// Gets/Sets caption for delete action
        /// </summary>
        string DeleteCaption { get; set; }

        /// <summary>
        /// Sets enabled state of delete action
        /// </summary>
        bool DeleteEnabled { get; set; }
                
        /// <summary>
        /// Show busy picture 
        /// </summary>
        bool ShowBusyPicture { get; set; }
        
        /// <summary>
        /// Selects specified node in the tree.
        /// </summary>
        void SelectNode(string nodeName, string groupName);

        /// <summary>
        /// show deatil for diItem
        /// </summary>
        void ShowDetail(jalsaRenWSManagementStore connection, OutlookItem diItem, string moduleName);
    }
}
