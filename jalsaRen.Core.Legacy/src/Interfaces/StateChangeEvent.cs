/*
 * Callback that reports a state text with current and total item counts.
 */
namespace jalsaRen.Core.Interfaces
{
  public delegate void StateChangeEvent(string stateText, int currentItem, int totalItems);
}
