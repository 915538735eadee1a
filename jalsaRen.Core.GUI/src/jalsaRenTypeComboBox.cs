namespace jalsaRen.Core.GUI
{
	/// <summary>
	/// Selects the item type of an item: an enumeration combo box bound to the folder's type
	/// enumeration (EnumType), whose choice decides the item's form layout.
	/// </summary>
	public class jalsaRenTypeComboBox : jalsaRenEnumComboBox
	{
	}
}
