namespace jalsaRen.Core.GUI
{
	/// <summary>
	/// Read-only preview picture of an item (e.g. the first page of a document), kept in an item field.
	/// </summary>
	public class jalsaRenPreviewBox : jalsaRenPhotoBox
	{
		/// <summary>
		/// Shows the preview of the file (its thumbnail or, for an image, the image itself); none when there is no preview.
		/// </summary>
		public void LoadFromFile(string fileName)
		{
			SetImage(jalsaRen.Core.Helpers.ImagePreviewHelper.TryGetImageFromFile(fileName, out var image) ? image : null);
		}
	}
}
