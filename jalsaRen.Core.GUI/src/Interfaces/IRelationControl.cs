using System;
using System.Linq;
using System.Windows.Forms;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Data;

namespace jalsaRen.Core.GUI.Interfaces
{
    public interface IRelationControl : IRelationControlBase, IPermissionEnabledControlBase, IFieldControl
    {
        /// <summary>
        /// Used when copying an item, to check whether this control owns a relation.
        /// </summary>
        bool IsRelationUsedByControl(CopyItemRelationInfo relationInfo);

        /// <summary>
        /// Loads the relation that was found when the item was copied into this control.
        /// </summary>
        void LoadRelationInfo(CopyItemRelationInfo relationInfo);

        /// <summary>
        /// Is any of folders of the relations accessible
        /// </summary>
        /// <returns>True if at least one of tables of relation is accessible</returns>
        bool IsAnyRelatedFolderAccessible(IUserLicenseLocalItemStore itemStore, OutlookItem item);

        /// <summary>
        /// When true, the control accepts text that does not match any related item.
        /// </summary>
        bool AllowAddNonRelationValue { get; }

        /// <summary>
        /// Gets type of the relation that the control represents.
        /// </summary>
        string RelationType { get; }
    }

    /// <summary>
    /// Provides interface for implementing controls that are used for
    /// linking data items together (like contacts, customers, projects...).
    /// </summary>
    public interface IRelationControlBase : IPermissionEnabledControlBase, IWin32Window, IIsChanged
    {
        /// <summary>
        /// Gets GUID of the selected item.
        /// </summary>
        Guid? SelectedItemGuid { get; }

        /// <summary>
        /// Gets the name of the folder, that the selected item belongs to.
        /// </summary>
        string SelectedItemFolderName { get; }

        /// <summary>
        /// Value is set from xml outlook form layout
        /// </summary>
        bool AllowCreateNewItems { get; }

        /// <summary>
        /// Returns false when the user cannot create items in any of the relation's target folders.
        /// </summary>
        bool CanCreateItemInAnyRelatedFolder();

        /// <summary>
        /// Returns whether focus was actually taken.
        /// </summary>
        bool Focus();
    }
}
