/*
 * Item identifier that also carries an owner and, for relations, relation details.
 */
using System;
using jalsaRen.Core.Data;

namespace jalsaRen.Core.Interfaces
{
  public interface IPermissionItem : IItemIdentificator
  {
    Guid OwnerGuid { get; }

    bool IsRelation { get; }

    RelationInfo GetRelationInfo();
  }
}
