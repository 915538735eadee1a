// Stand-in for DevExpress XPO (not the real library): plain .NET written from what this project calls.
// The object layer over the local SQL Server cache: classes, members and sessions are kept in memory; no database is reached here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using DevExpress.Xpo.DB;
using DevExpress.Xpo.Metadata;

namespace DevExpress.Xpo
{
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field)] public class PersistentAttribute : Attribute { public PersistentAttribute() { } public PersistentAttribute(string mapTo) { MapTo = mapTo; } public string MapTo { get; } }
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field)] public class NonPersistentAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)] public class KeyAttribute : Attribute { public KeyAttribute() { } public KeyAttribute(bool autoGenerate) { AutoGenerate = autoGenerate; } public bool AutoGenerate { get; } }
    [AttributeUsage(AttributeTargets.Class)] public class OptimisticLockingAttribute : Attribute { public OptimisticLockingAttribute() { } public OptimisticLockingAttribute(bool enabled) { Enabled = enabled; } public bool Enabled { get; } }
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)] public class ValueConverterAttribute : Attribute { public ValueConverterAttribute(Type converterType) { ConverterType = converterType; } public Type ConverterType { get; } }
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)] public class DbTypeAttribute : Attribute { public DbTypeAttribute(string dbColumnTypeName) { DbColumnTypeName = dbColumnTypeName; } public string DbColumnTypeName { get; } }
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field)] public class SizeAttribute : Attribute { public SizeAttribute(int size) { Size = size; } public int Size { get; } }

    public interface IDataLayer : IDisposable
    {
        XPDictionary Dictionary { get; }
        IDataStore ConnectionProvider { get; }
    }

    /// <summary>A data layer over a data store.</summary>
    public class BaseDataLayer : IDataLayer
    {
        public BaseDataLayer(XPDictionary dictionary, IDataStore provider) { Dictionary = dictionary; ConnectionProvider = provider; }
        public XPDictionary Dictionary { get; }
        public IDataStore ConnectionProvider { get; }
        public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
        protected virtual void Dispose(bool disposing) { if (disposing) (ConnectionProvider as IDisposable)?.Dispose(); }
    }
    public class SimpleDataLayer : BaseDataLayer { public SimpleDataLayer(XPDictionary dictionary, IDataStore provider) : base(dictionary, provider) { } }
    public class ThreadSafeDataLayer : BaseDataLayer
    {
        /// <summary>
        /// The assemblies are ignored, unlike XPO, which reads their persistent classes into the
        /// dictionary when the layer is made.
        /// </summary>
        public ThreadSafeDataLayer(XPDictionary dictionary, IDataStore provider, params Assembly[] persistentObjectsAssemblies) : base(dictionary, provider) { }
    }

    /// <summary>A unit of work: objects are found by class and key among those loaded into it.</summary>
    public class Session : Component, Helpers.ICommandChannel
    {
        readonly Dictionary<(XPClassInfo, object), object> identityMap = new Dictionary<(XPClassInfo, object), object>();
        public Session() : this((IDataLayer)null) { }
        public Session(IDataLayer dataLayer) { DataLayer = dataLayer; Dictionary = dataLayer?.Dictionary ?? new ReflectionDictionary(); }
        public IDataLayer DataLayer { get; }
        public XPDictionary Dictionary { get; }
        public bool IsConnected { get; private set; }
        public void Connect() { if (IsConnected) return; IsConnected = true; OnAfterConnect(); }
        protected virtual void OnAfterConnect() { }
        public XPClassInfo GetClassInfo(Type type) => Dictionary.GetClassInfo(type);
        public XPClassInfo GetClassInfo(object obj) => obj is XPBaseObject b ? b.ClassInfo : Dictionary.GetClassInfo(obj.GetType());
        /// <summary>
        /// Looks only among objects saved in this session and gives null otherwise, unlike XPO,
        /// which loads a missing object from the database.
        /// </summary>
        public object GetObjectByKey(XPClassInfo classInfo, object id) { Connect(); return identityMap.TryGetValue((classInfo, id), out var o) ? o : null; }
        public object GetObjectByKey(Type type, object id) => GetObjectByKey(GetClassInfo(type), id);
        public T GetObjectByKey<T>(object id) => (T)GetObjectByKey(typeof(T), id);
        internal void Register(XPBaseObject obj)
        {
            var key = obj.ClassInfo.KeyProperty?.GetValue(obj);
            if (key != null) identityMap[(obj.ClassInfo, key)] = obj;
        }
        public void DropIdentityMap() => identityMap.Clear();
        /// <summary>Runs a SQL command on the data store's connection (a data store with a Connection property).</summary>
        public int ExecuteNonQuery(string sql)
        {
            var store = DataLayer?.ConnectionProvider;
            if (!(store?.GetType().GetProperty("Connection")?.GetValue(store) is System.Data.IDbConnection connection)) throw new InvalidOperationException("The data store has no SQL connection.");
            if (connection.State != System.Data.ConnectionState.Open) connection.Open();
            using (var command = connection.CreateCommand()) { command.CommandText = sql; return command.ExecuteNonQuery(); }
        }
        /// <summary>
        /// Only records the object by its key and writes nothing, unlike XPO Session.Save, which
        /// stores the object in the database.
        /// </summary>
        public void Save(object obj) { if (obj is XPBaseObject b) Register(b); }
        /// <summary>Passes a command to the data layer or its data store, whichever takes commands.</summary>
        object Helpers.ICommandChannel.Do(string command, object args)
        {
            var channel = DataLayer as Helpers.ICommandChannel ?? DataLayer?.ConnectionProvider as Helpers.ICommandChannel;
            if (channel == null) throw new NotSupportedException("The data layer does not take the command '" + command + "'.");
            return channel.Do(command, args);
        }
        /// <summary>
        /// Only forgets the object here, while XPO deletes it in the database or marks it deleted.
        /// </summary>
        public void Delete(object obj) { if (obj is XPBaseObject b) { var key = b.ClassInfo.KeyProperty?.GetValue(b); if (key != null) identityMap.Remove((b.ClassInfo, key)); } }
    }
    /// <summary>
    /// CommitChanges does nothing here, while an XPO unit of work writes its changed objects to the
    /// database.
    /// </summary>
    public class UnitOfWork : Session { public UnitOfWork() { } public UnitOfWork(IDataLayer dataLayer) : base(dataLayer) { } public void CommitChanges() { } }

    /// <summary>A persistent object: its member values are kept by member name.</summary>
    public class XPBaseObject : INotifyPropertyChanged
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();
        public XPBaseObject() { }
        public XPBaseObject(Session session) : this(session, null) { }
        public XPBaseObject(Session session, XPClassInfo classInfo) { Session = session; ClassInfo = classInfo ?? session?.GetClassInfo(GetType()) ?? new ReflectionDictionary().GetClassInfo(GetType()); }
        public Session Session { get; }
        public XPClassInfo ClassInfo { get; }
        public event PropertyChangedEventHandler PropertyChanged;
        public object GetMemberValue(string name) => values.TryGetValue(name, out var v) ? v : ClassInfo?.FindMember(name)?.GetValue(this);
        public void SetMemberValue(string name, object value) { values[name] = value; OnChanged(name); }
        internal bool TryGetStoredValue(string name, out object value) => values.TryGetValue(name, out value);
        internal void StoreValue(string name, object value) => values[name] = value;
        protected T GetPropertyValue<T>(string name) => values.TryGetValue(name, out var v) && v is T t ? t : default(T);
        /// <summary>
        /// Both overloads always raise the change and return true, unlike XPO, which returns false
        /// and raises nothing when the new value equals the old one.
        /// </summary>
        protected bool SetPropertyValue<T>(string name, T value) { values[name] = value; OnChanged(name); return true; }
        protected bool SetPropertyValue<T>(string name, ref T field, T value) { field = value; OnChanged(name); return true; }
        protected virtual void OnChanged(string propertyName) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        public virtual void Save() => Session?.Save(this);
        public virtual void Delete() => Session?.Delete(this);
    }
    public class XPLiteObject : XPBaseObject
    {
        public XPLiteObject() { }
        public XPLiteObject(Session session) : base(session) { }
        public XPLiteObject(Session session, XPClassInfo classInfo) : base(session, classInfo) { }
    }
    public class XPCustomObject : XPBaseObject { public XPCustomObject(Session session) : base(session) { } }
    public class XPObject : XPCustomObject { public XPObject(Session session) : base(session) { } }

    public class ResolveSessionEventArgs : EventArgs { public object Session { get; set; } }

    /// <summary>A list source for grids: it asks for a session and reads the class's objects through it.</summary>
    public class XPInstantFeedbackSource : Component, IListSource
    {
        public XPInstantFeedbackSource() { }
        public XPInstantFeedbackSource(Type objectType) { ObjectType = objectType; }
        public XPInstantFeedbackSource(XPClassInfo classInfo) { ObjectClassInfo = classInfo; ObjectType = classInfo?.ClassType; }
        public Type ObjectType { get; }
        public XPClassInfo ObjectClassInfo { get; }
        public string FixedFilterString { get; set; }
        public Data.Filtering.CriteriaOperator FixedFilterCriteria { get => Data.Filtering.CriteriaOperator.TryParse(FixedFilterString); set => FixedFilterString = value?.ToString(); }
        public string DefaultSorting { get; set; }
        public string DisplayableProperties { get; set; }
        public event EventHandler<ResolveSessionEventArgs> ResolveSession;
        public event EventHandler<ResolveSessionEventArgs> DismissSession;
        public event EventHandler Refreshed;
        public bool ContainsListCollection => false;

        /// <summary>The objects read through a resolved session (none without a database).</summary>
        public IList GetList()
        {
            var e = new ResolveSessionEventArgs();
            // The session set by a ResolveSession handler is handed to DismissSession but never
            // used to read objects, unlike XPO, which loads the list through it.
            ResolveSession?.Invoke(this, e);
            var list = new List<object>();
            DismissSession?.Invoke(this, e);
            return list;
        }
        public void Refresh() => Refreshed?.Invoke(this, EventArgs.Empty);
        protected virtual Helpers.XPAsyncListServerCore CreateRuntimeCore() => new Helpers.XPAsyncListServerCore(this);
        protected virtual XPInstantFeedbackSource DXCloneCreate() => (XPInstantFeedbackSource)MemberwiseClone();
    }

    public class XPServerCollectionSource : Component, IListSource
    {
        public XPServerCollectionSource(Session session, Type objectType) { Session = session; ObjectType = objectType; }
        public XPServerCollectionSource(Session session, XPClassInfo classInfo) { Session = session; ObjectClassInfo = classInfo; ObjectType = classInfo?.ClassType; }
        public Session Session { get; }
        public Type ObjectType { get; }
        public XPClassInfo ObjectClassInfo { get; }
        public bool AllowEdit { get; set; }
        public bool AllowNew { get; set; }
        public bool AllowRemove { get; set; }
        public string FixedFilterString { get; set; }
        public bool ContainsListCollection => false;
        /// <summary>
        /// Always gives an empty list, and Reload does nothing, while XPO's server-mode source
        /// queries the database for the class's objects.
        /// </summary>
        public IList GetList() => new List<object>();
        public void Reload() { }
    }
}

namespace DevExpress.Xpo.Helpers
{
    public interface ICommandChannel { object Do(string command, object args); }
    public class XPAsyncListServerCore { public XPAsyncListServerCore(object owner) { Owner = owner; } public object Owner { get; } }
}

namespace DevExpress.Xpo.Metadata
{
    /// <summary>Converts a member's value to and from the stored value.</summary>
    public abstract class ValueConverter
    {
        public abstract Type StorageType { get; }
        public abstract object ConvertToStorageType(object value);
        public abstract object ConvertFromStorageType(object value);
    }

    /// <summary>A member of a persistent class.</summary>
    public class XPMemberInfo
    {
        readonly List<Attribute> attributes = new List<Attribute>();
        internal XPMemberInfo(XPClassInfo owner, string name, Type type, PropertyInfo property, IEnumerable<Attribute> attrs)
        { Owner = owner; Name = name; MemberType = type; Property = property; if (attrs != null) attributes.AddRange(attrs); }
        public XPClassInfo Owner { get; }
        public string Name { get; }
        public Type MemberType { get; }
        internal PropertyInfo Property { get; }
        public bool IsKey => attributes.OfType<KeyAttribute>().Any() || Property?.GetCustomAttribute<KeyAttribute>() != null;
        public bool IsPersistent => !attributes.OfType<NonPersistentAttribute>().Any() && Property?.GetCustomAttribute<NonPersistentAttribute>() == null;
        public ValueConverter Converter => attributes.OfType<ValueConverterAttribute>().Select(a => (ValueConverter)Activator.CreateInstance(a.ConverterType)).FirstOrDefault();
        public void AddAttribute(Attribute attribute) => attributes.Add(attribute);
        public bool HasAttribute(Type type) => attributes.Any(type.IsInstanceOfType) || Property != null && Property.GetCustomAttributes(type, true).Length > 0;
        public object GetValue(object obj)
        {
            if (Property != null) return Property.GetValue(obj);
            return obj is XPBaseObject b && b.TryGetStoredValue(Name, out var v) ? v : null;
        }
        public void SetValue(object obj, object value)
        {
            if (Property != null && Property.CanWrite) Property.SetValue(obj, value);
            else (obj as XPBaseObject)?.StoreValue(Name, value);
        }
    }

    /// <summary>A persistent class: a type or a class made at run time from members.</summary>
    public class XPClassInfo
    {
        readonly List<XPMemberInfo> members = new List<XPMemberInfo>();
        readonly List<Attribute> attributes = new List<Attribute>();
        protected XPClassInfo(XPDictionary dictionary, Type classType, string name)
        {
            Dictionary = dictionary; ClassType = classType; FullName = name ?? classType?.FullName;
            if (classType != null)
                foreach (var p in classType.GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p => p.GetIndexParameters().Length == 0 && p.DeclaringType != typeof(XPBaseObject)))
                    members.Add(new XPMemberInfo(this, p.Name, p.PropertyType, p, p.GetCustomAttributes().ToArray()));
        }
        public XPDictionary Dictionary { get; }
        public Type ClassType { get; }
        public string FullName { get; }
        /// <summary>
        /// The full class name with its namespace, ignoring any Persistent attribute's MapTo,
        /// unlike XPO, which takes the mapped name or else the class name without namespace.
        /// </summary>
        public string TableName => FullName;
        public IList<XPMemberInfo> Members => members;
        public IEnumerable<XPMemberInfo> PersistentProperties => members.Where(m => m.IsPersistent);
        public XPMemberInfo KeyProperty => members.FirstOrDefault(m => m.IsKey);
        public XPMemberInfo FindMember(string name) => members.FirstOrDefault(m => m.Name == name);
        public XPMemberInfo GetMember(string name) => FindMember(name) ?? throw new ArgumentException("No member " + name);
        public XPMemberInfo CreateMember(string name, Type type, params Attribute[] attributes) { var m = new XPMemberInfo(this, name, type, null, attributes); members.Add(m); return m; }
        public void AddAttribute(Attribute attribute) => attributes.Add(attribute);
        public object CreateNewObject(Session session) => ClassType != null && typeof(XPBaseObject).IsAssignableFrom(ClassType) ? Activator.CreateInstance(ClassType, session) : new XPBaseObject(session, this);
        public override string ToString() => FullName;
    }

    public class XPDataObjectClassInfo : XPClassInfo
    {
        public XPDataObjectClassInfo(XPDictionary dictionary, string className, params Attribute[] attributes) : base(dictionary, null, className) { foreach (var a in attributes) AddAttribute(a); }
        public XPDataObjectClassInfo(XPClassInfo baseClass, string className, params Attribute[] attributes) : base(baseClass?.Dictionary, baseClass?.ClassType, className)
        {
            BaseClass = baseClass;
            foreach (var a in attributes) AddAttribute(a);
        }
        public XPClassInfo BaseClass { get; }
    }

    internal class XPReflectionClassInfo : XPClassInfo { public XPReflectionClassInfo(XPDictionary d, Type t) : base(d, t, null) { } }

    /// <summary>The persistent classes known by type.</summary>
    public abstract class XPDictionary
    {
        readonly Dictionary<Type, XPClassInfo> classes = new Dictionary<Type, XPClassInfo>();
        public XPClassInfo GetClassInfo(Type type) { if (!classes.TryGetValue(type, out var c)) classes[type] = c = new XPReflectionClassInfo(this, type); return c; }
        public XPClassInfo GetClassInfo(object obj) => GetClassInfo(obj.GetType());
        public IEnumerable<XPClassInfo> Classes => classes.Values;

        /// <summary>The tables of the classes: one column per persistent member.</summary>
        public DBTable[] GetDataStoreSchema(params Type[] types) =>
            types.Select(t => { var ci = GetClassInfo(t); var tb = new DBTable(ci.TableName); foreach (var m in ci.PersistentProperties) tb.Columns.Add(new DBColumn(m.Name, m.IsKey, m.MemberType)); return tb; }).ToArray();
    }
    public class ReflectionDictionary : XPDictionary { }
}

namespace DevExpress.Xpo.DB
{
    public enum AutoCreateOption { None, DatabaseAndSchema, SchemaOnly, SchemaAlreadyExists }
    public interface IDataStore { AutoCreateOption AutoCreateOption { get; } }

    public class DBColumn
    {
        public DBColumn() { }
        public DBColumn(string name, bool isKey, Type type) { Name = name; IsKey = isKey; Type = type; }
        public string Name { get; set; }
        public bool IsKey { get; set; }
        public Type Type { get; set; }
    }
    public class DBTable
    {
        public DBTable() { }
        public DBTable(string name) { Name = name; }
        public string Name { get; set; }
        public List<DBColumn> Columns { get; } = new List<DBColumn>();
    }
}
