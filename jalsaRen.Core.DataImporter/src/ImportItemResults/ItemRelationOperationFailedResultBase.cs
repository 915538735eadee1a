using jalsaRen.Core.Data;
using jalsaRen.Core.DataImporter.Data;

namespace jalsaRen.Core.DataImporter.ImportItemResults
{
    /// <summary>
	/// Represents base class for failed results classes that inform about problem with establishment of relation between two items.
	/// </summary>
    /// <see cref="ImportProcessFailedResultBase"/>
    public abstract class ItemRelationOperationFailedResultBase : ImportProcessFailedResultBase
    {
		#region Ctor
        /// <summary>
        /// Passes no description, so each concrete subclass must override GetErrorDescription.
        /// </summary>
        protected ItemRelationOperationFailedResultBase(ImportItemContainer itemContainer, ImportFieldDefinition relationField)
            : base(itemContainer, relationField)
        {
        }
		#endregion
    }
}
