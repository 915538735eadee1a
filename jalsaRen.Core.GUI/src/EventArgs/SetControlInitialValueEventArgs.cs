/*
 * Pairs a field name with an initial value and rejects an empty name or a null value; the
 * protected constructor skips both checks and leaves both values null.
 */
using System;

namespace jalsaRen.Core.GUI.EventArgs
{
	public class SetControlInitialValueEventArgs : System.EventArgs
	{
		public SetControlInitialValueEventArgs(string fieldName, object value)
		{
			if (string.IsNullOrEmpty(fieldName))
				throw new ArgumentNullException(nameof(fieldName));
			if (value == null)
				throw new ArgumentNullException(nameof(value));

			FieldName = fieldName;
			Value = value;
		}

		protected SetControlInitialValueEventArgs()
		{
		}

		public string FieldName { get; }
		public object Value { get; }
	}
}
