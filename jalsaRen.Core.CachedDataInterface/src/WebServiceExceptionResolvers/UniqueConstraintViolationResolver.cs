/*
 * Resolves a unique constraint violation by changing the offending value on the local item so it
 * can be uploaded again. The column name comes from the second response parameter. A null value
 * becomes "N/A", and a string gets a unique suffix appended or increased. When the column is a
 * FileAs alias of the folder, the same value is copied into FileAs.
 */
using jalsaRen.Core.CachedDataInterface.Interfaces;
using jalsaRen.Core.Data;
using jalsaRen.Core.jalsaRenWS;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Interfaces;
using System;

namespace jalsaRen.Core.CachedDataInterface.WebServiceExceptionResolvers
{
    internal class UniqueConstraintViolationResolver : ExceptionResolverBase, IItemUploadedAfterConflictResolved
    {
        private readonly IItemStore remoteStore;

        private readonly jalsaRenWebServiceException exception;

        /// <summary>
        /// Construction throws unless the remote store and the exception are present and the return
        /// code is the unique constraint violation.
        /// </summary>
        public UniqueConstraintViolationResolver(CachedItemStore localStore, IItemStore remoteStore, OutlookItem localItem, jalsaRenWebServiceException exception)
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

            if (exception.ReturnCode != enReturnCode.rcUniqueConstraintViolation)
            {
                throw new ArgumentException("Exception ReturnCode have to be type of enReturnCode.rcUniqueConstraintViolation", "exception");
            }

            this.remoteStore = remoteStore;
            this.exception = exception;
        }

        public override bool Resolve()
        {
            ItemField itemField = localItem.GetField(ColumnName);
            if (itemField == null)
            {
                // A column missing from the local item cannot be changed, so the violation stays
                // unresolved.
                return false;
            }

            // Only null or string values are expected; any other type throws instead of returning
            // false.
            if (itemField.Value != null && !(itemField.Value is string))
            {
                throw new InvalidOperationException("Unique indexes should be related only to string value columns");
            }

            itemField.Value = itemField.Value == null ? "N/A" : jalsaRen.Core.Utility.AppendOrIncreaseUniqueSuffix((string)itemField.Value);
            // FileAs is updated only for columns registered as FileAs aliases of this folder;
            // other columns leave it unchanged.
            this.SetFieldAliasValue(ColumnName, itemField.Value);

            return true;
        }

        private void SetFieldAliasValue(string columnName, object value)
        {
          
            if (!FileAsColumnAliases.IsFileAsAlias(localItem.FolderName, columnName))
            {
                return;
            }

            localItem.GetField(FileAsColumnAliases.FILE_AS_COLUMN_NAME).Value = value;
        }

        private string ColumnName
        {
            get
            {
                // Read again on each use from the server response, which must have at least two
                // parameters with a string as the second.
                return (string)exception.Response.Parameters[1].Value;
            }
        }
    }
}
