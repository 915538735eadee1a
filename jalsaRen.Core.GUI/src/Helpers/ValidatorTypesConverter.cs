using System;

namespace jalsaRen.Core.GUI
{
	/// <summary>
	/// Maps the GUI validator kinds to the core ones that NumericValidator and the table
	/// definitions use, and back; kinds the core does not know fall to their nearest core kind.
	/// </summary>
	public static class ValidatorTypesConverter
	{
		public static Core.Enums.ValidatorTypes ToCore(this ValidatorTypes validatorType)
		{
			switch (validatorType)
			{
				case ValidatorTypes.Int:
				case ValidatorTypes.Int64:
					return Core.Enums.ValidatorTypes.Int;
				case ValidatorTypes.Decimal:
				case ValidatorTypes.Double:
				case ValidatorTypes.Scientific:
					return Core.Enums.ValidatorTypes.Double;
				case ValidatorTypes.Currency:
					return Core.Enums.ValidatorTypes.Currency;
				case ValidatorTypes.Percent:
					return Core.Enums.ValidatorTypes.Percent;
				case ValidatorTypes.FileSize:
					return Core.Enums.ValidatorTypes.FileSize;
				default:
					return Core.Enums.ValidatorTypes.None;
			}
		}

		public static ValidatorTypes ToGui(this Core.Enums.ValidatorTypes validatorType)
		{
			return (ValidatorTypes)Enum.Parse(typeof(ValidatorTypes), validatorType.ToString());
		}
	}
}
