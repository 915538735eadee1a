using DevExpress.XtraBars.Ribbon;
using DevExpress.XtraNavBar;

namespace jalsaRen.Core.Administration.AdministrationPage
{
    /// <summary>
    /// Administration page
    /// </summary>
    public interface IAdministrationPage
    {
        /// <summary>
        /// User interface
        /// </summary>
        IAdministrationInterface AdministrationInterface { get; }

        /// <summary>
        /// Administration module
        /// </summary>
        IAdministrationModule AdministrationModule { get; }

        /// <summary>
        /// Page type
        /// </summary>
        PageTypes PageType { get; }

        /// <summary>
        /// Gets whether this page should be shown in navigation
        /// </summary>
        bool Visible { get; }

        /// <summary>
        /// Gets whether this page can be accessed without valid licence. Page will
        /// open but will be disconnected module
        /// </summary>
        bool IsPremiumModule { get; }

        /// <summary>
        /// Initializes page
        /// </summary>
        void Initialize();

        /// <summary>
        /// Called when page is selected
        /// </summary>
        void OnSelect();

        /// <summary>
        /// Called when page is unselected
        /// </summary>
        void OnUnselect();

        /// <summary>
        /// Tree node
        /// </summary>
        System.Windows.Forms.TreeNode Node { get; set; }

        /// <summary>
        /// Navigation bar group
        /// </summary>
        NavBarGroup BarGroup { get; set; }

        /// <summary>
        /// Navigation bar item
        /// </summary>
        NavBarItem BarItem { get; set; }

        /// <summary>
        /// Edit action
        /// </summary>
        void OnEdit();

        /// <summary>
        /// Delete action
        /// </summary>
        void OnDelete();

        /// <summary>
        /// New action
        /// </summary>
        void OnNew();

        /// <summary>
        /// Download licence key action
        /// </summary>
        void OnDownloadLicenceKey();

        /// <summary>
        /// Copy action
        /// </summary>
        void OnCopy();

        /// <summary>
        /// Combination of edits mode button
        /// </summary>
        AdminPageEditAbilityEnum EditAbility { get; }

        /// <summary>
        /// Stops widget loading
        /// </summary>
        void StopLoading();
    }

    /// <summary>
    /// Page that has its own ribbon with contextual tabs; the host shows it and translates its
    /// texts through the Translate extension.
    /// </summary>
    public interface IPageContextualRibbonControl
    {
        /// <summary>
        /// Category, page and group texts and item captions must be resource keys, because they are
        /// replaced with translated text.
        /// </summary>
        RibbonControl RibbonControl { get; }
    }
}
