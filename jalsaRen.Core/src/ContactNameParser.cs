/*
 * Splits a contact's display name into prefix, first name, last name and suffix with one of two
 * regular expressions, storing only groups that captured non-empty text. A name with a comma, or
 * with neither a comma nor a space, is read last-name-first; any other name is read
 * first-name-first. MiddleName is not set by this class, and ToString throws so that full names
 * are composed elsewhere.
 */
using System;
using System.Text.RegularExpressions;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core
{
	public class ContactNameParser
	{
		/// <summary>
		/// Prefix and suffix take a run of non-space characters ending in a dot, so "Dr. John Smith
		/// Jr." gives Prefix "Dr.", FirstName "John", LastName "Smith" and Suffix "Jr.".
		/// </summary>
		private const string CONTACT_FIRSTNAME_LASTNAME_REG_EX = @"\s*(?<Prefix>[^\s]*\.{1})?\s*(?<FirstName>[^\s]*)\s*(?<LastName>[^\s]*)\s*(?<Suffix>[^\s]*\.{1})?\s*";
		/// <summary>
		/// For "Smith, John", LastName stops at the comma, [,\s]* skips ", " and FirstName becomes
		/// "John". A single word such as "Smith" fills LastName only.
		/// </summary>
		private const string CONTACT_LASTNAME_FIRSTNAME_REG_EX = @"\s*(?<LastName>[^\s,]*)[,\s]*(?<FirstName>[^\s]*)\s*(?<Prefix>[^\s]*\.{1})?\s*(?<Suffix>[^\s]*\.{1})?\s*";
		public string Prefix { get; protected set; }
		public string FirstName { get; protected set; }
		public string MiddleName { get; protected set; }
		public string LastName { get; protected set; }
		public string Suffix { get; protected set; }

		public ContactNameParser(string contactName)
		{
			if (string.IsNullOrEmpty(contactName))
			{
				return;
			}

			contactName = contactName.Trim();

			if (!contactName.Contains(" ") && !contactName.Contains(","))
			{
				ParseContactName(contactName, CONTACT_LASTNAME_FIRSTNAME_REG_EX);
				return;
			}

			if (contactName.Contains(","))
			{
				ParseContactName(contactName, CONTACT_LASTNAME_FIRSTNAME_REG_EX);
				return;
			}

			ParseContactName(contactName, CONTACT_FIRSTNAME_LASTNAME_REG_EX);
		}

		public ContactNameParser(string contactName, string contactNameRegEx)
		{
			if (string.IsNullOrEmpty(contactName))
			{
				return;
			}

			if (string.IsNullOrEmpty(contactNameRegEx))
			{
				throw new ArgumentNullException(nameof(contactNameRegEx));
			}

			ParseContactName(contactName, contactNameRegEx);
		}

		protected ContactNameParser()
		{ }

		private void ParseContactName(string contactName, string contactNameRegEx)
		{
			if (contactName.IsNullOrWhiteSpace())
			{
				return;
			}

			// Both patterns can match empty text, so a match is always found. Groups that captured
			// nothing are skipped by the checks below, and their properties stay null.
			Match match = Regex.Match(contactName, contactNameRegEx);

			Group prefix = match.Groups["Prefix"];
			if (prefix != null && prefix.Success && !string.IsNullOrEmpty(prefix.Value))
			{
				Prefix = prefix.Value;
			}

			Group firstName = match.Groups["FirstName"];
			if (firstName != null && firstName.Success && !string.IsNullOrEmpty(firstName.Value))
			{
				FirstName = firstName.Value;
			}

			Group lastName = match.Groups["LastName"];
			if (lastName != null && lastName.Success && !string.IsNullOrEmpty(lastName.Value))
			{
				LastName = lastName.Value;
			}

			Group suffix = match.Groups["Suffix"];
			if (suffix != null && suffix.Success && !string.IsNullOrEmpty(suffix.Value))
			{
				Suffix = suffix.Value;
			}
		}

		public bool IsFirstNameOrLastNameNull()
		{
			// True for single-word names, which set only LastName.
			return string.IsNullOrEmpty(FirstName) || string.IsNullOrEmpty(LastName);
		}

		public override string ToString()
		{
			throw new InvalidOperationException("Full name could not be composed by ToString call. Use ComposeFullName method of NamingStandards class instead.");
		}
	}
}
