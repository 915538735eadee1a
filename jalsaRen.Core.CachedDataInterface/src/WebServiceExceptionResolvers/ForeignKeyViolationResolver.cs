/*
 * Handles a foreign key violation from the web service, using the column name carried in the
 * server response. For the folder and column pairs in a static table, the local item is deleted.
 * Otherwise, if the folder schema has that column and it is nullable, the column is cleared on the
 * local item and DiscardChanges becomes false. In every other case the method returns false and
 * the violation stays unresolved.
 */
using jalsaRen.Core.CachedDataInterface.Interfaces;
using jalsaRen.Core.Data;
using jalsaRen.Core.jalsaRenWS;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace jalsaRen.Core.CachedDataInterface.WebServiceExceptionResolvers
{
    internal class ForeignKeyViolationResolver : ExceptionResolverBase
    {
        private readonly IItemStore remoteStore;

        private readonly jalsaRenWebServiceException exception;

        private readonly IOutlookApplication outlookApplication;

        /// <summary>
        /// Maps a folder name to the foreign key columns for which deleting the item is the only
        /// resolution.
        /// </summary>
        private static readonly Dictionary<string, HashSet<string>> _itemsToBeRemoved = new Dictionary<string, HashSet<string>>
        {
            {
                "EnumValuesRelations",
                new HashSet<string>
                {
                    "EnumValueGUID"
                }
            },
            {
                "TeamRoles",
                new HashSet<string>
                {
                    "RelationDataGUID",
                    "GroupGUID"
                }
            },
            {
                "WorkflowHistory",
                new HashSet<string>
                {
                    "ChildStatusGUID"
                }
            }
        };

        /// <summary>
        /// Every argument is checked, and the exception must carry the foreign key violation return
        /// code or construction throws.
        /// </summary>
        public ForeignKeyViolationResolver(CachedItemStore localStore, IItemStore remoteStore, OutlookItem localItem, jalsaRenWebServiceException exception, IOutlookApplication outlookApplication)
            : base(localStore, localItem)
        {
            if (remoteStore == null)
            {
                throw new ArgumentNullException("remoteStore");
            }

            if (exception == null)
            {
                throw new InvalidOperationException("Exception object has not been initialized");
            }

            if (exception.ReturnCode != enReturnCode.rcForeignKeyViolation)
            {
                throw new ArgumentException("Exception ReturnCode have to be type of enReturnCode.rcForeignKeyViolation", "exception");
            }

            if (outlookApplication == null)
            {
                throw new ArgumentNullException("outlookApplication");
            }

            this.remoteStore = remoteStore;
            this.exception = exception;
            this.outlookApplication = outlookApplication;
        }

        public override bool Resolve()
        {
            HashSet<string> value;
            //Some foreign key violations cannot be resolved by local table modification, since every edit overrides it but server
            //state gets revalidated and the error persists. Related items must be removed instead.
            if (_itemsToBeRemoved.TryGetValue(localItem.FolderName, out value) && value.Contains(ColumnName))
            {
                localStore.DeleteItem(localItem);
                return true;
            }

            // SingleOrDefault gives null when no column matches and throws if more than one does.
            jalsaRen.Core.Data.DatabaseColumn databaseColumn = localStore.GetFields(localItem.FolderName).Where(x => x.ColumnName == ColumnName).SingleOrDefault();
            // A column that is missing or not nullable cannot be cleared, so the violation is
            // reported as unresolved.
            if ((databaseColumn == null) || !databaseColumn.Nullable)
            {
                return false;
            }

            localItem.GetField(ColumnName).Value = null;
            // Only this path sets the flag; the deletion and failure paths leave it null.
            DiscardChanges = false;
            return true;
        }

        /// <summary>
        /// Read again on each access from the second parameter of the server response, which must
        /// exist and hold a string.
        /// </summary>
        private string ColumnName
        {
            get
            {
                return (string)exception.Response.Parameters[1].Value;
            }
        }
    }
}
