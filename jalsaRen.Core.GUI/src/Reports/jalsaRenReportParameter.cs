/*
 * Holds one report parameter's name, prompt, data type and current value. SetParameterValue
 * converts incoming values by DataType, and GetParameterValueAsString turns them back into text,
 * joining multi-value strings with ';'.
 */
using System;

namespace jalsaRen.Core.GUI.Reports
{
	public class jalsaRenReportParameter
	{
		public jalsaRenReportParameter(string name, string prompt, string dataType)
		{
			Name = name;
			Prompt = prompt;
			DataType = dataType;
		}

		public string DataType { get; private set; }
		public string Name { get; private set; }
		public string Prompt { get; private set; }
		public object Value { get; set; }

		public bool MultiValue { get; set; }
		public string Label { get; set; }

		public bool Nullable { get; set; }

		/// <summary>
		/// True once a value is set, or always when the parameter accepts null.
		/// </summary>
		public bool Entered
		{
			get {return Value != null || Nullable;}
		}

		public bool Hidden { get; set; }

		public override string ToString()
		{
			return Name;
		}

		private const char MULTI_VALUE_PARAMETER_VALUES_SEPARATOR = ';';

		internal string GetParameterValueAsString()
		{
			if(!MultiValue)
				return Convert.ToString(Value);

			if(Value == null)
				return String.Empty;
			// Value is cast to string[], so {"a","b"} becomes "a;b".
			return String.Join(MULTI_VALUE_PARAMETER_VALUES_SEPARATOR.ToString(), (string[])Value);
		}

		internal void SetParameterValue(object value)
		{
			// Null input leaves the current Value unchanged.
			if(value == null)
				return;

			switch(DataType)
			{
				case "DateTime":
					{
						DateTime tmp;
						if(value != null && DateTime.TryParse(value.ToString(), out tmp))
						{
							Value = tmp;
							return;
						}
					}
					// Text that fails to parse leaves Value unchanged.
					return;
				case "Boolean":
					{
						bool tmp;
						if(value != null && Boolean.TryParse(value.ToString(), out tmp))
						{
							Value = tmp;
							return;
						}
					}
					return;
				case "String":
					// For a multi-value parameter, one string such as "a;b" is split into
					// {"a","b"}.
					if (MultiValue && value.GetType() != typeof (string[]))
					{
						Value = ((string) value).Split(MULTI_VALUE_PARAMETER_VALUES_SEPARATOR);
						return;
					}
					break;
			}

			// Other data types, and string arrays, are stored as given.
			Value = value;
		}
	}
}
