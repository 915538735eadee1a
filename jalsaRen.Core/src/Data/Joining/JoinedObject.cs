/*
 * Serializable base for join descriptions, holding only the joined table's alias.
 */
using System;

namespace jalsaRen.Core.Data.Joining
{
    [Serializable()]
    public abstract class JoinedObject : IJoinedObject
    {
        public string TableAlias { get; set; }
    }
}
