using System;
using System.Drawing;

namespace jalsaRen.Core.GUI.Helpers
{
  public static class ColorHelper
  {
    /// <summary>
    /// Apply positive or negative brightness correction to <seealso cref="Color"/>.
    /// </summary>
    /// <param name="color">Color to be changed</param>
    /// <param name="correctionFactor">Brightness correction factor.
    /// Must be between -1 and 1.
    /// Negative values produce darker colors.</param>
    /// <returns>Changed <seealso cref="Color"/></returns>
    public static Color ChangeColorBrightness(Color color, float correctionFactor)
    {
      float red = color.R;
      float green = color.G;
      float blue = color.B;

      // A negative factor scales toward black, for example -0.25 gives 200 × 0.75 = 150; a
      // positive one moves toward white, 0.5 gives 200 + 55 × 0.5 = 227.5 and then 227.
      if (correctionFactor < 0)
      {
        correctionFactor = 1 + correctionFactor;
        red *= correctionFactor;
        green *= correctionFactor;
        blue *= correctionFactor;
      }
      else
      {
        red = (255 - red) * correctionFactor + red;
        green = (255 - green) * correctionFactor + green;
        blue = (255 - blue) * correctionFactor + blue;
      }

      // The int cast truncates instead of rounding; a factor outside -1..1 gives a value outside
      // 0..255, and Color.FromArgb then throws.
      return Color.FromArgb(color.A, (int)red, (int)green, (int)blue);
    }

    /// <summary>
    /// Wraps <see cref="System.Drawing.Color"/> and <see cref="System.Windows.Media.Color"/> classes, allows to convert between both this color classes
    /// </summary>
    public class ColorWrapper
    {
      /// <summary>
      /// Creates new <see cref="ColorWrapper"/> from <see cref="System.Windows.Media.Color"/>
      /// </summary>
      /// <param name="color"></param>
      public ColorWrapper(System.Windows.Media.Color color)
      {
        // Alpha is dropped; both output conversions produce a fully opaque colour.
        R = color.R;
        G = color.G;
        B = color.B;
      }

      /// <summary>
      /// Creates new <see cref="ColorWrapper"/> from <see cref="System.Drawing.Color"/>
      /// </summary>
      /// <param name="color"></param>
      public ColorWrapper(System.Drawing.Color color)
      {
        R = color.R;
        G = color.G;
        B = color.B;
      }

      /// <summary>
      /// Creates new <see cref="ColorWrapper"/> from red, green and blue components
      /// </summary>
      /// <param name="red">Red component</param>
      /// <param name="green">Green component</param>
      /// <param name="blue">Blue component</param>
      public ColorWrapper(byte red, byte green, byte blue)
      {
        R = red;
        G = green;
        B = blue;
      }

      /// <summary>
      /// Gets wrapped color red component
      /// </summary>
      public byte R { get; }

      /// <summary>
      /// Gets wrapped color green component
      /// </summary>
      public byte G { get; }

      /// <summary>
      /// Gets wrapped color blue component
      /// </summary>
      public byte B { get; }

      /// <summary>
      /// Converts wrapped color to <see cref="System.Windows.Media.Color"/>
      /// </summary>
      /// <returns>Wrapped color as <see cref="System.Windows.Media.Color"/></returns>
      public System.Windows.Media.Color GetMediaColor()
      {
        return System.Windows.Media.Color.FromRgb(R, G, B);
      }

      /// <summary>
      /// Converts wrapped color to <see cref="System.Drawing.Color"/>
      /// </summary>
      /// <returns>Wrapped color as <see cref="System.Drawing.Color"/></returns>
      public System.Drawing.Color GetDrawingColor()
      {
        return System.Drawing.Color.FromArgb(R, G, B);
      }
    }

    /// <summary>
    /// Creates color with corrected hue.
    /// </summary>
    /// <param name="hue">The hue</param>
    /// <param name="saturation">The saturation</param>
    /// <param name="luminiscence">The luminiscence</param>
    /// <returns><see cref="ColorWrapper"/></returns>
    internal static ColorWrapper GetColorFromHSL(double hue, double saturation, double luminiscence)
    {
      // Saturation and luminiscence are clamped to 0..1, but hue is not, so it is expected in
      // 0..1.
      saturation = Math.Max(0, Math.Min(1, saturation));
      luminiscence = Math.Max(0, Math.Min(1, luminiscence));

      double red = luminiscence;
      double green = luminiscence;
      double blue = luminiscence;

      double max = luminiscence <= 0.5 ? luminiscence * (1.0 + saturation) : (luminiscence + saturation - (luminiscence * saturation));
      // max is 0 only when luminiscence is 0, and black is then returned; with saturation 0, max
      // equals min and every channel ends up grey.
      if (max > 0)
      {
        double min = luminiscence + luminiscence - max;
        double sextant = (max - min) / max;
        hue *= 6.0;
        // A hue of 1.0 or more gives an index of 6 or more and falls to default, so a grey of the
        // luminiscence value is returned.
        int sextantIndex = (int)hue;
        double fract = hue - sextantIndex;
        double vSextantIndex = max * sextant * fract;
        double mid1 = min + vSextantIndex;
        double mid2 = max - vSextantIndex;

        switch (sextantIndex)
        {
          case 0:
            red = max;
            green = mid1;
            blue = min;
            break;
          case 1:
            red = mid2;
            green = max;
            blue = min;
            break;
          case 2:
            red = min;
            green = max;
            blue = mid1;
            break;
          case 3:
            red = min;
            green = mid2;
            blue = max;
            break;
          case 4:
            red = mid1;
            green = min;
            blue = max;
            break;
          case 5:
            red = max;
            green = min;
            blue = mid2;
            break;
          default:
            break;
        }
      }
      // Convert.ToByte rounds to the nearest value, for example 0.5 × 255 = 127.5 becomes 128.
      return new ColorWrapper(
        Convert.ToByte(red * 255),
        Convert.ToByte(green * 255),
        Convert.ToByte(blue * 255));
    }

    /// <summary>
    /// Converts <see cref="ColorWrapper"/> to hue, saturation and luminiscence components
    /// </summary>
    /// <param name="color">The <see cref="ColorWrapper"/> to convert</param>
    /// <param name="hue">Returns hue component</param>
    /// <param name="saturation">Returns saturation component</param>
    /// <param name="luminiscence">Returns luminiscence component</param>
    internal static void GetHSLFromColor(ColorWrapper color, out double hue, out double saturation, out double luminiscence)
    {
      double r = color.R / 255.0;
      double g = color.G / 255.0;
      double b = color.B / 255.0;
      hue = 0.0;
      saturation = 0.0;
      double max = Math.Max(r, g);
      max = Math.Max(max, b);
      double min = Math.Min(r, g);
      min = Math.Min(min, b);
      luminiscence = (min + max) / 2.0;

      // Black stops here with hue and saturation both 0.
      if (luminiscence <= 0)
      {
        return;
      }

      double delta = max - min;
      saturation = delta;

      // Greys have no chroma; they keep hue and saturation at 0 and also avoid dividing by a zero
      // delta below.
      if (saturation <= 0)
      {
        return;
      }

      // Example: r = 1, g = b = 0 gives luminiscence 0.5 and delta 1, so saturation is 1 / (1 + 0)
      // = 1.
      saturation /= luminiscence <= 0.5 ? (max + min) : (2.0 - max - min);

      double colorRed = (max - r) / delta;
      double colorGreen = (max - g) / delta;
      double colorBlue = (max - b) / delta;

      if (r == max)
      {
        // Hue is worked out in sixths first; pure red gives 5 + 1 = 6, which wraps to 0, the same
        // hue.
        hue = g == min ? (5.0 + colorBlue) % 6.0 : 1.0 - colorGreen;
      }
      else if (g == max)
      {
        hue = b == min ? 1.0 + colorRed : 3.0 - colorBlue;
      }
      else
      {
        hue = r == min ? 3.0 + colorGreen : 5.0 - colorRed;
      }

      hue /= 6.0;
    }
  }
}
