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
		FileSize,
		Int64,
		Scientific,

		// The same kinds under the names that the numeric boxes use.
		Float = Double,
		Integer = Int,
		Integer32 = Int,
		Integer64 = Int64,
		Number = Int,
		Percentage = Percent,
		Percentual = Percent
	}
}
