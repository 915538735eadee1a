namespace jalsaRen.Core.Exceptions
{
	using System;

	/// <summary>Base class for Exception which provide a simple user friendly message which should be displayed to user.</summary>
	public class BasicUserFriendlyMessageException : UserFriendlyMessageExceptionBase
	{
		#region Constructors

		/// <summary>Creates a new instance of <see cref="BasicUserFriendlyMessageException" />.</summary>
		/// <param name="applicationName">Name of the application from which was this exception thrown using JalsaRenExcetionWrapper.</param>
		/// <param name="itemGuid">ItemGuid of related item.</param>
		/// <param name="folderName">Outlook folder name of the related item.</param>
		/// <param name="message">The message that describes the error.</param>
		public BasicUserFriendlyMessageException(string applicationName, Guid itemGuid, string folderName, string message)
			: base(message)
		{
			// An empty application name is rejected with ArgumentNullException as well as a null
			// one.
			if (string.IsNullOrEmpty(applicationName))
			{
				throw new ArgumentNullException("applicationName");
			}
			// An empty Guid for itemGuid is accepted; only the folder name is checked.
			if (string.IsNullOrEmpty(folderName))
			{
				throw new ArgumentNullException("folderName");
			}

			this.ApplicationName = applicationName;
			this.ItemGuid = itemGuid;
			this.FolderName = folderName;
		}

		#endregion Constructors

		#region Properties
        
		/// <summary>Gets the application name from which was this exception thrown using JalsaRenExcetionWrapper.</summary>
		public string ApplicationName { get; private set; }

		/// <summary>Gets ItemGuid of item which broke to throw this exception.</summary>
		/// <value>ItemGuid Guid used identificate item which broke to throw this exception.</value>
		public Guid ItemGuid { get; private set; }
		
		/// <summary>Gets Outlook folder name of item which broke to throw this exception.</summary>
		/// <value>Outlook folder name of the item which broke to throw this exception.</value>
		public string FolderName { get; private set; }

		/// <summary>Gets user friendly message which should be displayed to user.</summary>
		/// <value>User friendly message which should be displayed to user.</value>
		public override string UserFriendlyMessage
		{
			get
			{
				// The user-facing text is the exception message passed to the constructor,
				// unchanged.
				return this.Message;
			}
		}

		#endregion Properties
	}
}
