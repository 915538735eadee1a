namespace jalsaRen.Core.CachedDataInterface.Triggers
{
    using jalsaRen.Core.Data;
    using jalsaRen.Core.Enums;
    using jalsaRen.Core.Interfaces;
    using jalsaRen.Core.Modules;
    using jalsaRen.Core.OutlookAccess.Interfaces;
    using jalsaRen.Core.Triggers;
    using jalsaRen.Core.Triggers.Configuration;
using System;
    using System.Collections;

    /// <summary>
    /// Represents the trigger which automatically updates local version of the document if it's outdated.
    /// </summary>
    public class UpdateLocalDocument : TriggerActionBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateLocalDocument"/> class.
        /// </summary>
        /// <param name="triggerDefinition">The trigger definition.</param>
        public UpdateLocalDocument(TriggerDefinition triggerDefinition)
            : base(triggerDefinition)
        {
        }

        /// <summary>
        /// Executes the specified item store.
        /// </summary>
        /// <param name="itemStore">The item store.</param>
        /// <param name="remoteStore">The remote store.</param>
        /// <param name="item">The item.</param>
        /// <param name="outlookApplication">The outlook application.</param>
        /// <param name="serverItem">if set to <c>true</c> [server item].</param>
        /// <param name="oldItem">The old item.</param>
        public override void Execute(CachedItemStore itemStore, jalsaRen.Core.Interfaces.IRemoteItemStore remoteStore, OutlookItem item, IOutlookApplication outlookApplication, bool? serverItem, OutlookItem oldItem)
        {
            // A copy already present in the local temp path is left alone, so a document open
            // there is never overwritten.
            if (!FileSystem.CurrentDocumentExistsInLocalTempPath(item.ItemGuid))
            {
                var documentPath = AttachmentUtility.GetDocumentLocalPath(item.ItemGuid, item.FileAs);
                // States other than Updated and Outdated leave the document untouched.
                switch (AttachmentUtility.GetEmailOfflineState(itemStore, item.ItemGuid))
                {
                    case OfflineDocumentsStates.OFFLINE:
                        // An up-to-date offline copy is refreshed only when the global setting to
                        // keep offline binary data is on; a new settings manager is built on each
                        // run.
                        if (new GlobalSettingsManager(itemStore, null).AutoKeepOfflineBinaryData)
                        {
                            DownloadOrUpdateDocument(itemStore, item, documentPath);
                        }

                        break;

                    case OfflineDocumentsStates.OUT_OF_DATE:
                        // Outdated copies are always refreshed, whatever the keep-offline setting.
                        DownloadOrUpdateDocument(itemStore, item, documentPath);
                        break;
                }
            }
        }

        /// <summary>
        /// Downloads through the module of the item's folder, so the module must provide a
        /// "DownloadAttachment" functionality that reads these parameter keys.
        /// </summary>
        private void DownloadOrUpdateDocument(ILocalItemStore itemStore, OutlookItem item, string documentPath)
        {
            try
            {
                var parameters = new Hashtable()
                                     {
                                         { "ItemStore", itemStore },
                                         { "ItemId", item.ItemGuid },
                                         { "Path", documentPath },
                                         { "ShowProgress", false }
                                     };

                ModuleManager.ExecuteFunctionality(item.FolderName, "DownloadAttachment", parameters);
            }
            catch (Exception ex)
            {
                Logger.LogError(string.Format("Failed to update local offline document with GUID = '{0}'", item.ItemGuid), ex);
            }
        }
    }
}
