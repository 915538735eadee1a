/*
 * Rounds a number to a fixed count of decimals with no grouping; for example, 2 places turns
 * 3.14159 into 3.14.
 */
namespace jalsaRen.Core.Formating {
  public class NumericFormatter {
    private readonly double value;
    private readonly int decimalPlaces;

    public NumericFormatter(double value, int decimalPlaces)
    {
      this.value = value;
			this.decimalPlaces = decimalPlaces;
    }

    public string Format() {
      return string.Format("{0:0." + new string('0', decimalPlaces) + "}", value);
    }
  }
}
