/*
 * Holds the totals for one VAT rate: the rate as an integer, the VAT amount, the VAT base and the
 * total price, all set once by the internal constructor.
 */
using jalsaRen.Core.Enums;
using Microsoft.WindowsAPICodePack.Shell.PropertySystem;

namespace jalsaRen.Core.Transformations.Data
{
	internal class VatByRateSumary
	{
		internal VatByRateSumary(int vatRate, decimal vatTotal, decimal vatBase, decimal totalPrice)
		{
			VatRate = vatRate;
			VatTotal = vatTotal;
			VatBase = vatBase;
			TotalPrice = totalPrice;
		}

		public int VatRate { get; private set; }
		public decimal VatTotal { get; private set; }
		public decimal VatBase { get; private set; }
		public decimal TotalPrice { get; private set; }
	}
}
