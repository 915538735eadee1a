using System;

namespace jalsaRen.Core.GUI
{
	/// <summary>
	/// Kind of value check to apply; None means no validation.
	/// </summary>
	public enum ValidatorTypes
	{
        None,
		Decimal,
		Double, 
		Currency, 
		Int, 
		Percent,
		FileSize
	}
}
