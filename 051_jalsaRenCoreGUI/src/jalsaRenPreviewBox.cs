namespace jalsaRen.Core.GUI
{
	/// <summary>
	/// Read-only preview picture of an item (e.g. the first page of a document), kept in an item field.
	/// </summary>
	public class jalsaRenPreviewBox : jalsaRenPhotoBox
	{
	}
}
