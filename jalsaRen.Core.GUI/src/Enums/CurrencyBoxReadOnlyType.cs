/*
 * How much of a currency box is read-only: none, numeric part, whole.
 */
namespace jalsaRen.Core.GUI.Enums
{
	public enum CurrencyBoxReadOnlyType
	{
		None,
		NumericPart,
		Whole
	}
}
