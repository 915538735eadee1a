// Stand-in for DevExpress Utils image collections (not the real library): plain .NET written from what this project calls.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace DevExpress.Utils
{
    /// <summary>Images of a collection, also reachable by key.</summary>
    public class ImageCollectionImages : List<Image>
    {
        readonly List<string> keys = new List<string>();
        public new int Add(Image image) { base.Add(image); keys.Add(""); return Count - 1; }
        public void Add(Image image, string key) { base.Add(image); keys.Add(key ?? ""); }
        public void AddImage(Image image) => Add(image);
        public void AddImage(Image image, string key) => Add(image, key);
        public void SetKeyName(int index, string key) { while (keys.Count < Count) keys.Add(""); keys[index] = key; }
        public Image this[string key] { get { int i = keys.IndexOf(key); return i >= 0 && i < Count ? this[i] : null; } }
        public IList<string> Keys => keys;
        public new void Clear() { base.Clear(); keys.Clear(); }
    }

    /// <summary>Holder for designer image streams: the images that a designer's resources (binary-serialized) give a collection.</summary>
    [Serializable]
    public class ImageCollectionStreamer
    {
        public ImageCollectionStreamer(params Image[] images) { Images = images; }
        public Image[] Images { get; }
    }

    /// <summary>A list of images of one size, used by menus, bars and editors.</summary>
    public class ImageCollection : Component, ISupportInitialize
    {
        public ImageCollection() { }
        public ImageCollection(IContainer container) : this() { container?.Add(this); }
        public ImageCollection(bool useLargeImages) : this() { }
        public ImageCollectionImages Images { get; } = new ImageCollectionImages();
        public Size ImageSize { get; set; } = new Size(16, 16);
        public Color TransparentColor { get; set; }
        ImageCollectionStreamer imageStream;
        /// <summary>The designer's images: setting it adds them to the collection.</summary>
        public ImageCollectionStreamer ImageStream
        {
            get => imageStream;
            set { imageStream = value; if (value != null) foreach (Image image in value.Images) Images.Add(image); }
        }
        public int Count => Images.Count;
        public event EventHandler Changed;

        public void AddImage(Image image) { Images.Add(image); Changed?.Invoke(this, EventArgs.Empty); }
        public void AddImage(Image image, string key) { Images.Add(image, key); Changed?.Invoke(this, EventArgs.Empty); }
        public void Clear() => Images.Clear();
        public void BeginInit() { }
        public void EndInit() { }

        /// <summary>The image at the index of an image list, a collection or a plain list; null when out of range.</summary>
        public static Image GetImageListImage(object images, int index)
        {
            if (index < 0) return null;
            switch (images)
            {
                case ImageCollection c: return index < c.Images.Count ? c.Images[index] : null;
                case System.Windows.Forms.ImageList l: return index < l.Images.Count ? l.Images[index] : null;
                case IList<Image> list: return index < list.Count ? list[index] : null;
            }
            return null;
        }
    }
}
