using System;
using System.Windows.Forms;
using DevExpress.XtraNavBar;

namespace AdministrationPage
{
    /// <summary>
    /// Interface for one administration node
    /// </summary>
    public interface IAdministrationNode
    {
        /// <summary>
        /// executed when this page is selected or after new object is created
        /// </summary>
        void Select();

        /// <summary>
        /// node name used for item presentation in tree view
        /// </summary>
        string Name { get; }

        /// <summary>
        /// icon used for item presentation in tree view
        /// </summary>
        System.Drawing.Icon Icon { get; }

        /// <summary>
        /// three node for this page
        /// </summary>
        TreeNode Node { get; set; }

        /// <summary>
        /// reference to parent group
        /// </summary>
        NavBarGroup BarGroup { get; set; }

        /// <summary>
        /// reference to three view item
        /// </summary>
        NavBarItem BarItem { get; set; }

        /// <summary>
        /// name of tree view group name
        /// </summary>
        string GroupName { get; }

        /// <summary>
        /// shows detail for selected item
        /// </summary>
        void Edit();

        /// <summary>
        /// deletes selected item
        /// </summary>
        void Delete();

        /// <summary>
        /// shows detail for new item
        /// </summary>
        void New();

        /// <summary>
        /// shows detail for new item which is copy of some existing. This new item contains common properties of the original one
        /// </summary>
        void Copy();

        /// <summary>
        /// Returns editing ability for the current item in the tree view. Implements the visibility of actions in the Actions panel
        /// </summary>
        AdminPageEditVisibilyEnum EditAbility { get; }

        /// <summary>
        /// this method is excuted after deleting all modules from treeview in 
        /// order to make it possible to stop asynchronous loading
        /// </summary>
        void StopLoading();

        /// <summary>
        /// EditClientLicense from action
        /// </summary>
        void EditClientLicense();

        /// <summary>
        /// EditServerLicense from action
        /// </summary>
        void EditServerLicense();

        /// <summary>
        /// InstallToMyComputer from action
        /// </summary>
        void InstallToMyComputer();

        /// <summary>
        /// InstallToAllComputers from action
        /// </summary>
        void InstallToAllComputers();

        /// <summary>
        /// DisableVersion from action
        /// </summary>
        void DisableVersion();

        /// <summary>
        /// SaveWorkflow from action
        /// </summary>
        void SaveWorkflow();

        /// <summary>
        /// ModifyWorkflow from action
        /// </summary>
        void ModifyWorkflow();
    }

    /// <summary>
    /// allow values  which configure the visilibity of panel Action
    /// </summary>    
    public enum AdminPageEditVisibilyEnum
    {
        /// <summary>
        /// The values are single cases, not bit flags. EditOnly (1) combined with DeleteOnly (2)
        /// gives 3, which is NewAndEdit.
        /// </summary>
        NewOnly = 0,
        EditOnly = 1,
        DeleteOnly = 2,
        NewAndEdit = 3,
        NewAndDelete = 4,
        EditAndDelete = 5,
        All = 6,
        /// <summary>
        /// Nothing is 7, not 0. An unassigned value of this enum type is NewOnly.
        /// </summary>
        Nothing = 7,
        /// <summary>
        /// Copy (8) and AllAndCopy (12) are separate values. AllAndCopy is not All (6) combined
        /// with Copy.
        /// </summary>
        Copy = 8,
        EditLicense = 9,
        ManageUpdates = 10,
        ManageWorkflow = 11,
        AllAndCopy = 12
    };
}
