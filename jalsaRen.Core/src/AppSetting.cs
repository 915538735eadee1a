/*
 * Reads appSettings values by key out of a loaded XML configuration document. The indexer first
 * checks whether the key is one of two keys that have an encrypted counterpart. If that
 * counterpart holds a non-empty value, it goes through Security.Decrypt; otherwise the plain key
 * is looked up through SearchXmlForKey.
 */
using System.Xml;

namespace jalsaRen.Core
{
	/// <summary>
	/// Usage of "public" members to simplify decryption of values when "Xml" needed.
	/// </summary>
	public class AppSetting
	{
		public const string SQL_CONNECTION_CONNECTION_STRING_KEY = "sqlConnection.ConnectionString";
		public const string SMTP_PASSWORD_KEY = "smtpPassword";
		private const string SQL_CONNECTION_CONNECTION_STRING_ENCRYPTED_KEY = "sqlConnection.ConnectionStringEncrypted";
		private const string SMTP_PASSWORD_ENCRYPTED_KEY = "smtpPasswordEncrypted";

		private readonly XmlDocument xmldoc;

		public AppSetting(XmlDocument xmldoc)
		{
			this.xmldoc = xmldoc;
		}

		protected internal XmlDocument XmlDocument
		{
			get
			{
				return xmldoc;
			}
		}

		/// <summary>
		/// Returns null when the encrypted entry is empty or absent and the plain entry is absent
		/// or has no value attribute.
		/// </summary>
		public string this[string searchKey]
		{
			get
			{
				if (searchKey == SQL_CONNECTION_CONNECTION_STRING_KEY || searchKey == SMTP_PASSWORD_KEY)
				{
					string encryptedKey = searchKey == SQL_CONNECTION_CONNECTION_STRING_KEY ? SQL_CONNECTION_CONNECTION_STRING_ENCRYPTED_KEY : SMTP_PASSWORD_ENCRYPTED_KEY;

					string existingEncrypted = SearchXmlForKey(encryptedKey);
					if (!string.IsNullOrEmpty(existingEncrypted))
					{
						return Security.Decrypt(existingEncrypted);
					}
				}

				return SearchXmlForKey(searchKey);
			}
		}

		/// <summary>
		/// Takes the first add element under /configuration/appSettings whose key attribute equals
		/// searchKey. A missing node or a missing value attribute gives null, while an empty value
		/// attribute gives an empty string.
		/// </summary>
		private string SearchXmlForKey(string searchKey)
		{
			string selectQuery = "/configuration/appSettings/add[@key='" + searchKey + "']";
			var node = xmldoc.SelectSingleNode(selectQuery);

			if (node == null || node.Attributes["value"] == null)
			{
				return null;
			}

			return node.Attributes["value"].Value;
		}
	}
}
