namespace jalsaRen.Core.GUI
{
	/// <summary>
	/// Editable picture of an item kept in an item field.
	/// </summary>
	public class jalsaRenPictureEdit : jalsaRenPhotoBox
	{
	}
}
