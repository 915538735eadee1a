/*
 * Plain exception that carries only a message about a missing Pohoda value.
 */
using System;


namespace jalsaRen.Core.Api.Pohoda.Exceptions
{
	public class PohodaMissingValueException : Exception
	{
		public PohodaMissingValueException(string message)
			: base(message)
		{  }
	}
}
