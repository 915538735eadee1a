namespace jalsaRen.Core.Extensions
{
	using System;

	/// <summary>Class containing extensions methods for objects implementing IComparable interface.</summary>
	public static class IComparableExtensions
	{
		#region Methods

		/// <summary>Returns true when instance is equal to other object according to IComparable.CompareTo(object other) method.</summary>
		/// <param name="other">An object to compare with this instance.</param>
		/// <returns>True when instance is equal to other object according to IComparable.CompareTo(object other) method.</returns>
		public static bool IsEqualTo(this IComparable instance, IComparable other)
		{
			// A null instance throws NullReferenceException rather than ArgumentNullException,
			// matching what an instance method call on null would raise.
			if (instance == null)
			{
				throw new NullReferenceException();
			}
			
			// Other must not be null either; CompareTo is never called with a null argument here.
			if (other == null)
			{
				throw new ArgumentNullException("other");
			}

			// Only the sign of CompareTo matters; implementations may return any magnitude, so
			// compare against zero rather than specific values like 1 or -1.
			return instance.CompareTo(other) == 0;
		}

		/// <summary>Returns true when instance is greater than to other object according to IComparable.CompareTo(object other) method.</summary>
		/// <param name="other">An object to compare with this instance.</param>
		/// <returns>True when instance is greater than to other object according to IComparable.CompareTo(object other) method.</returns>
		public static bool IsGreaterThan(this IComparable instance, IComparable other)
		{
			if (instance == null)
			{
				throw new NullReferenceException();
			}
			
			if (other == null)
			{
				throw new ArgumentNullException("other");
			}

			return instance.CompareTo(other) > 0;
		}

		/// <summary>Returns true when instance is greater than or equal to other object according to IComparable.CompareTo(object other) method.</summary>
		/// <param name="other">An object to compare with this instance.</param>
		/// <returns>True when instance is greater than or equal to other object according to IComparable.CompareTo(object other) method.</returns>
		public static bool IsGreaterThanOrEqualTo(this IComparable instance, IComparable other)
		{
			// Same null rules as IsEqualTo: null instance gives NullReferenceException, null other
			// gives ArgumentNullException.
			if (instance == null)
			{
				throw new NullReferenceException();
			}
			
			if (other == null)
			{
				throw new ArgumentNullException("other");
			}

			return instance.CompareTo(other) >= 0;
		}

		/// <summary>Returns true when instance is less than to other object according to IComparable.CompareTo(object other) method.</summary>
		/// <param name="other">An object to compare with this instance.</param>
		/// <returns>True when instance is less than to other object according to IComparable.CompareTo(object other) method.</returns>
		public static bool IsLessThan(this IComparable instance, IComparable other)
		{
			if (instance == null)
			{
				throw new NullReferenceException();
			}
			
			if (other == null)
			{
				throw new ArgumentNullException("other");
			}

			// Mixing types is left to the instance's CompareTo, which may throw ArgumentException
			// when other is of a different type.
			return instance.CompareTo(other) < 0;
		}

		/// <summary>Returns true when instance is less than or equal to other object according to IComparable.CompareTo(object other) method.</summary>
		/// <param name="other">An object to compare with this instance.</param>
		/// <returns>True when instance is less than or equal to other object according to IComparable.CompareTo(object other) method.</returns>
		public static bool IsLessThanOrEqualTo(this IComparable instance, IComparable other)
		{
			if (instance == null)
			{
				throw new NullReferenceException();
			}
			
			if (other == null)
			{
				throw new ArgumentNullException("other");
			}

			return instance.CompareTo(other) <= 0;
		}

		#endregion Methods
	}
}
