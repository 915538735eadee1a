/*
 * Rounds money amounts half away from zero, to the decimal places given or read from the global
 * settings; with two places, 2.345 becomes 2.35 and -2.345 becomes -2.35.
 */
using System;
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Helpers
{
	public class CurrencyHelper
	{
		#region Constructors and Destructor
		public CurrencyHelper(int decimalPlaces)
		{
			this.decimalPlaces = decimalPlaces;
		}

		public CurrencyHelper(IItemStore itemStore)
		{
			var globalSettingsManager = new GlobalSettingsManager(itemStore, null);
			decimalPlaces = globalSettingsManager.NumberOfDecimalPlaces;
		}

		#endregion

		#region Properties

		private readonly int decimalPlaces;

		#endregion

		#region Methods

		public decimal Round(decimal value)
		{
			return Math.Round(value, decimalPlaces, MidpointRounding.AwayFromZero);
		}

		public decimal RoundDiscount(decimal value)
		{
			// Discounts ignore the configured places and always keep four, so 0.12345 becomes
			// 0.1235.
			return Math.Round(value, 4, MidpointRounding.AwayFromZero);
		}

		#endregion
	}
}
