/*
 * Reads a document's revision rows from the local item store, and asks the server through
 * FileStore to remove a revision or make one active. The delete and edit permissions are each
 * requested on first use and then cached for the life of the instance. GetLocalRevisions records
 * the highest revision it finds, and GetLatestLocalRevision only returns that recorded value.
 * Until a load has found rows, GetLatestLocalRevision returns -1.
 */
using System;
using System.Data;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using ModulePermission = jalsaRen.Core.Data.Permissions.ModulePermission;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Synchronization;

namespace EFDocument
{
    public class DocumentRevisionsService
    {
        private readonly Guid documentGuid;
        private readonly ILocalItemStore itemStore;
        private readonly OutlookItem document;
        private readonly PermissionsManager permissionsManager;

        /// <summary>
        /// Null until CanDeleteRevisions is first read; after that it holds the answer, so the
        /// permissions manager is asked at most once per instance.
        /// </summary>
        private bool? canDeleteRevisions;
        public bool CanDeleteRevisions
        {
            get
            {
                if (!canDeleteRevisions.HasValue)
                {
                    canDeleteRevisions = permissionsManager.RequestModulePermission(ModulePermission.mpDelete, document);
                }

                return canDeleteRevisions.Value;
            }
        }

        /// <summary>
        /// Same caching as canDeleteRevisions, but for the edit permission that governs activation.
        /// </summary>
        private bool? canActivateRevision;
        public bool CanActivateRevision
        {
            get
            {
                if (!canActivateRevision.HasValue)
                {
                    canActivateRevision = permissionsManager.RequestModulePermission(ModulePermission.mpEdit, document);
                }

                return canActivateRevision.Value;
            }
        }

        /// <summary>
        /// Holds -1 when nothing has been loaded or the last query returned no rows. Otherwise it
        /// is the Revision of the first row, which is the highest because the query sorts
        /// descending.
        /// </summary>
        private int latestRevision = -1;

        public DocumentRevisionsService(OutlookItem document, IUserLicenseLocalItemStore itemStore)
        {
            if (document == null) throw new ArgumentNullException("document");
            if (itemStore == null) throw new ArgumentNullException("itemStore");

            documentGuid = document.ItemGuid;
            this.document = document;
            this.itemStore = itemStore;
            permissionsManager = PermissionsManager.Create(itemStore);
        }

        public DataTable GetLocalRevisions()
        {
            // Name drops the last extension. For "a.b.docx", REVERSE finds '.' at position 5 and
            // LEN is 8, so the length is 8-5+1=4. Starting at 0 yields "a.b" (3 chars). With no
            // dot CHARINDEX is 0 and the whole name is kept. Rows in the History state are
            // excluded.
            string search = $@"
                SELECT *, SUBSTRING([FileAs], 0, LEN([FileAs]) - CHARINDEX('.', REVERSE([FileAs])) + 1) AS Name
                FROM [RevisionsHistory]
                WHERE [DocumentGUID] = '{documentGuid}' AND [ItemState] <> {(int)ItemState.History}
                ORDER BY [Revision] DESC";

            var result = itemStore.SearchItemsIntoDataSet(search);
            // Reset before reading, so an empty result or a missing table never leaves the
            // revision from an earlier call.
            latestRevision = -1;
            if (result != null && result.Tables.Count > 0)
            {
                DataTable table = result.Tables[0];
                if (table.Rows.Count > 0)
                {
                    // The cast expects the Revision column to hold an int.
                    latestRevision = (int)table.Rows[0]["Revision"];
                }

                return table;
            }

            // Null when the store returned no data set or no table; in that case latestRevision
            // stays -1.
            return null;
        }

        public int GetLatestLocalRevision()
        {
            return latestRevision;
        }

        public bool DeleteRevisionOnTheServer(int revision)
        {
            // Without delete permission this returns false without contacting the server. The
            // FileStore is created and disposed on every call.
            if (!CanDeleteRevisions)
            { return false; }

            using (FileStore store = new FileStore(itemStore))
            {
                return store.RemoveAttachment(documentGuid, revision);
            }
        }

        public bool ActivateRevisionOnServer(int revision)
        {
            // Without edit permission this returns false, which ActivateRevision in the form turns
            // into an exception.
            if (!CanActivateRevision)
            { return false; }

            using (FileStore store = new FileStore(itemStore))
            {
                return store.ActivateItemAttachmentRevision(documentGuid, revision);
            }
        }
    }
}
