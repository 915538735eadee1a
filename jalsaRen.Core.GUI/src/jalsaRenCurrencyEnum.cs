namespace jalsaRen.Core.GUI
{
	/// <summary>
	/// Currency part of a currency box: an enumeration combo box over the "Currency" enumeration.
	/// </summary>
	public class jalsaRenCurrencyEnum : jalsaRenEnumComboBox
	{
	}
}
