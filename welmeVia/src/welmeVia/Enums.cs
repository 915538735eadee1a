using System.Runtime.InteropServices;

namespace welmeVia
{
	/// <summary>
	/// Typ akce
	/// </summary>
	[ComVisible( false )]
	public enum jalsaRenActions
	{
		AddExistingRelation,
		AddNewRelation,
		CanAddNewRelation,
		CanAddExistingRelation,
		CurrentFolderAddNewString,
		CurrentFolderAddExistingString,
		RemoveRelation,
		CheckRelation
	}

	/// <summary>
	/// Typ vstupu
	/// </summary>
	public enum UserInputType
	{
		MouseClick,
		MouseDoubleClick,
		MouseRightClick,
		KeyPress
	}

	/// <summary>
	/// Typ změny položky
	/// </summary>
	public enum ItemChangeType
	{
		Removed,
		Created
	}
}
