/*
 * Loads icons, PNG bitmaps, SVG graphics and WAV sounds embedded as manifest resources in the
 * executing assembly, preferring a skin-specific variant (a "_<SubFolder>" folder) over the common
 * one where both paths are tried. The singleton's constructor preloads icons into a static
 * dictionary; GetIcon then hands out clones, and GetIconAsBitmap resizes them to DPI-scaled sizes.
 * SVG bitmaps are loaded lazily per icon set and cached under a lock. PurgeIconsCache empties both
 * caches and preloads icons again.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Reflection;
using DevExpress.Skins;
using DevExpress.Utils.Svg;
using jalsaRen.Core;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Resources
{
    public class ResourceManager
    {
        private const int DEFAULT_DPI_VALUE = 96;
        private const string SCALABLE_VECTOR_GRAPHICS_SUB_FOLDER = "ScalableVectorGraphics";

        private static readonly Dictionary<ScalableGraphicIconsSet, Dictionary<string, SvgBitmap>> _scalableBitmaps =
            new Dictionary<ScalableGraphicIconsSet, Dictionary<string, SvgBitmap>>();

        /// <summary>
        /// Keyed by short name, the second-to-last dot token:
        /// "jalsaRen.Resources.Icons._2013.Mail.ico" is stored as "Mail".
        /// </summary>
        private static readonly Dictionary<string, Icon> _icons = new Dictionary<string, Icon>();

        /// <summary>
        /// Computed once, when the type is initialised; a scale of 1.25 gives 120 and 1.5 gives
        /// 144.
        /// </summary>
        private static readonly int _currentDpiValue =
            System.Convert.ToInt32(DEFAULT_DPI_VALUE * DpiProvider.Default.DpiScaleFactor);

        private ResourceManager()
        {
            CacheIconsAndBitmaps();
            // Adds an empty inner dictionary for every enum value so that later
            // _scalableBitmaps[iconsSet] lookups cannot hit a missing key.
            foreach (ScalableGraphicIconsSet value in System.Enum.GetValues(typeof(ScalableGraphicIconsSet)))
                if (!_scalableBitmaps.ContainsKey(value))
                    _scalableBitmaps.Add(value, new Dictionary<string, SvgBitmap>());
        }

        /// <summary>
        /// Static initialisers run in text order, so this must stay below the dictionaries and the
        /// DPI field; otherwise the constructor would see them as null.
        /// </summary>
        public static ResourceManager Instance { get; } = new ResourceManager();

        /// <summary>
        /// Remove the cache and reload icons and bitmap
        /// </summary>
        public void PurgeIconsCache()
        {
            _icons.Clear();
            // Only the inner dictionaries are cleared, never removed, so the per-set keys added by
            // the constructor stay valid.
            foreach (var bitmaps in _scalableBitmaps.Values)
                bitmaps.Clear();

            //Reload all icons from the resource file
            CacheIconsAndBitmaps();
        }

        private static void CacheIconsAndBitmaps()
        {
            // In a 32-bit process nothing is preloaded, and GetIcon reads the stream on every call
            // instead.
            if (Utility.Is32Bit()) return;

            CacheIcons(GetResourceNames(Assembly.GetExecutingAssembly().GetManifestResourceNames(),
                "Icons"));
        }

        public static Icon GetModuleIcon(string folderName)
        {
            if (string.IsNullOrEmpty(folderName))
                throw new System.ArgumentNullException(nameof(folderName));

            return Instance.GetIcon(folderName);
        }

        public static Bitmap GetModuleRelationImage(string folderName, bool isNew)
        {
            // Always asks for the 16-pixel size, which GetIconAsBitmap may scale up for DPI.
            return Instance.GetIconAsBitmap(GetModuleRelationImageSourceName(folderName, isNew), IconSizes.Size16);
        }

        public static string GetModuleRelationImageSourceName(string folderName, bool isNew)
        {
            if (string.IsNullOrEmpty(folderName))
                throw new System.ArgumentNullException(nameof(folderName));

            // For example "Contacts" with isNew true gives "NewContacts" when the major version is
            // 14, but stays "Contacts" at 16.
            return isNew && OfficeUtils.OfficeMajorVersion < 15 ? $"New{folderName}" : folderName;
        }

        private static bool IsIconScaleable => OfficeUtils.OfficeMajorVersion >= 15;

        private static string SubFolder
        {
            get
            {
                // SubFolder is evaluated at each use, so later lookups follow a skin change, while
                // icons already cached keep the folder chosen when they were loaded.
                switch (OfficeUtils.CurrentOfficeSkinVersion)
                {
                    case OfficeSkinVersion.Office2010:
                        return "2010";
                    case OfficeSkinVersion.Office2013:
                    case OfficeSkinVersion.Office2016:
                        return "2013";
                    case OfficeSkinVersion.Office2019:
                        // Uses the "2019_BlackTheme" folder only when the theme value is 4.
                        return OfficeUtils.GetOfficeTheme(OfficeVersionType.Office2016) == 4 ? "2019_BlackTheme" : "2019";
                    default:
                        // Any other skin version throws, and the message names the current version
                        // type.
                        throw new System.InvalidOperationException(
                            System.Enum.GetName(typeof(OfficeVersionType), OfficeUtils.OfficeVersionType) ?? "");
                }
            }
        }

        public Bitmap GetBitmap(string name)
        {
            if (string.IsNullOrEmpty(name))
                throw new System.ArgumentException("'name' cannot be null or empty.", nameof(name));

            // With name "Logo" and SubFolder "2013", "jalsaRen.Resources.Bitmaps._2013.Logo.png"
            // is tried before "jalsaRen.Resources.Bitmaps.Logo.png".
            var stream = Assembly.GetExecutingAssembly()
                             .GetManifestResourceStream($"jalsaRen.Resources.Bitmaps._{SubFolder}.{name}.png") ??
                         Assembly.GetExecutingAssembly().GetManifestResourceStream($"jalsaRen.Resources.Bitmaps.{name}.png");

            if (stream == null)
                throw new System.InvalidOperationException($"Bitmap with name '{name}' was not found in resources");

            return new Bitmap(stream);
        }

        public Bitmap GetBitmapForCurrentDpi(string name)
        {
            return GetBitmap(GetBitmapName(name, _currentDpiValue));
        }

        private string GetBitmapName(string baseName, int dpiValue)
        {
            // 96 to 119 keeps the base name and 120 to 143 adds "_120DPI"; every other value, such
            // as 144 or 192, adds "_144DPI".
            if (dpiValue >= DEFAULT_DPI_VALUE && dpiValue < 120)
                return baseName;
            if (dpiValue >= 120 && dpiValue < 144)
                return $"{baseName}_120DPI";
            return $"{baseName}_144DPI";
        }

        /// <summary>
        /// Get Icon As Bitmap from Icon name
        /// </summary>
        /// <param name="name">Name without extension of the Icon(.ico)</param>
        /// <param name="iconSize">Size of the Icon</param>
        /// <returns>Bitmap of the Icon</returns>
        public Bitmap GetIconAsBitmap(string name, IconSizes iconSize)
        {
            // When the icon was cached, GetIcon returns a clone, so building new Icon objects from
            // it below leaves the cached one alone.
            var icon = GetIcon(name);
            // Scaled size for End User Icon Size option
            // Ref STORY #19821
            var scaledSize = (int)(IsIconScaleable
                ? (IconSizes)System.Convert.ToInt32((int)iconSize * DpiProvider.Default.DpiScaleFactor)
                : iconSize);

            // With the 2019 skin at 125, 150 or 175 percent, Size16 requests the 16-pixel frame
            // and Size32 the 64-pixel frame; the bitmap is then redrawn below. At 150 percent,
            // Size32 draws the 64 frame down to 48.
            if (OfficeUtils.CurrentOfficeSkinVersion == OfficeSkinVersion.Office2019)
                switch (System.Convert.ToInt32(DpiProvider.Default.DpiScaleFactor * 100))
                {
                    case 125:
                    case 150:
                    case 175:
                    {
                        if (iconSize == IconSizes.Size16 || iconSize == IconSizes.Size32)
                            switch (iconSize)
                            {
                                case IconSizes.Size16:
                                    icon = new Icon(icon, 16, 16);
                                    break;
                                case IconSizes.Size32:
                                    icon = new Icon(icon, 64, 64);
                                    break;
                            }
                        else
                            icon = new Icon(icon, scaledSize, scaledSize);
                        break;
                    }
                    default:
                        icon = new Icon(icon, scaledSize, scaledSize);
                        break;
                }
            else
                icon = new Icon(GetIcon(name), scaledSize, scaledSize);

            var bitmap = icon.ToBitmap();
            {
                // If the chosen frame already has the scaled width, the bitmap is returned
                // unchanged; otherwise it is redrawn.
                if (icon.Width == scaledSize)
                    return bitmap;

                if (IsIconScaleable)
                    return ResizeImage(bitmap, scaledSize, scaledSize);
                return ResizeImage(bitmap, (int)iconSize, (int)iconSize);
            }
        }

        public Icon GetIcon(string name)
        {
            if (string.IsNullOrEmpty(name))
                throw new System.ArgumentException($"'{nameof(name)}' cannot be null or empty.", nameof(name));

            // A clone is returned so that callers may dispose their copy without disposing the
            // cached icon.
            if (_icons.TryGetValue(name, out var icon))
                return (Icon)icon.Clone();

            // When not 32-bit, every icon was preloaded, so a cache miss means the icon does not
            // exist; in a 32-bit process it is read from the stream and not cached.
            if (!Utility.Is32Bit())
                throw new System.InvalidOperationException($"Icon with name '{name}' was not found in resources");

            {
                var stream = Assembly.GetExecutingAssembly()
                                 .GetManifestResourceStream($"jalsaRen.Resources.Icons._{SubFolder}.{name}.ico") ??
                             Assembly.GetExecutingAssembly()
                                 .GetManifestResourceStream($"jalsaRen.Resources.Icons.{name}.ico");

                if (stream == null)
                    throw new System.InvalidOperationException($"Icon with name '{name}' was not found in resources");

                return new Icon(stream);
            }
        }

        public Bitmap GetScalableImageAsBitmap(ScalableGraphicIconsSet iconsSet, string resourceName,
            IconSizes resourceSize)
        {
            // For example "Save" with Size16 becomes "Save@16", the file name searched for.
            resourceName = $"{resourceName}@{(int)resourceSize}";
            var result = GetScalableBitmapFromCache(iconsSet, resourceName);

            // Render's output is wrapped in a new Bitmap owned by the caller; the SvgBitmap stays
            // cached.
            return new Bitmap(result.Render());
        }

        public SvgBitmap GetScalableBitmap(string resourceName, IconSizes? resourceSize = null)
        {
            if (string.IsNullOrEmpty(resourceName))
                throw new System.ArgumentNullException(nameof(resourceName));

            if (resourceSize != null)
                resourceName = $"{resourceName}@{(int)resourceSize}";

            return GetScalableBitmapFromCache(ScalableGraphicIconsSet.OutlookInspired, resourceName);
        }

        public SvgBitmap GetFluentUIScalableBitmap(string resourceName)
        {
            if (string.IsNullOrEmpty(resourceName))
                throw new System.ArgumentNullException(nameof(resourceName));

            return GetScalableBitmapFromCache(ScalableGraphicIconsSet.FluentUI, resourceName);
        }

        private SvgBitmap GetScalableBitmapFromCache(ScalableGraphicIconsSet iconsSet, string resourceName)
        {
            // Splash images skip the set and the cache; they are read again on each call, from the
            // SVG root folder or its skin folder.
            if (resourceName == "SplashDev" || resourceName == "SplashFree" || resourceName == "SplashPremium" ||
                resourceName == "SplashTrial") return GetScalableBitmap(SCALABLE_VECTOR_GRAPHICS_SUB_FOLDER, resourceName);

            // Double-checked: the unlocked test avoids locking on hits, and the second test inside
            // the lock stops two threads from both calling Add, which throws on a duplicate key.
            if (!_scalableBitmaps[iconsSet].ContainsKey(resourceName))
                lock (_scalableBitmaps)
                {
                    if (!_scalableBitmaps[iconsSet].ContainsKey(resourceName))
                    {
                        // OutlookInspired reads from the SVG root with a skin-folder fallback;
                        // other sets read only from a folder named after the enum value, e.g.
                        // "ScalableVectorGraphics.FluentUI.<name>.svg".
                        string subFolder = iconsSet == ScalableGraphicIconsSet.OutlookInspired ? null : $"{iconsSet}";
                        var bitmap =
                            GetScalableBitmap(SCALABLE_VECTOR_GRAPHICS_SUB_FOLDER, resourceName, subFolder);
                        _scalableBitmaps[iconsSet].Add(resourceName, bitmap);
                    }
                }

            return _scalableBitmaps[iconsSet][resourceName];
        }

        public SvgBitmap GetChangeLogIcon(string resourceName)
        {
            if (string.IsNullOrEmpty(resourceName))
                throw new System.ArgumentNullException(nameof(resourceName));

            // Not cached; each call reads from the ChangeLogIcons folder or its skin folder.
            return GetScalableBitmap("ChangeLogIcons", resourceName);
        }

        public Stream GetSound(string name)
        {
            // The name is not checked; when no such resource exists the result is null, and the
            // caller owns the returned stream.
            return Assembly.GetExecutingAssembly().GetManifestResourceStream($"jalsaRen.Resources.Sounds.{name}.wav");
        }

        public Bitmap ResizeImage(Bitmap image, int width, int height)
        {
            var result = new Bitmap(width, height);
            result.SetResolution(image.HorizontalResolution, image.VerticalResolution);

            using (var graphics = Graphics.FromImage(result))
            {
                // SourceCopy writes the source pixels, alpha included, instead of blending them
                // onto the blank target.
                graphics.CompositingMode = CompositingMode.SourceCopy;
                graphics.CompositingQuality = CompositingQuality.HighQuality;
                graphics.InterpolationMode = InterpolationMode.HighQualityBicubic;
                graphics.SmoothingMode = SmoothingMode.HighQuality;
                graphics.PixelOffsetMode = PixelOffsetMode.HighQuality;

                using (var wrapMode = new ImageAttributes())
                {
                    // Tiling with flipped copies keeps bicubic sampling at the borders from
                    // pulling in transparent pixels and fading the edges.
                    wrapMode.SetWrapMode(WrapMode.TileFlipXY);
                    graphics.DrawImage(image, new Rectangle(0, 0, width, height), 0, 0, image.Width, image.Height,
                        GraphicsUnit.Pixel, wrapMode);
                }
            }

            return result;
        }

        private static void CacheIcons(string[] iconNames)
        {
            // Only the current skin's folder and the common folder are passed in, so an icon
            // present in both folders has the same short name and throws below.
            foreach (var iconName in iconNames)
            {
                var stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(iconName);
                var shortName = GetResourceShortName(iconName);

                if (_icons.ContainsKey(shortName))
                    throw new System.InvalidOperationException(
                        $"There are more than one resource named '{shortName}'");

                _icons.Add(shortName, new Icon(stream));
            }
        }

        private static string[] GetResourceNames(string[] resourceNames, string folder)
        {
            var list = new List<string>();

            // With folder "Icons" and SubFolder "2013", ".Icons._2013.Mail.ico" matches here,
            // ".Icons.Mail.ico" matches the second query, and ".Icons._2010.Mail.ico" matches
            // neither.
            var icons = resourceNames.Where(x => x.IndexOf($".{folder}._{SubFolder}.") > -1).ToArray();

            if (!icons.IsEmpty())
                list.AddRange(icons);

            // Excluding ".Icons._" leaves out every skin folder, so only the common folder is
            // added.
            icons = resourceNames.Where(x => x.IndexOf($".{folder}.") > -1 && x.IndexOf($".{folder}._") == -1)
                .ToArray();

            if (!icons.IsEmpty())
                list.AddRange(icons);

            return list.ToArray();
        }

        private static string GetResourceShortName(string resourceName)
        {
            var tokens = resourceName.Split('.');

            if (tokens.IsEmpty())
                throw new InvalidDataException("Invalid resource name");

            // The last token is the extension, so the one before it is the file name.
            return tokens[tokens.Length - 2];
        }

        private SvgBitmap GetScalableBitmap(string directory, string resourceName, string subFolder = null)
        {
            var assembly = Assembly.GetExecutingAssembly();

            //gets here scalable bitmaps from folders with scale for a current iheme
            Stream stream;
            // When a set subfolder is given, only that path is tried; otherwise the root is tried
            // before the skin folder.
            if (!string.IsNullOrEmpty(subFolder))
            {
                stream = assembly.GetManifestResourceStream($"jalsaRen.Resources.{directory}.{subFolder}.{resourceName}.svg");
            }
            else
            {
                stream = assembly.GetManifestResourceStream($"jalsaRen.Resources.{directory}.{resourceName}.svg") ??
                    assembly.GetManifestResourceStream($"jalsaRen.Resources.{directory}._{SubFolder}.{resourceName}.svg");
            }

            // The stream is disposed after parsing; a null stream is allowed in using and is
            // reported by the throw below.
            using (stream)
            {
                if (stream == null)
                    throw new System.InvalidOperationException($"Scalable bitmap with name '{resourceName}' was not found in resources");

                return SvgBitmap.FromStream(stream);
            }
        }
    }
}
