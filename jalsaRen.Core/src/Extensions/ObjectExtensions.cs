namespace jalsaRen.Core.Extensions
{
	using System;
	using System.Collections;
	using System.Reflection;

	using jalsaRen.Core.Resources;

	/// <summary>Class containing extensions methods for objects.</summary>
	/// <remarks>Special handling of generic types is not implemented. 
	/// GetClone will work only on generic types which do not contains fields or properties of classes
	/// which needs custom deep copy implementation.
	/// </remarks>
	public static class ObjectExtensions
	{
		#region Constants

		/// <summary>
		/// Module scope name of the core runtime library; field or property types from that module
		/// are copied by reference, all others are cloned recursively.
		/// </summary>
		private const string COMMON_LANGUAGE_RUNTIME_LIBRARY = "CommonLanguageRuntimeLibrary";

		#endregion Constants

		#region Methods

		/// <summary>Determines whether the specified value is empty or its value equals default value of its type.</summary>
		/// <param name="value">The value to check.</param>
		/// <returns>true if the specified value is empty or its value equals default value of its type; otherwise, false.</returns>
		public static bool IsNullOrEmptyOrDefault(this object value)
		{
			// DBNull counts as empty so values read straight from data rows can be tested the same
			// way as nulls.
			if (value == null || value == DBNull.Value)
			{
				return true;
			}

			if (value.GetType() == typeof(string))
			{
				return string.IsNullOrEmpty((string)value);
			}

			// Any IEnumerable, including collections, is judged by whether it has items, not by
			// its default value.
			if (value is IEnumerable)
			{
				return ((IEnumerable)value).IsEmpty();
			}

			// For value types this compares with a boxed default, so 0, false and Guid.Empty count
			// as empty; other reference types are never empty here.
			return Equals(value, value.GetType().GetDefaultValue());
		}

		/// <summary>ChangeTypes given value to conversionType. If value is null or DBNull conversiterType has to be nullable.
		/// Added to support ChangeType to Guid.</summary>
		/// <param name="conversionType">Type to change value to.</param>
		/// <returns>
		///    <para>Returns a <see cref="T:System.Object" /> of the specified type and equivalent value
		/// or <value>null</value> if value is null and conversionType is nullable.</para>
		/// </returns>
		public static object ChangeType(this object value, Type conversionType)
		{
			// A value already of the target type is returned untouched, skipping conversion.
			if (value?.GetType() == conversionType)
			{
				return value;
			}
			bool nullableType = Nullable.GetUnderlyingType(conversionType) != null;
			if (nullableType)
			{
				if (value?.GetType() == Nullable.GetUnderlyingType(conversionType))
				{
					return value;
				}
				conversionType = Nullable.GetUnderlyingType(conversionType);
			}
			// Null or DBNull converts to null only for nullable targets; for others it falls
			// through to Convert.ChangeType.
			if (nullableType && (value == null || value == DBNull.Value))
			{
				return null;
			}

			// Convert.ChangeType cannot produce a Guid from a string, so strings go through
			// ToNullableGuid instead.
			if ((value is string) && (conversionType == typeof(Guid)))
			{
				return ((string)value).ToNullableGuid();
			}

			return Convert.ChangeType(value, conversionType); 
		}

		/// <summary>Gets the resource string for given translation key. Type of caller is used to point proper assembly.</summary>
		/// <param name="instance">The instance of class for which static property is wanted.</param>
		/// <param name="translateKey">Translation key in format "Namespace.Class.Property".</param>
		/// <returns>Resource string value on success.</returns>
		public static string GetResourceString(this object instance, string translateKey)
		{
			return StaticCachedResourceStringManager.GetResourceString(instance.GetType().Assembly, translateKey);
		}

		/// <summary>Passes the value to the given function and returns its result.</summary>
		public static TResult Pipe<T, TResult>(this T value, Func<T, TResult> func)
		{
			return func(value);
		}

		/// <summary>Returns deep copy of instance object.</summary>
		/// <returns>Deep copy of instance object.</returns>
		public static T GetClone<T>(this T instance) where T : new()
		{
			// A null instance is returned as is, so cloning null yields null.
			if ((object)instance == null)
			{
				return instance;
			}

			// Requires a public parameterless constructor, enforced by the new() constraint.
			T result = Activator.CreateInstance<T>();

			#region Copy fields

			// Only public instance fields and properties are visited; private state is left at the
			// values set by the constructor.
			foreach (FieldInfo field in typeof(T).GetFields(BindingFlags.Public | BindingFlags.Instance))
			{
				if (field.FieldType.Module.ScopeName == COMMON_LANGUAGE_RUNTIME_LIBRARY)
				{
					// Copy the value directly
					field.SetValue(result, field.GetValue(instance));
				}
				else
				{
					object fieldValue = field.GetValue(instance);

					// Null members of cloned types are skipped, leaving whatever the new
					// instance's constructor set.
					if (fieldValue != null)
					{
						field.SetValue(result, GetClone(fieldValue));
					}
				}
			}

			#endregion Copy fields

			#region Copy properties

			foreach (PropertyInfo property in typeof(T).GetProperties())
			{
				if (!property.CanWrite || property.GetIndexParameters().Length > 0)
				{
					continue;
				}

				if (property.PropertyType.Module.ScopeName == COMMON_LANGUAGE_RUNTIME_LIBRARY)
				{
					// Copy the value directly
					property.SetValue(result, property.GetValue(instance, null), null);
				}
				else
				{
					object propertyValue = property.GetValue(instance, null);

					if (propertyValue != null)
					{
						property.SetValue(result, GetClone(propertyValue), null);
					}
				}
			}

			#endregion Copy properties

			return result;
		}

		private static object GetClone(object value)
		{
			Type type = value.GetType();
			// Calls the public generic GetClone with the runtime type of the value, so nested
			// members are cloned as their actual type, not the declared one.
			return typeof(ObjectExtensions).GetMethod("GetClone", BindingFlags.Static | BindingFlags.Public).MakeGenericMethod(new Type[] { type }).Invoke(value, new object[] { value });
		}

		#endregion Methods
	}
}
