/*
 * Common Office item fields: categories, file-as text and importance.
 */
using jalsaRen.Core.Enums;

namespace jalsaRen.Core.Interfaces.Office
{
  public interface IOfficeItemBase
  {
    string Categories { get; }

    string FileAs { get; }

    Importance Importance { get; set; }
  }
}
