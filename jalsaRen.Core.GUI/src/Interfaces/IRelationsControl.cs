using System;
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Layout;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Xml.Base;

namespace jalsaRen.Core.GUI.Interfaces 
{
    /// <summary>
    /// Provides interface for controlling <see cref="IRelationGridTabPage"/> tabpages in <see cref="jalsaRen.Core.Interfaces.ILayoutItemEx">ILayoutItemEx</see> browers.
    /// </summary>
    public interface IRelationsControl : IPrintableRelationsControl
    {
        #region Events

        /// <summary>
        /// Raised when the visible tab switches to another folder.
        /// </summary>
        event EventHandler FolderNameChanged;

        #endregion

        #region Properties

        RelationItems RelationItems { get; }

        /// <summary>
        /// Gets the name of the folder of the currently displayed tabPage.
        /// </summary>
        string CurrentFolderName { get; }

        /// <summary>
        /// Describes the relation of the current tab.
        /// </summary>
        RelationItem CurrentRelationInfo { get; }

        /// <summary>
        /// The relation type used by add-new and add-existing on the current tab.
        /// </summary>
        string AddNewRelationType { get; }

        string AddExistingRelationType { get; }

        /// <summary>
        /// The filter applied to the current relation tab.
        /// </summary>
        string Filter { get; }

        /// <summary>
        /// Together with CanAddExisting, this decides whether the link menu items are enabled.
        /// </summary>
        bool CanAddNew { get; }

        bool CanAddExisting { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Initializes the control.
        /// </summary>
        /// <param name="itemStore">Item store.</param>
        /// <param name="relationGridParent">Relation grid parent.</param>
        void Initialize(IUserLicenseLocalItemStore itemStore, IRelationGridParent relationGridParent);

        /// <summary>
        /// When no folder name is given, every tab is updated.
        /// </summary>
        void UpdateData(string folderName = null);

        /// <summary>
        /// Call CanDropData before DropData, because DropData expects data that is supported.
        /// </summary>
        bool CanDropData(DataObjectWrapper dataObjectWrapper);

        void DropData(DataObjectWrapper dataObjectWrapper);

        /// <summary>
        /// Re-applies license limits to the relation tabs.
        /// </summary>
        void RefreshLicenseRestrictions();

        /// <summary>
        /// Returns the first tab whose relation matches the predicate, or null if none does.
        /// </summary>
        IRelationGridTabPage GetRelationGridTabDescriptor(Predicate<RelationItem> predicate);
        #endregion
    }
}
