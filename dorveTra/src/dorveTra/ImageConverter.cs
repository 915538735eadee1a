using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;
using System.Drawing.Imaging;
using System.Drawing;

namespace dorveTra
{
    /// <summary>
    /// Only used to initialize the IPicture and provide
    /// A helper method to convert from an Image class
    /// to an IPicture
    /// </summary>
    class ImageConverter : AxHost
    {
        /// <summary>
        /// Mask colours for SetPictureAsButtonFace: white marks transparent pixels, black marks
        /// visible ones.
        /// </summary>
        private static readonly Color whiteColor = Color.FromArgb(255, 255, 255, 255);
        private static readonly Color blackColor = Color.FromArgb(255, 0, 0, 0);

        /// <summary>
        /// Initializes a new instance of the ImageConverter class.
        /// Call the base constructor passing in a Guid that
        /// represents the class.
        /// </summary>
        public ImageConverter():base("02FD5840-C1A3-448E-8310-98611DF58281")
        {
        }
        /// <summary>
        /// Converts an image to an IPictureDisp object so
        /// it can be assigned to a CommandBarButton.Image
        /// property.
        /// </summary>
        /// <param name="image">The image to convert.</param>
        /// <returns>An IPictureDisp object.</returns>
        public static stdole.IPictureDisp ImageToIPicture(System.Drawing.Image image)
        {
            if (image == null)
                return null;
            // Converts through the protected AxHost helper, which is why this class derives from
            // AxHost.
            return (stdole.IPictureDisp)GetIPictureDispFromPicture(image);
        }

        /// <summary>
        /// The colorTransparent argument is not read; only fully transparent black (ARGB 0,0,0,0)
        /// counts as transparent. The picture must be a Bitmap, or the cast yields null and the
        /// loop throws.
        /// </summary>
        public static void SetPictureAsButtonFace(CommandBarButton commandBarButton, Image picture, int colorTransparent)
        {
            Color colorTransparent1 = Color.FromArgb(0, 0, 0, 0);

            Bitmap iPicDispActivateSource = picture as Bitmap;
            Bitmap iPicDispMask = new Bitmap(picture);

            for (int x = 0; x < iPicDispActivateSource.Width; x++)
            {
                for (int y = 0; y < iPicDispActivateSource.Height; y++)
                {
                    // Equals compares all four ARGB channels, so a pixel with alpha 0 but another
                    // colour stays black in the mask.
                    if (iPicDispActivateSource.GetPixel(x, y).Equals(colorTransparent1))
                    {
                        iPicDispMask.SetPixel(x, y, whiteColor);
                    }
                    else
                    {
                        iPicDispMask.SetPixel(x, y, blackColor);
                    }
                }
            }

            // Picture and mask come from the same pixel grid, so the two stay the same size for
            // the button face.
            commandBarButton.Picture = ImageToIPicture(iPicDispActivateSource);
            commandBarButton.Mask = ImageToIPicture(iPicDispMask);
        }

    }
}
