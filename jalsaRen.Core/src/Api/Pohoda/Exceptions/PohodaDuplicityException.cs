/*
 * Reports a value found more than once in a field while importing from a module. It carries a
 * technical message built from the folder, field and value, and returns the caller's user-friendly
 * text unchanged.
 */
using System;
using jalsaRen.Core.Exceptions;


namespace jalsaRen.Core.Api.Pohoda.Exceptions
{
	public class PohodaDuplicityException : UserFriendlyMessageExceptionBase
	{
		private readonly string userFriendlyMessage;

		public PohodaDuplicityException(string userFriendlyMessage, string folderName, string fieldName, string value)
			: base("Could not import item from '" + folderName + "' module, duplicity occured. Value '" + value + "' of '" + fieldName + "' field occured more than once")
		{
			// All four arguments must be non-empty; an empty string also throws
			// ArgumentNullException.
			if (string.IsNullOrEmpty(userFriendlyMessage))
			{
				throw new ArgumentNullException("userFriendlyMessage");
			}

			if (string.IsNullOrEmpty(folderName))
			{
				throw new ArgumentNullException("folderName");
			}

			if (string.IsNullOrEmpty(fieldName))
			{
				throw new ArgumentNullException("fieldName");
			}

			if (string.IsNullOrEmpty(value))
			{
				throw new ArgumentNullException("value");
			}

			this.userFriendlyMessage = userFriendlyMessage;
		}

		public override string UserFriendlyMessage
		{
			get { return userFriendlyMessage; }
		}
	}
}
