using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using jalsaRen.Resources;
using stdole;
using Bitmap = System.Drawing.Bitmap;
using Image = System.Drawing.Image;

namespace jalsaRen.Core.Office
{
	[ComVisible(false)]
	// converts a Image object into a IPictureDisp object and vice versa
	public class ImageConverter : AxHost
	{
		/// <summary>
		/// Mask colours: white marks transparent pixels, black marks opaque ones.
		/// </summary>
		private static readonly Color whiteColor = Color.FromArgb(255, 255, 255, 255);
		private static readonly Color blackColor = Color.FromArgb(255, 0, 0, 0);

		/// <summary>
		/// The AxHost base is used only to reach its protected static picture conversion helpers.
		/// </summary>
		public ImageConverter() : base("02FD5840-C1A3-448E-8310-98611DF58281")
		{ }

		/// <summary>
		/// Null in gives null out, so callers can clear a picture.
		/// </summary>
		public static IPictureDisp ImageToIPicture(Image image)
		{
			if (image == null)
			{
				return null;
			}

			return (IPictureDisp)GetIPictureDispFromPicture(image);
		}

		/// <summary>
		/// Sets image as menu item button face.
		/// </summary>
		/// <param name="commandBarButton">Menu item to set the image to.</param>
		/// <param name="picture">Picture to set as image of menu item.</param>
		public static void SetPictureAsButtonFace(Microsoft.Office.Core.CommandBarButton commandBarButton, Image picture)
		{
			// Only pixels with exactly ARGB 0,0,0,0 count as transparent; partly transparent
			// pixels stay opaque in the mask.
			Color transparentColor = Color.FromArgb(0, 0, 0, 0);
			// The picture must be a Bitmap; any other Image leaves this null and the loop throws.
			var bitmap = picture as Bitmap;
			var mask = new Bitmap(picture);

			for (int i = 0; i < bitmap.Width; ++i)
			{
				for (int j = 0; j < bitmap.Height; ++j)
				{
					if (bitmap.GetPixel(i, j).Equals(transparentColor))
					{
						mask.SetPixel(i, j, whiteColor);
					}
					else
					{
						mask.SetPixel(i, j, blackColor);
					}
				}
			}

			commandBarButton.Picture = ImageToIPicture(bitmap);
			commandBarButton.Mask = ImageToIPicture(mask);
		}

		/// <summary>
		/// Sets image as menu item button face.
		/// </summary>
		/// <param name="commandBarButton">Menu item to set the image to.</param>
		/// <param name="pictureName">Name of the image (without size suffix).</param>
		public static void SetPictureAsButtonFace(Microsoft.Office.Core.CommandBarButton commandBarButton, string pictureName)
		{
			// Always the 16 px icon, the size used for command bar faces.
			Bitmap storedPicture = jalsaRen.Resources.ResourceManager.Instance.GetIconAsBitmap(pictureName, IconSizes.Size16);
			SetPictureAsButtonFace(commandBarButton, storedPicture);
		}
	}
}
