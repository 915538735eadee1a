using System.Globalization;
using jalsaRen.Core.Data;

namespace jalsaRen.Core.Interfaces
{
  /// <summary>
  /// Enumeration values, served by the enumerations plug-in (*.Enumerations.dll).
  /// </summary>
  public interface IEnumerations
  {
    DataBindingItem[] LoadEnumerations(string enumName, CultureInfo culture);

    string GetEnumValue(string itemId, string enumName, CultureInfo culture);
  }
}
