/*
 * Relation able to save or remove itself through an item store.
 */
using jalsaRen.Core.Data;

namespace jalsaRen.Core.Interfaces
{
  public interface IRelation
  {
    bool SaveRelation(IItemStore itemStore);

    bool RemoveRelation(IItemStore itemStore);
  }
}
