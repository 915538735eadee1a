using System;
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Xml.Actions;
using Action = jalsaRen.Core.Xml.Actions.Action;

namespace jalsaRen.Core.Workflow.ConditionResolvers
{
	/// <summary>
	/// Database field is not empty condition resolver type.
	/// </summary>
	internal class DatabaseFieldIsNotEmptyConditionResolver : BaseConditionResolver
	{
		/// <summary>
		/// Initializes new instance of the <see cref="DatabaseFieldIsNotEmptyConditionResolver"/> class. 
		/// </summary>
		/// <param name="itemStore"><see cref="ILocalItemStore"/> instance that is to be used to access local items.</param>
		public DatabaseFieldIsNotEmptyConditionResolver(ILocalItemStore itemStore) : base(itemStore) {}

		/// <summary>
		/// Evaluates provided condition against the provided context.
		/// </summary>
		/// <param name="condition">Condition to evaluate.</param>
		/// <param name="context"><see cref="EvaluationContext"/> instance on which the evaluation is to be performed.</param>
		/// <returns><c>True</c> if condition is met (i.e. it evaluates as true), <c>false</c> otherwise.</returns>
		public override bool Evaluate(Action condition, EvaluationContext context)
		{
			if (condition == null) throw new ArgumentNullException(nameof(condition));
			// Only conditions of type DatabaseFieldIsNotEmpty are accepted, matching the factory
			// mapping.
			if (condition.Type != "DatabaseFieldIsNotEmpty") throw new ArgumentException(
				$"This condition resolver cannot evaluate condition of type '{condition.Type}'.");

			if (context == null) throw new ArgumentNullException(nameof(context));

			// Only the current item is checked; context items are not resolved, so no owner lookup
			// happens here.
			return context.Item.IsValueSet(condition.FieldName, false);
		}
	}
}
