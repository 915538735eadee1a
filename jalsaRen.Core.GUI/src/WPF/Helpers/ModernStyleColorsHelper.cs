/*
 * Derives WPF color tints for a folder from its item-detail header elements, and falls back to dim
 * gray when the folder has no entry or the chosen hex string is empty. The two-argument
 * GetColorTint does the lookup. The other two methods pass its result through ColorHelper's HSL
 * conversion, then either replace or shift saturation and luminance before converting back. The
 * major flag selects the foreground hex; otherwise the background hex is used.
 */
using System;
using System.Windows.Media;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.Json;
using jalsaRen.Core.Json.ItemDetailHeader;
using jalsaRen.Core.Json.ItemDetailHeader.DataObjects;

namespace jalsaRen.Core.GUI.WPF.Helpers
{
    public static class ModernStyleColorsHelper
    {
        public static Color DefaultColorTint => Colors.DimGray;

        /// <summary>
        /// The selected hex string is parsed by WPF's ColorConverter, which accepts forms such as
        /// "#FF0000" or a named color.
        /// </summary>
        public static Color GetColorTint(string folderName, bool major)
        {
            if (string.IsNullOrEmpty(folderName))
            {
                throw new ArgumentException("'folderName' cannot be null or empty.", nameof(folderName));
            }

            if (!ItemDetailHeaderElementsService.ContainsItemDetailHeaderElements(folderName))
            {
                return DefaultColorTint;
            }

            var moduleTitleJson = ItemDetailHeaderElementsService.GetItemDetailHeaderElements(folderName);

            var color = major ? moduleTitleJson.ForegroundColorHex : moduleTitleJson.BackgroundColorHex;

            if (string.IsNullOrEmpty(color))
            {
                return DefaultColorTint;
            }
            else
            {
                return (Color)ColorConverter.ConvertFromString(color);
            }
        }

        /// <summary>
        /// A call with only folderName and major binds to the two-argument overload, because C#
        /// prefers a candidate that needs no omitted optional parameters. This overload is reached
        /// only when saturation or luminiscence is passed.
        /// </summary>
        public static Color GetColorTint(string folderName, bool major, double? saturation = null, double? luminiscence = null)
        {
            if (string.IsNullOrEmpty(folderName))
            {
                throw new ArgumentException("'folderName' cannot be null or empty.", nameof(folderName));
            }

            ColorHelper.GetHSLFromColor(new ColorHelper.ColorWrapper(GetColorTint(folderName, major)), out var hue, out var sat, out var lum);
            var newHue = hue;
            // Saturation is replaced only when the base tint is above 0.1, so greys and near-greys
            // keep their own value. For example, a base saturation of 0.05 with a requested 0.8
            // stays 0.05. Hue is never changed.
            var newSaturation = (sat > 0.1) && saturation.HasValue ? saturation.Value : sat;
            // When luminiscence is null, the base tint's luminance is kept.
            var newLuminiscence = luminiscence ?? lum;

            var colorTint = ColorHelper.GetColorFromHSL(newHue, newSaturation, newLuminiscence).GetMediaColor();

            return colorTint;
        }

        /// <summary>
        /// Unlike the overload above, this adds the adjustments to the current HSL values instead
        /// of replacing them.
        /// </summary>
        public static Color GetColorTintWithAdjustedSaturationAndLuminiscence(string folderName, bool major, double saturationAdjustment, double luminiscenceAdjustment)
        {
            if (string.IsNullOrEmpty(folderName))
            {
                throw new ArgumentException("'folderName' cannot be null or empty.", nameof(folderName));
            }

            ColorHelper.GetHSLFromColor(new ColorHelper.ColorWrapper(GetColorTint(folderName, major)), out var hue, out var saturation, out var lum);

            // Greys (saturation 0) stay grey; pure red also has hue 0 but keeps its saturation. No
            // clamping is done here: with lum 0.9 and an adjustment of +0.2, the value 1.1 goes on
            // to GetColorFromHSL.
            var finalColor = ColorHelper.GetColorFromHSL(hue, saturation != 0 ? saturation + saturationAdjustment : 0, lum + luminiscenceAdjustment).GetMediaColor();

            return finalColor;
        }

    }
}
