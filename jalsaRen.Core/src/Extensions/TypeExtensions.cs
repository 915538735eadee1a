namespace jalsaRen.Core.Extensions
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Reflection;

	/// <summary>Class containing extensions methods for Type.</summary>
	public static class TypeExtensions
	{
		#region Methods

		/// <summary>Returns true if this type descends from passend ancestor type</summary>
		/// <param name="thisType">this type.</param>
		/// <param name="ancestorType">Type of ancestor to check against.</param>
		/// <returns>True if type descends from ancestor type, otherwise false.</returns>
		public static bool DescendsFrom(this Type thisType, Type ancestorType)
		{
			// Pointer, array-less and generic-parameter-like types that are neither class,
			// interface nor value type are rejected up front.
			if (!thisType.IsClass && !thisType.IsInterface && !thisType.IsValueType)
			{
				throw new InvalidOperationException("Extension method 'Descends' for 'System.Type' must be invoked only on classes, interfaces or value types. It was invoked on type '" + thisType.Name + "'.");
			}

			if (ancestorType == null)
			{
				throw new ArgumentNullException("ancestorType");
			}
			else if (!ancestorType.IsClass && !ancestorType.IsInterface)
			{
				throw new ArgumentException("Parameter 'ancestorType' has to be a class or an interface. Its value is type '" + ancestorType.Name + "', which is non of those.");
			}

			// Classes and value types use base-type walking for class ancestors and interface
			// lookup for interface ancestors.
			if (thisType.IsClass || thisType.IsValueType)
			{
				if (ancestorType.IsClass)
				{
					return thisType.Extends(ancestorType);
				}
				else if (ancestorType.IsInterface)
				{
					return thisType.Implements(ancestorType);
				}
				throw new Exception("Unexpected type '" + ancestorType.Name + "' in 'ancestorType' parameter.");
			}
			else if (thisType.IsInterface)
			{
				// An interface can never descend from a class, so this is treated as a caller
				// error, not false.
				if (ancestorType.IsClass)
				{
					throw new InvalidOperationException("Extension method 'Descends' for 'System.Type' has been invoked on an interface but the 'ancesterType' ('" + ancestorType.Name + "') is a class.");
				}
				else if (ancestorType.IsInterface)
				{
					return thisType.Implements(ancestorType);
				}

				throw new Exception("Unexpected type '" + ancestorType.Name + "' in 'ancestorType' parameter.");
			}
			else
			{
				throw new Exception("Unexpected type '" + thisType.Name + "' in 'thisType' parameter.");
			}
		}

		/// <summary>Returns true if specifid type object derives from specified base class.</summary>
		/// <param name="thisType">Class type.</param>
		/// <param name="baseClassType">Base class type.</param>
		/// <returns>True if whether this class derives (extends) base class. Otherwise false.</returns>
		public static bool Extends(this Type thisType, Type baseClassType)
		{
			if (!thisType.IsClass && !thisType.IsValueType)
			{
				throw new InvalidOperationException("Extension method 'Extends' for 'System.Type' must be invoked only on classes or value types. It was invoked on type '" + thisType.Name + "'.");
			}
			else if (!baseClassType.IsClass)
			{
				throw new ArgumentException("Supplied argument 'baseClassType' (" + baseClassType.Name + ") does not represent a class.");
			}

			bool result = false;
			// Walks the BaseType chain including thisType itself, so a type extends itself.
			for (Type type = thisType; type != null; type = type.BaseType)
			{
				if (type == baseClassType)
				{
					result = true;
					break;
				}
			}

			return result;
		}

		/// <summary>This is a utility method which uses all flags to extract all inherited properties of specified Type.</summary>
		/// <param name="flags">Additional filters.</param>
		/// <returns>Array of PropertyInfo objects.</returns>
		public static PropertyInfo[] GetAllProperties(this Type type, BindingFlags flags = BindingFlags.Default)
		{
			var types = new List<Type>();
			types.Add(type);
			// For interfaces the inherited interfaces are added, because GetProperties on an
			// interface does not return members of the interfaces it inherits.
			if (type.IsInterface)
			{
				types.AddRange(type.GetInterfaces());
			}

			var properties = new List<PropertyInfo>();
			foreach (Type t in types)
			{
				// With the default flags of BindingFlags.Default, GetProperties returns nothing;
				// callers must pass Public or NonPublic plus Instance or Static.
				properties.AddRange(t.GetProperties(flags));
			}

			return properties.ToArray();
		}

		/// <summary>Simple shortcut for calling SingleOrDefault on List of all proerties of given type matching passed filters.</summary>
		/// <remarks>If there are more than one property wich match the request, exception is thrown.</remarks>
		/// <param name="type">Type on which we search for the property.</param>
		/// <param name="name">Name of the property we're looking for.</param>
		/// <param name="flags">Additional filters.</param>
		/// <returns>PropertyInfo object or null.</returns>
		public static PropertyInfo GetAnyProperty(this Type type, string name, BindingFlags flags = BindingFlags.Public | BindingFlags.Instance)
		{
			// SingleOrDefault throws if the same name appears more than once, for example on two
			// inherited interfaces.
			return type.GetAllProperties(flags).SingleOrDefault(p => p.Name == name);
		}

		/// <summary>Returns the length of derivation path from passed thisType object to passed base Type object.</summary>
		/// <param name="thisType">The object that supposedly derives from baseType, passed as a parameter.</param>
		/// <param name="baseType">A type of a base class.</param>
		/// <returns>Returns the length of derivation path from passed thisType object to passed base Type object.</returns>
		public static int GetDerivationPathLength(this Type thisType, Type baseType)
		{
			if (thisType == null)
			{
				throw new System.NullReferenceException("Object reference not set to an instance of an object.");
			}

			if (baseType == null)
			{
				throw new ArgumentNullException("baseType");
			}

			// Derived types are further from the base type
			Type currentType = thisType;
			int derivationPathDistance = 0;

			// Distance counts BaseType steps: a type is 0 from itself and 1 from its direct base.
			while (currentType != null)
			{
				if (currentType == baseType)
				{
					return derivationPathDistance;
				}

				currentType = currentType.BaseType;
				derivationPathDistance++;
			}

			// Reached only after the chain runs out past object without meeting baseType.
			throw new ArgumentException(string.Format("Type {0} is not derived from specified base type {1}.", thisType, baseType), "baseType");
		}

		/// <summary>Returns true if specified type object implements specified interface.</summary>
		/// <param name="thisType">Type.</param>
		/// <param name="interfaceType">Interface type.</param>
		/// <returns>True if whether this class implements interface. Otherwise false.</returns>
		public static bool Implements(this Type thisType, Type interfaceType)
		{
			if (!thisType.IsClass && !thisType.IsInterface && !thisType.IsValueType)
			{
				throw new InvalidOperationException("Extension method 'Implements' for 'System.Type' must be invoked only on classes, interfaces or value types. It was invoked on type '" + thisType.Name + "'.");
			}
			else if (!interfaceType.IsInterface)
			{
				throw new ArgumentException("Supplied argument 'interfaceType' (" + interfaceType.Name + ") does not represent an interface.");
			}

			// An interface type counts as implementing itself, since GetInterfaces does not list
			// the type itself.
			bool result = thisType == interfaceType;

			var implements = thisType.GetInterfaces().Contains(interfaceType);
			result |= implements;

			return result;
		}

		/// <summary>Returns true if this Type is one of possible numeric types.</summary>
		/// <param name="thisType">This type.</param>
		/// <returns>True if this type is on of possible numeric types. Otherwise false.</returns>
		public static bool IsNumericType(this Type thisType)
		{
			// Matches on the full type name; unsigned, SByte and nullable numeric types are not
			// counted as numeric.
			switch (thisType.ToString())
			{
				case "System.Byte":
				case "System.Int16":
				case "System.Int32":
				case "System.Int64":
				case "System.Single":
				case "System.Double":
				case "System.Decimal":
					return true;
			}

			return false;
		}

		/// <summary>Returns the (compile-time) default value for the type this method extends.</summary>
		/// <param name="type">The type this method extends.</param>
		/// <returns>The default value for this type.</returns>
		public static object GetDefaultValue(this Type type)
		{
			// Value types get a zeroed boxed instance; reference types and nullable types give
			// null.
			return type.IsValueType ? Activator.CreateInstance(type) : null;
		}

		/// <summary>Returns value of given attribute type on a given type.</summary>
		/// <param name="type">Type to check.</param>
		/// <param name="valueSelector">Function that selects property wanted value.</param>
		/// <typeparam name="TValue">Type of the property value.</typeparam>
		/// <typeparam name="TAttribute">Type of the attribute to get value of.</typeparam>
		/// <returns>Value of the attribute property or default of TValue type if specifid type has no attribute.</returns>
		public static TValue GetAttributeValue<TAttribute, TValue>(this Type type, Func<TAttribute, TValue> valueSelector) where TAttribute : Attribute
		{
			// Searches inherited attributes too and takes the first one when several are present.
			var attribute = type.GetCustomAttributes(typeof(TAttribute), true).FirstOrDefault() as TAttribute;
			if (attribute != null)
			{
				return valueSelector(attribute);
			}

			return default(TValue);
		}

		#endregion Methods
	}
}
