/*
 * A list of cached-column relations that can be filtered lazily by related table and relation
 * type, both compared exactly.
 */
using System.Collections.Generic;
using System.Linq;

namespace jalsaRen.Core.Data
{
	public class CachedColumnTableRelationCollection : List<CachedColumnTableRelation>
	{
		public IEnumerable<CachedColumnTableRelation> GetRelations(string relatedFolder, string relationType)
		{
			return this.Where(x => x.RelatedTable == relatedFolder && x.RelationType == relationType);
		}
	}
}
