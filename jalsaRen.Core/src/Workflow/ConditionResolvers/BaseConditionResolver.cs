using System;
using System.Collections.Generic;
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Xml.Actions;
using Action = jalsaRen.Core.Xml.Actions.Action;

namespace jalsaRen.Core.Workflow.ConditionResolvers
{
	/// <summary>
	/// Condition resolver base type.
	/// </summary>
	internal abstract class BaseConditionResolver : IConditionResolver
	{
		/// <summary>
		/// Holds <see cref="ILocalItemStore"/> instance that is to be used to access local items.
		/// </summary>
		private ILocalItemStore _itemStore;
		
		/// <summary>
		/// Provides access to the item store.
		/// </summary>
		protected ILocalItemStore ItemStore => _itemStore;

		/// <summary>
		/// Evaluates provided condition against the provided context.
		/// </summary>
		/// <param name="condition">Condition to evaluate.</param>
		/// <param name="context"><see cref="EvaluationContext"/> instance on which the evaluation is to be performed.</param>
		/// <returns><c>True</c> if condition is met (i.e. it evaluates as true), <c>false</c> otherwise.</returns>
		public abstract bool Evaluate(Action condition, EvaluationContext context);

		/// <summary>
		/// Initializes new instance of the <see cref="BaseConditionResolver"/> class. 
		/// </summary>
		/// <param name="itemStore"><see cref="ILocalItemStore"/> instance that is to be used to access local items.</param>
		public BaseConditionResolver(ILocalItemStore itemStore)
		{
			// Every derived resolver depends on the store, so a null one is rejected at
			// construction.
			if (itemStore == null) throw new ArgumentNullException(nameof(itemStore));

			_itemStore = itemStore;
		}

		/// <summary>
		/// Gets the current evaluation context items including the standard ones.
		/// </summary>
		/// <param name="context">Current evaluation context.</param>
		/// <returns>List of items available within the provided evaluation context.</returns>
		protected Dictionary<string, OutlookItem> GetContextItems(EvaluationContext context)
		{
			// The standard keys are always present, even when the mapped item is null, so
			// expressions resolve to the same key set in every context.
			Dictionary<string, OutlookItem> ctxItems = new Dictionary<string, OutlookItem>
			{
				{ "CURRENT_USER", context.User },
				{ "CURRENT_ITEM", context.Item }
			};
			
			// When context.Item has no OwnerGUID field holding a Guid, the owner key is left
			// null.
			Guid? ownerGuid = context.Item.GetField("OwnerGUID")?.Value as Guid?;
			// Loads the owner from the Users table on every call that has an owner, so each
			// such call costs one store lookup.
			OutlookItem ownerUser = ownerGuid.HasValue ? _itemStore.LoadItem(ownerGuid.Value, "Users") : null;
			ctxItems["CURRENT_ITEM_OWNER"] = ownerUser;

			ctxItems["SUPERIOR_ITEM"] = context.SuperiorItem;

			ctxItems["CURRENT_CONTAINER_ITEM"] = context.ContainerItem;

			return ctxItems;
		}
	}
}
