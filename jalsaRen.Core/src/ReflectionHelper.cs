/*
 * Reads and writes properties, fields and methods by name through reflection, including non-public
 * and static members, and keeps a locked cache of assembly names read from files. The getters
 * funnel into GetPropertyValue or GetFieldValue and the method callers into CallMethod, each
 * adding Instance to the caller's visibility flags, with Static for type-only overloads. Getters
 * return a bool and leave the out value at default when nothing is read. Setters and CallMethod
 * throw instead. GetPropertyValuesAsArray projects one property, or one indexer key, over an array
 * and converts each value to R.
 */
using System;
using System.Reflection;
using System.Collections.Generic;
using System.ComponentModel;

namespace jalsaRen.Core
{
    public static class ReflectionHelper
    {
        public static R[] GetPropertyValuesAsArray<P, R>(P[] items, string propertyName, bool isIndexerProperty)
            where R : class
        {
            // Null or empty input yields null, not an empty array.
            if (items == null || items.Length == 0)
                return null;

            List<R> expandedItems = new List<R>();

            // The property is looked up once on the first item's runtime type and reused for every
            // item, so an item of an unrelated type makes GetValue throw.
            Type propertyOwnerType = items[0].GetType();
            PropertyInfo propertyInfo = null;

            // For an indexer the property is "Item" and propertyName becomes the index argument,
            // e.g. row["Name"] is read as Item with {"Name"}. A type with several Item overloads
            // makes GetProperty throw AmbiguousMatchException.
            propertyInfo = propertyOwnerType.GetProperty(isIndexerProperty ? "Item" : propertyName);

            if (propertyInfo == null)
            {
                throw new ArgumentException("Type does not declare such property", "propertyName");
            }

            foreach (P item in items)
            {
                object expItem = propertyInfo.GetValue(item, isIndexerProperty ? new object[] { propertyName } : null);
                if (expItem == null)
                {
                    // Null values are kept as null entries, so the result has the same length and
                    // order as items.
                    expandedItems.Add(null);
                }
                else
                {
                    if (expItem is R)
                    {
                        expandedItems.Add((R)expItem);
                    }
                    else
                    {
                        // Values that are not already R go through their TypeConverter when it can
                        // produce R, e.g. an int with R as string becomes "42". Otherwise the
                        // plain cast is tried and throws InvalidCastException.
                        TypeConverter tc = TypeDescriptor.GetConverter(expItem.GetType());
                        if (tc.CanConvertTo(typeof(R)))
                            expandedItems.Add((R)tc.ConvertTo(expItem, typeof(R)));
                        else
                            expandedItems.Add((R)expItem);
                    }
                }
            }

            return expandedItems.ToArray();
        }

        /// <summary>
        /// Cached assembly names, so the same assembly name is only read once
        /// </summary>
        static Dictionary<string, AssemblyName> _assemblyNameCache = new Dictionary<string, AssemblyName>();

        /// <summary>
        /// Caching wrapper for AssemblyName.GetAssemblyName
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public static AssemblyName GetAssemblyName(string path)
        {
            AssemblyName name;
            // Looked up under the lock, so no read meets an Add, two threads missing the same path
            // load it only once and Add never sees a duplicate key.
            lock (_assemblyNameCache)
            {
                // Keys are the path strings as given, so two spellings of one file are cached
                // separately.
                if (!_assemblyNameCache.TryGetValue(path, out name))
                {
                    // GetAssemblyName reads the file's metadata and throws for a missing file or a
                    // non-assembly. Nothing is cached in that case, so a later call tries again.
                    name = AssemblyName.GetAssemblyName(path);
                    _assemblyNameCache.Add(path, name);
                }

                return name;
            }
        }

        public static bool GetPublicPropertyValue<T>(object obj, string propertyName, out T value)
        {
            // The runtime type is read from obj first, so a null obj throws NullReferenceException
            // here rather than returning.
            return GetPublicPropertyValue(obj, obj.GetType(), propertyName, out value);
        }

        public static bool GetPublicPropertyValue<T>(object obj, Type type, string propertyName, out T value)
        {
            return GetPropertyValue(obj, type, propertyName, BindingFlags.Public, out value);
        }

        public static bool GetPublicPropertyValue<T>(Type type, string propertyName, out T value)
        {
            // Static is added so that the null-target check in GetPropertyValue lets the lookup go
            // ahead with no instance.
            return GetPropertyValue(null, type, propertyName, BindingFlags.Static | BindingFlags.Public, out value);
        }
        
        public static bool GetNonPublicPropertyValue<T>(object obj, string propertyName, out T value)
        {
            return GetPropertyValue(obj, obj.GetType(), propertyName, BindingFlags.NonPublic, out value);
        }

        public static bool GetNonPublicPropertyValue<T>(Type type, string propertyName, out T value)
        {
            return GetPropertyValue(null, type, propertyName, BindingFlags.Static | BindingFlags.NonPublic, out value);
        }

        public static bool GetNonPublicPropertyValue<T>(object obj, Type type, string propertyName, out T value)
        {
            return GetPropertyValue(obj, type, propertyName, BindingFlags.NonPublic, out value);
        }

        public static bool GetNonPublicFieldValue<T>(object obj, Type type, string fieldName, out T value)
        {
            return GetFieldValue(obj, type, fieldName, BindingFlags.NonPublic, out value);
        }

        public static bool GetNonPublicFieldValue<T>(Type type, string fieldName, out T value)
        {
            return GetFieldValue(null, type, fieldName, BindingFlags.Static | BindingFlags.NonPublic, out value);
        }

        private static bool GetFieldValue<T>(object obj, Type type, string fieldName, BindingFlags flags, out T value)
        {
            value = default(T);
            if (obj == null && (flags & BindingFlags.Static) != BindingFlags.Static)
            {
                // If's an instance method and you don't target any object, the method is also 'ignored'
                return true;
            }
            // A null name also reports success with the default value, while an unknown name
            // returns false.
            if (fieldName == null)
            {
                return true;
            }

            // Invoke the method and return
            FieldInfo field = type.GetField(fieldName, BindingFlags.Instance | BindingFlags.GetField | flags);
            if (field == null)
            {
                return false;
            }
            // The cast throws InvalidCastException if the field's value is not a T.
            value = (T)field.GetValue(obj);
            return true;
        }

        private static bool GetPropertyValue<T>(object obj, Type type, string propertyName, BindingFlags flags, out T value)
        {
            value = default(T);
            if (obj == null && (flags & BindingFlags.Static) != BindingFlags.Static)
            {
                // If's an instance method and you don't target any object, the method is also 'ignored'
                return true;
            }
            if (propertyName == null)
            {
                return true;
            }

            // Invoke the method and return
            PropertyInfo property = type.GetProperty(propertyName, BindingFlags.Instance | BindingFlags.GetProperty | flags);
            // Only a missing property reports false. A failing getter or a value that is not a T
            // throws from the lines below.
            if (property == null)
            {
                return false;
            }
            value = (T)property.GetValue(obj, null);
            return true;
        }

        public static bool SetPrivateMemberOfClass(object obj, Type baseType, string name, object value)
        {
            // GetField with NonPublic does not return private fields declared on base classes, so
            // baseType has to be the class that declares the field.
            BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
            // A null target also enables Static, so a static field is found and set without an
            // instance.
            if (obj == null)
                flags |= BindingFlags.Static;

            FieldInfo field = baseType.GetField(name, flags);

            if (field == null)
                return false;

            field.SetValue(obj, value);
            return true;
        }

        public static void SetProperty(object obj, string propertyName, object value)
        {
            if (obj == null)
                throw new ArgumentNullException("obj", "You have to specify modifying object");

            // The property is looked up on the object's runtime type.
            SetProperty(obj, obj.GetType(), propertyName, value);
        }

        public static void SetProperty(object obj, Type baseType, string propertyName, object value)
        {
            if (obj == null)
                throw new ArgumentNullException("obj", "You have to specify modifying object");
            if (propertyName == null)
                throw new ArgumentNullException("propertyName");

            // Both public and non-public instance properties qualify here.
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            SetProperty(obj, baseType, propertyName, value, flags);
        }

        public static void SetProperty(Type type, string propertyName, object value)
        {
            if (type == null)
                throw new ArgumentNullException("type");
            if (propertyName == null)
                throw new ArgumentNullException("propertyName");

            // Static properties are set with a null target.
            const BindingFlags flags = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
            SetProperty(null, type, propertyName, value, flags);
        }

        private static void SetProperty(object obj, Type type, string propertyName, object value, BindingFlags propertyFlags)
        {
            PropertyInfo property = type.GetProperty(propertyName, propertyFlags);
            if (property == null)
            {
                throw new InvalidOperationException(string.Format("Type {0} does not define a property with name '{1}'.", type, propertyName));
            }
            try
            {
                // Setter failures, such as a property with no setter or a value of the wrong type,
                // are rethrown as InvalidOperationException with the original as the inner
                // exception.
                property.SetValue(obj, value, null);
            }
            catch (Exception ex)
            {
                throw new InvalidOperationException(string.Format("Could not set value of property {0} on an instance of type {1}.", propertyName, type), ex);
            }
        }

        public static object CallNonPublicMethod(object instance, string name, object[] parameters = null)
        {
            return CallMethod(instance, instance.GetType(), name, BindingFlags.NonPublic, parameters);
        }

        public static object CallNonPublicMethod(Type type, string name, object[] parameters = null)
        {
            return CallMethod(null, type, name, BindingFlags.Static | BindingFlags.NonPublic, parameters);
        }

        public static object CallNonPublicMethod(object instance, Type type, string name, object[] parameters = null, Type[] parameterTypes = null)
        {
            // parameterTypes picks an overload, so it needs matching arguments of the same count,
            // e.g. two types with two values.
            if (parameterTypes != null && parameters == null)
            {
                throw new InvalidOperationException("Parameter parameters cannot be null when parameterTypes is supplied");
            }

            if (parameterTypes != null && parameters != null && parameterTypes.Length != parameters.Length)
            {
                throw new InvalidOperationException("Parameters parameters and parameterTypes does not have same entities count");
            }

            return CallMethod(instance, type, name, BindingFlags.NonPublic, parameters, parameterTypes);
        }

        public static object CallPublicMethod(object instance, string name, object[] parameters = null)
        {
            return CallMethod(instance, instance.GetType(), name, BindingFlags.Public, parameters);
        }

        public static object CallPublicMethod(Type type, string name, object[] parameters = null)
        {
            return CallMethod(null, type, name, BindingFlags.Static | BindingFlags.Public, parameters);
        }

        public static object CallPublicMethod(object instance, Type type, string name, object[] parameters = null)
        {
            return CallMethod(instance, type, name, BindingFlags.Public, parameters);
        }

        private static object CallMethod(object instance, Type type, string name, BindingFlags flags, object[] parameters = null, Type[] parameterTypes = null)
        {
            if (instance == null && (flags & BindingFlags.Static) != BindingFlags.Static)
            {
                // If's an instance method and you don't target any object, the method is also 'ignored'
                return null;
            }

            // Invoke the method and return its return value
            MethodInfo method;
            // Without parameterTypes GetMethod matches by name alone and throws
            // AmbiguousMatchException for an overloaded name; with them the exact signature picks
            // the overload.
            if (parameterTypes == null)
            {
                method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.InvokeMethod | flags);
            }
            else
            {
                method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.InvokeMethod | flags, null, parameterTypes, null);
            }
            if (method == null)
            {
                // A missing method surfaces as NotImplementedException carrying its name.
                throw new NotImplementedException("Method " + name + " not found");
            }
            // Exceptions thrown by the invoked method arrive wrapped in TargetInvocationException.
            return method.Invoke(instance, parameters);
        }
    }
}
