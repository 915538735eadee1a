/*
 * Callback for a changed item that receives its store, the item and the previous version.
 */
using jalsaRen.Core.Data;

namespace jalsaRen.Core.Interfaces
{
  public delegate void ItemChangedDelegate(ILocalItemStore itemStore, OutlookItem diItem, OutlookItem previousVersion);
}
