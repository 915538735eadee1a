using System;
using DevExpress.Utils.Svg;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Resources 
{
    /// <summary>
    /// Represents extensions for svg image.
    /// </summary>
    public static class SvgImageExtensions
    {
        /// <summary>
        /// Gets a colorized image.
        /// </summary>
        /// <param name="newColorHtmlCode">New color html code.</param>
        public static SvgImage GetColorizedImage(this SvgImage originalSvgImage, string newColorHtmlCode)
        {
            if (originalSvgImage is null)
                throw new ArgumentNullException(nameof(originalSvgImage));

            if (string.IsNullOrEmpty(newColorHtmlCode))
                throw new ArgumentException($"'{nameof(newColorHtmlCode)}' cannot be null or empty.", nameof(newColorHtmlCode));

            // Colours the clone, leaving the source image unchanged.
            return originalSvgImage.Clone((element, hashtable) =>
            {
                foreach (var svgAttribute in new[] { "Fill", "Stroke" })
                {
                    // Elements explicitly painted "none" stay transparent and absent strokes stay absent;
                    // every other fill and stroke, including absent fills, is set to the new colour.
                    if (hashtable.ContainsKey(svgAttribute) && hashtable[svgAttribute].Equals("none")) continue;
                    if (svgAttribute == "Stroke" && !hashtable.ContainsKey(svgAttribute)) continue;

                    hashtable[svgAttribute] = newColorHtmlCode;
                }
            });
        }
    }
}
