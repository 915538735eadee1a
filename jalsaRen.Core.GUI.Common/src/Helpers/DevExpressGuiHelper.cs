using System;
using System.Drawing;
using DevExpress.Skins;
using DevExpress.XtraEditors;
using jalsaRen.Core.Enums;

namespace jalsaRen.Core.GUI.Common.Helpers
{
    /// <summary>
    /// Contains utils for DevExpress GUI.
    /// </summary>
    public static class DevExpressGuiHelper
    {
        /// <summary>
        /// Size of the editor button's image in pixels when <see cref="ApplicationVisualStyle.Classic"/> style is used.
        /// </summary>
        public const int EDITOR_BUTTON_CLASSIC_STYLE_IMAGE_SIZE = 10;

        /// <summary>
        /// Size of the editor button's image in pixels when <see cref="ApplicationVisualStyle.Modern"/> style is used.
        /// </summary>
        public const int EDITOR_BUTTON_MODERN_STYLE_IMAGE_SIZE = 14;

        /// <summary>
        /// Provides the <see cref="DpiProvider.Default"/> scale factor to the given size (to final rounded 32 bit integer).
        /// </summary>
        public static int GetDpiScaledSize(this int size)
        {
            // Convert.ToInt32 rounds half to even: at a 1.25 factor, size 10 becomes 12.5, which
            // rounds to 12, and size 14 becomes 17.5, which rounds to 18.
            return Convert.ToInt32(size * DpiProvider.Default.DpiScaleFactor);
        }

        /// <summary>
        /// Provides the <see cref="DpiProvider.Default"/> scale factor to the given size.
        /// </summary>
        public static double GetDpiScaledSize(double size)
        {
            return size * DpiProvider.Default.DpiScaleFactor;
        }

        /// <summary>
        /// Provides the <see cref="DpiProvider.Default"/> scale factor to the given size.
        /// </summary>
        public static float GetDpiScaledSize(float size)
        {
            return size * DpiProvider.Default.DpiScaleFactor;
        }

        /// <summary>
        /// Provides the <see cref="DpiProvider.Default"/> scale factor to the given size (width and height are rounded to final 32 bit integers).
        /// </summary>
        public static Size GetDpiScaledSize(int width, int height)
        {
            return new Size(GetDpiScaledSize(width), GetDpiScaledSize(height));
        }

        /// <summary>
        /// Determines whether the <see cref="DpiProvider.Default"/> with a scale factor which is higher than 1 (zoom in) is used
        /// and controls and their content is scaled in a larger than 100% DPI scale (for instance Windows 125% or 200% "Make things bigger" setting).
        /// </summary>
        public static bool IsHigherDpiScaledUsed()
        {
            // Exact comparison is used; any factor other than 1, including one below 1, counts as
            // scaled.
            return DpiProvider.Default.DpiScaleFactor != 1;
        }

        /// <summary>
        /// Gets the editor's combo button (drop down) image for current OS default zoom (DPI / 100%) for the given skin provider.
        /// </summary>
        /// <param name="skinProvider">The skin provider.</param>
        public static Image GetComboButtonGlyph(ISkinProvider skinProvider)
        {
            // Takes the first frame of the skin's combo-button glyph, which is the unscaled image.
            return ((SkinImage)EditorsSkins.GetSkin(skinProvider)[EditorsSkins.SkinComboButton].Glyph).GetImages().Images[0];
        }

        /// <summary>
        /// Gets the size of the editor button's image in pixels.
        /// </summary>
        public static Size GetEditorButtonImageSize()
        {
            int size;
            // Every visual style needs a case here; an unlisted style throws.
            switch (ApplicationSettings.ApplicationVisualStyle)
            {
                case ApplicationVisualStyle.Classic:
                    size = EDITOR_BUTTON_CLASSIC_STYLE_IMAGE_SIZE;
                    break;
                case ApplicationVisualStyle.Modern:
                    size = EDITOR_BUTTON_MODERN_STYLE_IMAGE_SIZE;
                    break;
                default:
                    // Reached only for a visual style with no case above.
                    throw new NotImplementedException();
            }

            return new Size(size, size);
        }
    }
}
