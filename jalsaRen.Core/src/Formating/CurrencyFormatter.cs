/*
 * Turns a number into grouped text with a fixed count of decimals and an optional currency suffix,
 * by building one composite format string.
 */
using System.Text;

namespace jalsaRen.Core.Formating {
  public class CurrencyFormatter {
    private readonly int decimalPlaces;
    private readonly double number;
    private readonly string currency;

    public CurrencyFormatter(double number, int decimalPlaces, string currency = null) {
      this.currency = currency;
      this.decimalPlaces = decimalPlaces;
      this.number = number;
    }

    public string Format() {
      StringBuilder format = new StringBuilder();
      format.Append("{0:###,###,###,##0.");
      format.Append(new string('0', decimalPlaces));
      if (!string.IsNullOrEmpty(currency)) {
        format.Append(" ");
        format.Append(currency);
      }
      format.Append("}");

      // For 1234.5 with 2 places and USD the format is {0:###,###,###,##0.00 USD}, giving 1,234.50
      // USD where the current culture groups with commas.
      return string.Format(format.ToString(), number).Trim();
    }
  }
}
