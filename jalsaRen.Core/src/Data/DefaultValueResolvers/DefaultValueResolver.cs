using System.Data;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Data.DefaultValueResolvers
{
    /// <summary>
    /// Default value resolver of a general kind.
    /// The consumer is responsible for specifying concrete columns.
    /// </summary>
    internal class DefaultValueResolver : DefaultValueResolverBase
    {
        /// <summary>
        /// Resolves nothing: no columns are reported and Resolve does nothing, so the caller must
        /// name the columns.
        /// </summary>
        public DefaultValueResolver(IItemStore itemStore, RowItem item)
            : base(itemStore, item)
        {
        }

        protected override DataColumn[] GetDefaultValueColumns(RowItem rowItem)
        {
            return null;
        }

        protected override void Resolve(RowItem rowItem, string column)
        {
        }
    }
}
