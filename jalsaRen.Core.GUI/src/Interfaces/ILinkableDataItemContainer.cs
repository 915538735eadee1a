using System;
using System.Windows.Forms;
using jalsaRen.Core.Interfaces;


namespace jalsaRen.Core.GUI.Interfaces
{
    /// <summary>
    /// Provides interface for containers that are able show
    /// data items and create links with them.
    /// </summary>
    public interface ILinkableDataItemContainer : IDataItemContainer, ILinkWithItemContainer, ILinkWithNewDataProvider
    {
        #region Properties
        
        /// <summary>
        /// Gets the data item's GUID.
        /// </summary>
        Guid ItemGuid { get; }

        /// <summary>
        /// Gets the folder the item belongs to.
        /// </summary>
        string FolderName { get; }

        #endregion
    }
}
