/*
 * Maps a ValidatorTypes value to a numeric format string. Currency and Double get a decimal part
 * from AddMaskForDecimalPlaces, while None and unlisted types throw.
 */
using jalsaRen.Core.Enums;
using System;

namespace jalsaRen.Core
{
	public class NumericValidator
	{
		private const int DEFAULT_DECIMAL_PLACES = 2;
		public const string FILE_SIZE_SUFFIX = "kB";

		public static string GetFormatMask(ValidatorTypes validatorType, int? decimalPlaces = null)
		{
			switch (validatorType)
			{
				case ValidatorTypes.Currency:
					return AddMaskForDecimalPlaces("###,###,###,###,##0", decimalPlaces);

				case ValidatorTypes.Double:
					return AddMaskForDecimalPlaces("##############0", decimalPlaces);

				case ValidatorTypes.Int:
					return "d"; 

				case ValidatorTypes.Percent:
					return "###,##0.0# %";

				case ValidatorTypes.FileSize:
					return "###,###,##0 " + FILE_SIZE_SUFFIX;

				case ValidatorTypes.None:
					throw new InvalidOperationException("Validator of type None does not have any format mask");

				default:
					throw new NotImplementedException();
			}
		}

		private static string AddMaskForDecimalPlaces(string formatMask, int? decimalPlaces = null)
		{
			string returnMask = formatMask;
			// With decimalPlaces null, the default of 2 turns "##############0" into
			// "##############0.00"; a count of 0 or below leaves the mask without a decimal point.
			var places = decimalPlaces ?? DEFAULT_DECIMAL_PLACES;
			if (places > 0)
			{
				returnMask = formatMask + "." + new string('0', places);
			}

			return returnMask;
		}
	}
}
