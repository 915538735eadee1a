/*
 * Carries a relation, the kind of change made to it and a direction flag as an immutable payload,
 * storing each value exactly as passed without null checks.
 */
using System;
using System.Runtime.InteropServices;
using jalsaRen.Core.Data;

namespace jalsaRen.Core.OutlookAccess
{
    [ComVisible(false)]
    public class RelationChangedEventArgs
    {
        #region Ctor

        public RelationChangedEventArgs(UniqueRelation relation, ItemChangeType changeType, Boolean differDirection)
        {
            Relation = relation;
            ChangeType = changeType;
            DifferDirection = differDirection;
        }

        #endregion

        public UniqueRelation Relation { get; }

        public ItemChangeType ChangeType { get; }

        public Boolean DifferDirection { get; }
    }
}
