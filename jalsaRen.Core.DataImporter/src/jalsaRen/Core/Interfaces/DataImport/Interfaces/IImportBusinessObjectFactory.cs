using System;

using jalsaRen.Core.DataImporter.Data;
using jalsaRen.Core.DataImporter.Interfaces;
using jalsaRen.Core.Interfaces.DataImport.Interfaces;

using JetBrains.Annotations;

namespace jalsaRen.Core.Interfaces.DataImport.Interfaces
{
    /// <summary>
    /// Maps a folder name to the business object used for importing rows into it. With no GUID a
    /// new object is created.
    /// </summary>
    public interface IImportBusinessObjectFactory
    {
        /// <summary>
        ///     Returns an instance of <see cref="IImportBusinessObject" /> to be used for import.
        /// </summary>
        /// <param name="importItemContainer">A container item containing original data, etc.</param>
        /// <param name="folderName">
        ///     Folder name used to determine the type of the business object to be imported.
        /// </param>
        /// <param name="itemGuid">
        ///     An optional item guid to load an existing item; if not provided, a new
        ///     object will be created for the Guid being generated internally.
        /// </param>
        IImportBusinessObject GetBusinessObjectForImport(
            [NotNull] ImportItemContainer importItemContainer,
            [NotNull] string folderName,
            Guid? itemGuid = null);
    }
}
