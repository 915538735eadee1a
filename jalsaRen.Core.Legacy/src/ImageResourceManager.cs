/*
 * Caches images read from assembly manifest resources, keyed by resource name, under a lock on the
 * cache dictionary. CacheResourceImages preloads each matching image of a namespace through
 * LoadImageFromResources, which returns the cached image or reads and stores it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace jalsaRen.Core
{
    public static class ImageResourceManager
    {
        private static readonly Dictionary<string, System.Drawing.Image> _imageCache = new Dictionary<string, System.Drawing.Image>(20);
        private static List<string> _imageFormats = new List<string>() {".jpg", ".ico", ".bmp", ".png"};

        public static System.Drawing.Image LoadImageFromResources(Assembly assembly, string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }

            // Reads of the Dictionary are taken under the same lock as writes on other threads.
            lock (_imageCache)
            {
                if (_imageCache.TryGetValue(name, out System.Drawing.Image image))
                {
                    return image;
                }
            }

            // The name is checked again because another thread may have stored it between the two
            // locks.
            lock (_imageCache)
            {
                if (!_imageCache.ContainsKey(name))
                {
                    // The key is the name alone, so a later call for the same name from another
                    // assembly gets the image cached first.
                    Stream stream = assembly.GetManifestResourceStream(name);
                    if (stream == null)
                    {
                        throw new NullReferenceException("Cannot find the following image in resources: " + name);
                    }

                    _imageCache.Add(name, System.Drawing.Image.FromStream(stream));
                }

                return _imageCache[name];
            }            
        }

        public static void CacheResourceImages(Assembly assembly, string nameSpace)
        {
            lock (_imageCache)
            {
                // Extensions match the list case-sensitively, e.g. "logo.PNG" is skipped; the lock
                // taken again inside LoadImageFromResources is re-entered by the same thread,
                // which Monitor allows.
                foreach (string image in Array.FindAll(assembly.GetManifestResourceNames(), image => image.StartsWith(nameSpace) && _imageFormats.Contains(Path.GetExtension(image))))
                {
                    LoadImageFromResources(assembly, image);
                }
            }
        }
    }
}
