/*
 * Dispatch interface that exposes the control's single script-callable search entry point.
 */
using System.Runtime.InteropServices;

namespace jalsaRen.Core.FulltextSearchActiveX
{
  [Guid("902C44EA-ABD0-498a-9F78-F0D8BE578759")]
  [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
  public interface IFulltextSearch
  {
    void StartSearch(string query);
  }
}
