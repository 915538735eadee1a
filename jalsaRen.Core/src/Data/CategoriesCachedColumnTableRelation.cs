/*
 * Narrows the base cached-column relation over Groups so the related-table join also requires
 * RelatedTable.IsCategory = 1.
 */
namespace jalsaRen.Core.Data
{
	internal class CategoriesCachedColumnTableRelation : CachedColumnTableRelation
	{
		public CategoriesCachedColumnTableRelation()
			: base("Groups", "GROUP", true, ',') { }

		public override string RelatedTableJoinCondition =>
			"(" + base.RelatedTableJoinCondition + ") AND RelatedTable.IsCategory = 1";
	}
}
