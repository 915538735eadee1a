/*
 * Carries an array of item identificators; a null array throws, while an empty one is accepted.
 */
using System;
using jalsaRen.Core.Data;

namespace jalsaRen.Core.GUI.EventArgs
{
	public class ItemIdentificatorsEventArgs : System.EventArgs
	{
		public ItemIdentificatorsEventArgs(ItemIdentificator[] items)
		{
			if (items == null)
				throw new ArgumentNullException("items");

			Items = items;
		}

		public ItemIdentificator[] Items { get; private set; }
	}
}
