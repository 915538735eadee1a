// Stand-in for DevExpress Utils.Serializing (not the real library): plain .NET written from what this project calls.
// Layouts are saved as a tree of named properties (those marked [XtraSerializableProperty]) and written to/read from XML.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using DevExpress.Utils.Serializing.Helpers;

namespace DevExpress.Utils.Serializing
{
    public enum XtraSerializationVisibility { Hidden, Visible, Content, Collection, Reference, SimpleCollection, NameCollection }
    [Flags] public enum XtraSerializationFlags { None = 0, DefaultValue = 1, UseAssign = 2, DeserializeCollectionItemBeforeCallSetIndex = 4, Cached = 8, SuppressDefaultValue = 16, LoadingCollection = 32 }

    [AttributeUsage(AttributeTargets.Property)]
    public class XtraSerializableProperty : Attribute
    {
        public XtraSerializableProperty() : this(XtraSerializationVisibility.Visible) { }
        public XtraSerializableProperty(XtraSerializationVisibility visibility) { Visibility = visibility; }
        public XtraSerializableProperty(XtraSerializationVisibility visibility, bool useCreateItem) : this(visibility) { UseCreateItem = useCreateItem; }
        public XtraSerializableProperty(XtraSerializationVisibility visibility, bool useCreateItem, bool useFindItem) : this(visibility, useCreateItem) { UseFindItem = useFindItem; }
        public XtraSerializableProperty(XtraSerializationVisibility visibility, bool useCreateItem, bool useFindItem, bool clearCollection) : this(visibility, useCreateItem, useFindItem) { ClearCollection = clearCollection; }
        public XtraSerializableProperty(XtraSerializationVisibility visibility, XtraSerializationFlags flags) : this(visibility) { Flags = flags; }
        public XtraSerializableProperty(int order) : this() { Order = order; }
        public XtraSerializableProperty(XtraSerializationVisibility visibility, int order) : this(visibility) { Order = order; }
        public XtraSerializationVisibility Visibility { get; }
        public bool UseCreateItem { get; }
        public bool UseFindItem { get; }
        public bool ClearCollection { get; }
        public XtraSerializationFlags Flags { get; }
        public int Order { get; }
        public bool SerializeCollection => Visibility == XtraSerializationVisibility.Collection;
    }
    [AttributeUsage(AttributeTargets.Property)]
    public class XtraSerializablePropertyId : Attribute { public XtraSerializablePropertyId(int id) { Id = id; } public int Id { get; } }

    public class XtraItemEventArgs : EventArgs
    {
        public XtraItemEventArgs(object owner, object collection, XtraPropertyInfo item) : this(owner, collection, item, null) { }
        public XtraItemEventArgs(object owner, object collection, XtraPropertyInfo item, OptionsLayoutBase options) { Owner = owner; Collection = collection; Item = item; Options = options; }
        public object Owner { get; }
        public object Collection { get; }
        public XtraPropertyInfo Item { get; }
        public OptionsLayoutBase Options { get; }
        public object RootObject { get; set; }
        public int Index { get; set; }
    }

    public class XtraObjectInfo
    {
        public XtraObjectInfo(string name, object instance) { Name = name; Instance = instance; }
        public string Name { get; }
        public object Instance { get; }
    }

    public abstract class XtraSerializer
    {
        protected virtual SerializeHelper CreateSerializeHelper(object rootObj, bool useRootObj) => useRootObj ? new SerializeHelper(rootObj) : new SerializeHelper();
        protected virtual DeserializeHelper CreateDeserializeHelper(object rootObj, bool useRootObj) => useRootObj ? new DeserializeHelper(rootObj) : new DeserializeHelper();
        protected abstract bool Serialize(string path, IXtraPropertyCollection props, string appName);
        protected abstract bool Serialize(Stream stream, IXtraPropertyCollection props, string appName);
        protected abstract IXtraPropertyCollection Deserialize(string path, string appName, IList objects);
        protected abstract IXtraPropertyCollection Deserialize(Stream stream, string appName, IList objects);

        public bool SerializeObject(object obj, string path, string appName) => SerializeObject(obj, path, appName, null);
        public bool SerializeObject(object obj, string path, string appName, OptionsLayoutBase options) => Serialize(path, CreateSerializeHelper(obj, true).SerializeObject(obj, options), appName);
        public bool SerializeObject(object obj, Stream stream, string appName) => SerializeObject(obj, stream, appName, null);
        public bool SerializeObject(object obj, Stream stream, string appName, OptionsLayoutBase options) => Serialize(stream, CreateSerializeHelper(obj, true).SerializeObject(obj, options), appName);
        public void DeserializeObject(object obj, string path, string appName) => DeserializeObject(obj, path, appName, null);
        public void DeserializeObject(object obj, string path, string appName, OptionsLayoutBase options) => DeserializeObject(obj, Deserialize(path, appName, new[] { obj }), options);
        public void DeserializeObject(object obj, Stream stream, string appName) => DeserializeObject(obj, stream, appName, null);
        public void DeserializeObject(object obj, Stream stream, string appName, OptionsLayoutBase options) => DeserializeObject(obj, Deserialize(stream, appName, new[] { obj }), options);
        protected virtual void DeserializeObject(object obj, IXtraPropertyCollection store, OptionsLayoutBase options)
        {
            if (store == null) return;
            var helper = CreateDeserializeHelper(obj, true);
            helper.DeserializeObject(obj, store, options);
            helper.AfterDeserializeRootObject();
        }
    }

    /// <summary>Writes and reads the property tree as XML.</summary>
    public class XmlXtraSerializer : XtraSerializer
    {
        public XmlXtraSerializer() { }
        /// <summary>A serializer that also accepts layouts saved under another application name.</summary>
        protected XmlXtraSerializer(string alternativeAppName) { AlternativeAppNameValue = alternativeAppName; }
        protected string AlternativeAppNameValue { get; }
        protected override bool Serialize(string path, IXtraPropertyCollection props, string appName)
        {
            using (var fs = File.Create(path)) return SerializeCore(fs, props, appName);
        }
        protected override bool Serialize(Stream stream, IXtraPropertyCollection props, string appName) => SerializeCore(stream, props, appName);
        protected virtual bool SerializeCore(Stream stream, IXtraPropertyCollection props, string appName)
        {
            var root = new XElement("XtraSerializer", new XAttribute("version", "1.0"), new XAttribute("application", appName ?? ""));
            foreach (XtraPropertyInfo p in props) root.Add(ToXml(p));
            new XDocument(root).Save(new NonClosingStream(stream));
            return true;
        }
        protected override IXtraPropertyCollection Deserialize(string path, string appName, IList objects)
        {
            if (!File.Exists(path)) return null;
            using (var fs = File.OpenRead(path)) return DeserializeCore(fs, appName, objects);
        }
        protected override IXtraPropertyCollection Deserialize(Stream stream, string appName, IList objects) => DeserializeCore(stream, appName, objects);
        protected virtual System.Xml.XmlReader CreateReader(Stream stream) => System.Xml.XmlReader.Create(stream, new System.Xml.XmlReaderSettings { IgnoreWhitespace = true });
        /// <summary>
        /// The application attribute written by SerializeCore is never compared with appName here,
        /// and AlternativeAppNameValue is never read, so any layout is accepted. DevExpress
        /// compares the saved application name with the one it is asked for.
        /// </summary>
        protected virtual IXtraPropertyCollection DeserializeCore(Stream stream, string appName, IList objects)
        {
            var doc = XDocument.Load(stream);
            var result = new XtraPropertyInfoCollection();
            foreach (var e in doc.Root.Elements("property")) result.Add(FromXml(e));
            return result;
        }
        static XElement ToXml(XtraPropertyInfo p)
        {
            var e = new XElement("property", new XAttribute("name", p.Name ?? ""));
            if (p.IsKey) e.Add(new XAttribute("iskey", "true"));
            if (p.HasChildren) { e.Add(new XAttribute("value", Convert.ToString(p.Value, CultureInfo.InvariantCulture) ?? "")); foreach (var c in p.ChildProperties) e.Add(ToXml(c)); }
            else if (p.Value == null) e.Add(new XAttribute("isnull", "true"));
            else { if (p.PropertyType != null && p.PropertyType != typeof(string)) e.Add(new XAttribute("type", p.PropertyType.FullName)); e.Value = ValueText(p.Value); }
            return e;
        }
        internal static string ValueText(object v)
        {
            if (v is string s) return s;
            var conv = TypeDescriptor.GetConverter(v);
            return conv != null && conv.CanConvertTo(typeof(string)) ? conv.ConvertToInvariantString(v) : Convert.ToString(v, CultureInfo.InvariantCulture);
        }
        static XtraPropertyInfo FromXml(XElement e)
        {
            var p = new XtraPropertyInfo((string)e.Attribute("name")) { IsKey = (string)e.Attribute("iskey") == "true" };
            var children = e.Elements("property").ToList();
            if (children.Count > 0 || p.IsKey) { p.Value = (string)e.Attribute("value"); foreach (var c in children) p.ChildProperties.Add(FromXml(c)); }
            else if ((string)e.Attribute("isnull") == "true") p.Value = null;
            else { p.Value = e.Value; var t = (string)e.Attribute("type"); if (t != null) p.PropertyType = Type.GetType(t) ?? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(t)).FirstOrDefault(x => x != null); }
            return p;
        }

        /// <summary>Lets XDocument write into a caller's stream without closing it.</summary>
        class NonClosingStream : Stream
        {
            readonly Stream inner;
            public NonClosingStream(Stream inner) { this.inner = inner; }
            public override bool CanRead => false; public override bool CanSeek => false; public override bool CanWrite => true;
            public override long Length => inner.Length; public override long Position { get => inner.Position; set => inner.Position = value; }
            public override void Flush() => inner.Flush();
            public override int Read(byte[] buffer, int offset, int count) => throw new NotSupportedException();
            public override long Seek(long offset, SeekOrigin origin) => throw new NotSupportedException();
            public override void SetLength(long value) => throw new NotSupportedException();
            public override void Write(byte[] buffer, int offset, int count) => inner.Write(buffer, offset, count);
            protected override void Dispose(bool disposing) => inner.Flush();
        }
    }

    /// <summary>Writes and reads the property tree in the registry (as the XML text under a value).</summary>
    public class RegistryXtraSerializer : XmlXtraSerializer
    {
        protected override bool Serialize(string path, IXtraPropertyCollection props, string appName)
        {
            using (var ms = new MemoryStream())
            {
                SerializeCore(ms, props, appName);
                using (var key = Microsoft.Win32.Registry.CurrentUser.CreateSubKey(RegistryPath(path)))
                    key.SetValue(appName ?? "Layout", System.Text.Encoding.UTF8.GetString(ms.ToArray()));
            }
            return true;
        }
        protected override IXtraPropertyCollection Deserialize(string path, string appName, IList objects)
        {
            using (var key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(RegistryPath(path)))
            {
                var text = key?.GetValue(appName ?? "Layout") as string;
                if (string.IsNullOrEmpty(text)) return null;
                using (var ms = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(text))) return DeserializeCore(ms, appName, objects);
            }
        }
        static string RegistryPath(string path) => path.StartsWith("HKEY_CURRENT_USER\\", StringComparison.OrdinalIgnoreCase) ? path.Substring(18) : path;
    }
}

namespace DevExpress.Utils.Serializing.Helpers
{
    public interface IXtraPropertyCollection : ICollection
    {
        XtraPropertyInfo this[string name] { get; }
        bool IsSinglePass { get; }
    }

    /// <summary>One saved property: a value or child properties.</summary>
    public class XtraPropertyInfo
    {
        public XtraPropertyInfo() { }
        public XtraPropertyInfo(string name) { Name = name; }
        public XtraPropertyInfo(string name, Type propertyType, object value) { Name = name; PropertyType = propertyType; Value = value; }
        public XtraPropertyInfo(string name, Type propertyType, object value, bool isKey) : this(name, propertyType, value) { IsKey = isKey; }
        public string Name { get; set; }
        public Type PropertyType { get; set; }
        public object Value { get; set; }
        public bool IsKey { get; set; }
        public bool IsNull => Value == null;
        public XtraPropertyInfoCollection ChildProperties { get; } = new XtraPropertyInfoCollection();
        public bool HasChildren => ChildProperties.Count > 0;
        public override string ToString() => Name + "=" + Value;
    }

    public class XtraPropertyInfoCollection : List<XtraPropertyInfo>, IXtraPropertyCollection
    {
        public XtraPropertyInfo this[string name] => this.FirstOrDefault(p => p.Name == name);
        public bool IsSinglePass => false;
        public void AddRange(IXtraPropertyCollection items) { foreach (XtraPropertyInfo i in items) Add(i); }
    }

    /// <summary>Decides what is saved and restored.</summary>
    public class SerializationContext
    {
        protected internal virtual PropertyDescriptorCollection GetProperties(object obj, IXtraPropertyCollection store) => TypeDescriptor.GetProperties(obj);
        protected internal virtual bool CanDeserializeProperty(object obj, PropertyDescriptor prop) => true;
        protected internal virtual void ResetProperty(DeserializeHelper helper, object obj, PropertyDescriptor property, XtraSerializableProperty attr) { if (property.CanResetValue(obj)) property.ResetValue(obj); }
        protected internal virtual bool ShouldSerializeCollectionItem(SerializeHelper helper, object owner, MethodInfo mi, XtraPropertyInfo itemProperty, object item, XtraItemEventArgs e) => true;
        protected internal virtual bool CheckNeedSerialize(object obj, PropertyDescriptor prop, XtraSerializableProperty attr, XtraSerializationFlags parentFlags) => true;
    }

    public class SerializeHelperBase
    {
        SerializationContext context;
        public SerializeHelperBase() { }
        public SerializeHelperBase(object rootObject) { RootObject = rootObject; }
        public object RootObject { get; }
        public SerializationContext Context { get => context ?? (context = CreateSerializationContext()); protected set => context = value; }
        protected virtual SerializationContext CreateSerializationContext() => new SerializationContext();
        protected static XtraSerializableProperty Attr(PropertyDescriptor p) => p.Attributes[typeof(XtraSerializableProperty)] as XtraSerializableProperty;
    }

    /// <summary>Builds the property tree of an object.</summary>
    public class SerializeHelper : SerializeHelperBase
    {
        public SerializeHelper() { }
        public SerializeHelper(object rootObject) : base(rootObject) { }
        public IXtraPropertyCollection SerializeObject(object obj, OptionsLayoutBase options) => SerializeObjectCore(obj, XtraSerializationFlags.None, options);
        protected virtual bool CheckNeedSerialize(object obj, PropertyDescriptor prop, XtraSerializableProperty attr, XtraSerializationFlags parentFlags) => Context.CheckNeedSerialize(obj, prop, attr, parentFlags);
        public IXtraPropertyCollection SerializeObjects(XtraObjectInfo[] objects, OptionsLayoutBase options)
        {
            var result = new XtraPropertyInfoCollection();
            foreach (var o in objects) { var p = new XtraPropertyInfo(o.Name, o.Instance?.GetType(), null, true); p.ChildProperties.AddRange(SerializeObjectCore(o.Instance, XtraSerializationFlags.None, options)); result.Add(p); }
            return result;
        }

        protected virtual IXtraPropertyCollection SerializeObjectCore(object obj, XtraSerializationFlags parentFlags, OptionsLayoutBase options)
        {
            var result = new XtraPropertyInfoCollection();
            if (obj == null) return result;
            // Properties go out in the order TypeDescriptor reports them, and the attribute's
            // Order is never read here. DevExpress uses Order to decide the sequence of
            // properties.
            foreach (PropertyDescriptor p in Context.GetProperties(obj, null))
            {
                var attr = Attr(p);
                if (attr == null || attr.Visibility == XtraSerializationVisibility.Hidden || !CheckNeedSerialize(obj, p, attr, parentFlags)) continue;
                object value;
                try { value = p.GetValue(obj); } catch (Exception) { continue; }
                switch (attr.Visibility)
                {
                    case XtraSerializationVisibility.Content:
                        var content = new XtraPropertyInfo(p.Name, p.PropertyType, null, true);
                        content.ChildProperties.AddRange(SerializeObjectCore(value, attr.Flags, options));
                        result.Add(content);
                        break;
                    case XtraSerializationVisibility.Collection:
                    case XtraSerializationVisibility.SimpleCollection:
                    case XtraSerializationVisibility.NameCollection:
                        var items = (value as IEnumerable)?.Cast<object>().ToList() ?? new List<object>();
                        var coll = new XtraPropertyInfo(p.Name, p.PropertyType, items.Count, true);
                        int i = 0;
                        foreach (var item in items)
                        {
                            var ip = new XtraPropertyInfo("Item" + (++i), item?.GetType(), attr.Visibility == XtraSerializationVisibility.Collection ? null : item, attr.Visibility == XtraSerializationVisibility.Collection);
                            if (!Context.ShouldSerializeCollectionItem(this, obj, null, ip, item, new XtraItemEventArgs(obj, value, ip, options))) continue;
                            if (attr.Visibility == XtraSerializationVisibility.Collection) ip.ChildProperties.AddRange(SerializeObjectCore(item, attr.Flags, options));
                            coll.ChildProperties.Add(ip);
                        }
                        result.Add(coll);
                        break;
                    default:
                        result.Add(new XtraPropertyInfo(p.Name, p.PropertyType, value));
                        break;
                }
            }
            return result;
        }
    }

    /// <summary>Applies a property tree to an object.</summary>
    public class DeserializeHelper : SerializeHelperBase
    {
        public DeserializeHelper() { }
        public DeserializeHelper(object rootObject) : base(rootObject) { }
        public DeserializeHelper(object rootObject, bool resetProperties) : base(rootObject) { }
        public DeserializeHelper(object rootObject, bool resetProperties, OptionsLayoutBase options) : base(rootObject) { }
        public virtual void AfterDeserializeRootObject() { }
        public void DeserializeObjects(IList objects, IXtraPropertyCollection store, OptionsLayoutBase options)
        {
            foreach (var o in objects) DeserializeObject(o, store, options);
        }

        public virtual void DeserializeObject(object obj, IXtraPropertyCollection store, OptionsLayoutBase options)
        {
            if (obj == null || store == null) return;
            var props = Context.GetProperties(obj, store);
            foreach (XtraPropertyInfo info in store)
            {
                var p = props.Find(info.Name, false);
                if (p == null || !Context.CanDeserializeProperty(obj, p)) continue;
                var attr = Attr(p);
                if (attr == null) continue;
                try
                {
                    switch (attr.Visibility)
                    {
                        case XtraSerializationVisibility.Content: DeserializeObject(p.GetValue(obj), info.ChildProperties, options); break;
                        case XtraSerializationVisibility.Collection: DeserializeCollection(obj, p, attr, info, options); break;
                        case XtraSerializationVisibility.Hidden: break;
                        // SimpleCollection and NameCollection properties land in this branch, so
                        // at most the property is set from the saved item count. A read-only
                        // collection is skipped, and a failed conversion is swallowed below. Their
                        // saved items are never put back in this stub, unlike DevExpress, which
                        // restores such collections.
                        default:
                            if (!p.IsReadOnly) p.SetValue(obj, ConvertValue(info.Value, p.PropertyType));
                            break;
                    }
                }
                catch (Exception) { }
            }
        }

        /// <summary>Restores items by position; missing items come from the owner's XtraCreate{Name}Item method.</summary>
        void DeserializeCollection(object owner, PropertyDescriptor p, XtraSerializableProperty attr, XtraPropertyInfo info, OptionsLayoutBase options)
        {
            var collection = p.GetValue(owner);
            var items = (collection as IEnumerable)?.Cast<object>().ToList() ?? new List<object>();
            var find = owner.GetType().GetMethod("XtraFind" + p.Name + "Item", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            var create = owner.GetType().GetMethod("XtraCreate" + p.Name + "Item", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            int i = 0;
            foreach (var itemInfo in info.ChildProperties)
            {
                var e = new XtraItemEventArgs(owner, collection, itemInfo, options) { Index = i };
                object item = attr.UseFindItem && find != null ? find.Invoke(owner, new object[] { e }) : i < items.Count ? items[i] : null;
                if (item == null && attr.UseCreateItem && create != null) item = create.Invoke(owner, new object[] { e });
                if (item != null) DeserializeObject(item, itemInfo.ChildProperties, options);
                i++;
            }
        }

        internal static object ConvertValue(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value)) return value;
            var s = value as string ?? XmlXtraSerializer.ValueText(value);
            var conv = TypeDescriptor.GetConverter(type);
            if (conv.CanConvertFrom(typeof(string))) return conv.ConvertFromInvariantString(s);
            return Convert.ChangeType(s, type, CultureInfo.InvariantCulture);
        }
    }
}

namespace DevExpress.Utils.Serializing
{
    public class XtraEventArgs : EventArgs
    {
        public XtraEventArgs(XtraPropertyInfo info) { Info = info; }
        public XtraEventArgs(XtraPropertyInfo info, OptionsLayoutBase options) : this(info) { Options = options; }
        public XtraPropertyInfo Info { get; }
        public OptionsLayoutBase Options { get; }
    }
    public class XtraNewItemEventArgs : XtraItemEventArgs
    {
        public XtraNewItemEventArgs(object owner, object collection, XtraPropertyInfo item) : base(owner, collection, item) { }
    }
}

namespace DevExpress.Utils
{
    /// <summary>A value that converts to an int index.</summary>
    public interface IConvertToInt<T> { int ToInt(); T FromInt(int value); }
}
