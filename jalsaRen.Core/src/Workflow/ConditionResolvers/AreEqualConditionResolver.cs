using System;
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Xml.Actions;
using Action = jalsaRen.Core.Xml.Actions.Action;

namespace jalsaRen.Core.Workflow.ConditionResolvers
{
	/// <summary>
	/// Equality of values condition resolver type.
	/// </summary>
	internal class AreEqualConditionResolver : BaseConditionResolver
	{
		/// <summary>
		/// Initializes new instance of the <see cref="AreEqualConditionResolver"/> class. 
		/// </summary>
		/// <param name="itemStore"><see cref="ILocalItemStore"/> instance that is to be used to access local items.</param>
		public AreEqualConditionResolver(ILocalItemStore itemStore) : base(itemStore) {}

		/// <summary>
		/// Evaluates provided condition against the provided context.
		/// </summary>
		/// <param name="condition">Condition to evaluate.</param>
		/// <param name="context"><see cref="EvaluationContext"/> instance on which the evaluation is to be performed.</param>
		/// <returns><c>True</c> if condition is met (i.e. it evaluates as true), <c>false</c> otherwise.</returns>
		public override bool Evaluate(Action condition, EvaluationContext context)
		{
			if (condition == null) throw new ArgumentNullException(nameof(condition));
			// The type check guards against the factory being bypassed; only conditions of type
			// AreEqual are accepted.
			if (condition.Type != "AreEqual") throw new ArgumentException(
				$"This condition resolver cannot evaluate condition of type '{condition.Type}'.");

			if (context == null) throw new ArgumentNullException(nameof(context));

			// Context items are built before the parameters so expressions can refer to
			// CURRENT_USER, CURRENT_ITEM, CURRENT_ITEM_OWNER and the other standard keys.
			var contextItems = GetContextItems(context);

			string expectedValue = ActionHandler.GetParameterValue(condition.ExpectedValue, contextItems, ItemStore);
			string actualValue = ActionHandler.GetParameterValue(condition.ActualValue, contextItems, ItemStore);

			// Ordinal string comparison; two null results also compare as equal.
			return expectedValue == actualValue;
		}
	}
}
