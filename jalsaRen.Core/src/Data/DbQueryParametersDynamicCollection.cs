using System;
using System.Collections.Generic;
using System.Linq;

namespace jalsaRen.Core.Data
{
	/// <summary>
	/// Represents a collection of SQL query parameters where all parameter names are dynamically generated.
	/// It is useful when executig various dynamically created queries.
	/// </summary>
	public class DbQueryParametersDynamicCollection
	{
		#region Private fields

		/// <summary>
		/// Contains SQL query parameters stored inside this collection.
		/// </summary>
		readonly List<DbQueryParameter> parameters = new List<DbQueryParameter>();

		#endregion Private fields

		#region Properties

		/// <summary>
		/// Returns all parameters stored inside this collection.
		/// </summary>
		public IEnumerable<DbQueryParameter> Parameters => parameters;

		#endregion Properties

		#region Methods

		/// <summary>
		/// Adds new parameter into the collection and returns name of it.
		/// </summary>
		/// <returns>Name of newly added parameter.</returns>
		public string Add(object value)
		{
			// Equal non-null values share one parameter name, so adding 5 twice returns
			// "@DynParam0" both times; null values always get a new parameter.
			if (value != null && parameters.Any(p => value.Equals(p.Value)))
			{
				return parameters.First(p => value.Equals(p.Value)).Name;
			}

			// Names follow the current count, including static parameters, e.g. after two entries
			// the next name is "@DynParam2".
			var name = string.Format("@DynParam{0}", parameters.Count);
			parameters.Add(new DbQueryParameter(name, value));
			return name;
		}

		/// <summary>
		/// Adds new parameter into the collection but with custom (static) name.
		/// Name of static parameter cannot start with &quot;@DynParam&quot;.
		/// </summary>
		/// <param name="name">Name of parameter to be used inside query.</param>
		/// <param name="value">Value of parameter to be used inside query.</param>
		public void AddStatic(string name, object value)
		{
			if (string.IsNullOrEmpty(name))
			{
				throw new ArgumentNullException(nameof(name));
			}

			// The prefix is reserved so a static name can never collide with a generated one.
			if (name.StartsWith("@DynParam"))
			{
				throw new ArgumentException("Static parameter inside dynamic collection cannot be named @DynParam*.", nameof(name));
			}

			parameters.Add(new DbQueryParameter(name, value));
		}

		#endregion Methods
	}
}
