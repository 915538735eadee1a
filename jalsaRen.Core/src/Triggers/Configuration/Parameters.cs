/*
 * XML shapes for trigger parameters; TriggerParameterBase also converts a text value into the CLR
 * value that its SqlDbType calls for.
 */
using System;
using System.Data;
using System.Xml.Serialization;

namespace jalsaRen.Core.Triggers.Configuration
{
	[Serializable]
	public class AccessTokenParameter
	{
		[XmlAttribute]
		public string ApiUser { get; set; }
	}

	[Serializable]
	public class StoredProcedureParameter : TriggerParameterBase
	{
		[XmlAttribute(AttributeName = "Name")]
		public string Name { get; set; }
	}

	[Serializable]
	public class TriggerParameterBase
	{
		[XmlAttribute(AttributeName = "SourceName")]
		public string SourceName { get; set; }

		[XmlAttribute(AttributeName = "Value")]
		public string Value { get; set; }

		[XmlAttribute(AttributeName = "UseCurrentFolder")]
		public bool UseCurrentFolder { get; set; }

		[XmlAttribute(AttributeName = "NeedLoadSource")]
		public bool NeedLoadSource { get; set; }

		[XmlAttribute(AttributeName = "UsePreviousValue")]
		public bool UsePreviousValue { get; set; }

		[XmlAttribute(AttributeName = "SqlDbType")]
		public SqlDbType SqlDbType { get; set; }

		public object GetSqlValue(string value)
		{
			switch (SqlDbType)
			{
				case SqlDbType.Bit:
					// For Bit, true or false text becomes a bool and digits such as 1 become an
					// int; anything else falls through and is returned as the original string.
					if (bool.TryParse(value, out bool boolVal))
						return boolVal;
					if (int.TryParse(value, out int intVal))
						return intVal;
					break;
				case SqlDbType.UniqueIdentifier:
					// For UniqueIdentifier, null or empty becomes DBNull.Value; other text must
					// parse as a Guid or the constructor throws FormatException.
					if (string.IsNullOrEmpty(value))
						return DBNull.Value;
					return new Guid(value);
			}

			return value;
		}
	}
}
