/*
 * Base class for resolvers that repair the local cache after the web service rejects an upload. It
 * holds the local store and the conflicting item, and both must be non-null. It also provides
 * ReassignItemRelations, which moves relations from a local duplicate to the server's copy and
 * then deletes the duplicate.
 */
using jalsaRen.Core.CachedDataInterface.Interfaces;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using System;
using System.Data.SqlTypes;

namespace jalsaRen.Core.CachedDataInterface.WebServiceExceptionResolvers
{
    internal abstract class ExceptionResolverBase : IWebExceptionResolver
    {
        protected readonly CachedItemStore localStore;

        protected readonly OutlookItem localItem;

        /// <summary>
        /// Returns true when the conflict was handled. Subclasses may also change localItem or
        /// delete cached items.
        /// </summary>
        public abstract bool Resolve();

        public ExceptionResolverBase(CachedItemStore localStore, OutlookItem localItem)
        {            
            if (localStore == null)
            {
                throw new ArgumentNullException("localStore");
            }

            if (localItem == null)
            {
                throw new ArgumentNullException("localItem");
            }

            this.localStore = localStore;
            this.localItem = localItem;
        }

        /// <summary>
        /// Stays null unless a subclass sets it; ForeignKeyViolationResolver sets it to false after
        /// clearing a column.
        /// </summary>
        public bool? DiscardChanges { get; protected set; }

        protected void ReassignItemRelations(Guid sourceItemGuid, Guid destinationItemGuid)
        {
            OutlookItem[] relationItems = new jalsaRen.Core.Data.RelationsManager(localStore).GetRelationItems(sourceItemGuid);
            if ((relationItems != null) && (relationItems.Length != 0))
            {
                foreach (OutlookItem item in relationItems)
                {
                    Guid guid = (Guid)item["ItemGUID1"];
                    Guid guid2 = (Guid)item["ItemGUID2"];
                    // A missing Direction reads as 0.
                    byte? nullable = item.GetByte("Direction", 0);
                    if (guid == sourceItemGuid)
                    {
                        item["ItemGUID1"] = destinationItemGuid;
                    }
                    if (guid2 == sourceItemGuid)
                    {
                        item["ItemGUID2"] = destinationItemGuid;
                    }

                    // An undirected relation (Direction 0) is swapped when ItemGUID1 sorts after
                    // ItemGUID2 under SqlGuid ordering, which differs from Guid.CompareTo. The
                    // comparison is made after both ends have been redirected.
                    if ((nullable == 0) && (new SqlGuid((Guid)item["ItemGUID1"]) > new SqlGuid((Guid)item["ItemGUID2"])).IsTrue)
                    {
                        item.SwapRelation();
                    }

                    localStore.SaveItem(item);
                }
            }

            // Runs even when there are no relations, and deletes the source item from localItem's
            // folder.
            localStore.DeleteItemWithRelations(sourceItemGuid, localItem.FolderName);
        }
    }
}
