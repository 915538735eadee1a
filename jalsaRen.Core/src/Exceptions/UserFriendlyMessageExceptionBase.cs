namespace jalsaRen.Core.Exceptions
{
	using System;

	/// <summary>Base class for Exception which provide user friendly message which should be displayed to user.</summary>
	public abstract class UserFriendlyMessageExceptionBase : Exception
	{
		#region Constructors

		/// <summary>Creates a new instance of <see cref="UserFriendlyMessageExceptionBase" />.</summary>
		/// <param name="message">The message that describes the error.</param>
		protected UserFriendlyMessageExceptionBase(string message) : base(message)
		{
		}

		/// <summary>Creates a new instance of <see cref="UserFriendlyMessageExceptionBase" />.</summary>
		/// <param name="message">The message that describes the error.</param>
		/// <param name="innerException">An instance of System.Exception representing the inner exception that lead to this exception being thrown. If innerException is not a null reference, the current exception is raised in a catch block that handles innerException.</param>
		protected UserFriendlyMessageExceptionBase(string message, Exception innerException)
			: base(message, innerException)
		{
		}

		#endregion Constructors

		#region Properties

		/// <summary>Gets user friendly message which should be displayed to user.</summary>
		/// <value>User friendly message which should be displayed to user.</value>
		public abstract string UserFriendlyMessage { get; }

		#endregion Properties
	}
}
