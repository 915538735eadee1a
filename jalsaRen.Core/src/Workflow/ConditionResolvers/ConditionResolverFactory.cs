using System;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Workflow.ConditionResolvers
{
	/// <summary>
	/// Maps a condition Type attribute to a resolver that shares this factory's item store.
	/// </summary>
	internal class ConditionResolverFactory
	{
		private readonly ILocalItemStore itemStore;

		public ConditionResolverFactory(ILocalItemStore itemStore)
		{
			if (itemStore == null) throw new ArgumentNullException(nameof(itemStore));

			this.itemStore = itemStore;
		}

		/// <summary>
		/// Resolves the proper condition resolver for the provided condition type.
		/// </summary>
		/// <param name="type">Condition type (the value of the Type attribute in the condition definition).</param>
		/// <returns>Condition resolver for the provided condition type.</returns>
		public IConditionResolver GetResolver(string type)
		{
			if (type == null) throw new ArgumentNullException(nameof(type));

			// Names are case-sensitive and must match the type check inside each resolver.
			switch (type)
			{
				case "AreEqual": return new AreEqualConditionResolver(itemStore);
                case "CheckPresenceOfRelation": return new CheckPresenceOfRelationConditionResolver(itemStore);
                case "DatabaseFieldIsNotEmpty": return new DatabaseFieldIsNotEmptyConditionResolver(itemStore);
                // Unknown types fail loudly instead of evaluating to false.
                default: throw new NotSupportedException($"Condition type '{type}' is not recognized by this factory.");
			}
		}
	}
}
