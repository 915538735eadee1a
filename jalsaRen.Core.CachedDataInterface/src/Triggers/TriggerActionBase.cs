using System;
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess.Interfaces;
using jalsaRen.Core.Triggers.Configuration;

using jalsaRen.Core.Triggers.Interfaces;

namespace jalsaRen.Core.CachedDataInterface.Triggers
{
	/// <summary>
	/// Represents a general trigger action.
	/// </summary>
	public abstract class TriggerActionBase: ITriggerAction
	{
		/// <summary>
		/// Every trigger action runs through this overload; the item may be a relation or a regular
		/// folder item, depending on the trigger.
		/// </summary>
		public abstract void Execute(CachedItemStore itemStore, IRemoteItemStore remoteStore, OutlookItem diItem, IOutlookApplication outlook, Boolean? serverItem, OutlookItem oldItem);

		/// <summary>
		/// Creates a new instance of <see cref="TriggerActionBase"/> class.
		/// </summary>
		/// <param name="triggerDefinition">Definition of the trigger.</param>
		public TriggerActionBase(TriggerDefinition triggerDefinition)
		{
			// Every action needs its definition, so a null definition fails at construction rather
			// than later.
			if (triggerDefinition == null)
				throw new ArgumentNullException("triggerDefinition");
			
			Definition = triggerDefinition;
		}

		/// <summary>
		/// Gets XML definition.
		/// </summary>
		public TriggerDefinition Definition { get; private set; }
		
		/// <summary>
		/// The parameterless interface method is explicitly unsupported; callers must use the
		/// overload that takes the stores and the item.
		/// </summary>
		void ITriggerAction.Execute()
		{
			throw new NotSupportedException();
		}
	}
}
