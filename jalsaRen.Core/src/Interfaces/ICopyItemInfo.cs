/*
 * Contract for copy information that writes itself into a Hashtable of dialog parameters.
 */
using System.Collections;


namespace jalsaRen.Core.Interfaces
{
  public interface ICopyItemInfo
  {
    void AddToParameters(Hashtable parameters);
  }
}
