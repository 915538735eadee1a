/*
 * Specializes the field-value synchronizator for goods in the cart, passing the item container
 * straight to the base constructor.
 */
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Interfaces;

namespace ZalteVel
{
	public class GoodsInCartAdditionalFieldsValueSynchronizator : AdditionalFieldsValueSynchronizator
	{
		public GoodsInCartAdditionalFieldsValueSynchronizator(IOutlookItemContainer outlookItemContainer)
			: base(outlookItemContainer)
		{ }

		/// <summary>
		/// The empty body means controls passed here are never registered, and the base
		/// implementation is not run.
		/// </summary>
		public override void RegisterAdditionalFieldControl(IFieldControl control)
		{
		}
	}
}
