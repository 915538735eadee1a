using System;

using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess.Interfaces;

using jalsaRen.Core.Triggers.Interfaces;
using jalsaRen.Core.Triggers.Configuration;

namespace jalsaRen.Core.CachedDataInterface.Triggers
{
	/// <summary>
	/// Trigger in charge of locally download e-mail and it's attachments after it has been downloaded from the server.
	/// </summary>
	public class DownloadEmailLocaly: TriggerActionBase
	{
		/// <summary>
		/// Creates a new instance of <see cref="DownloadEmailLocaly"/> class.
		/// </summary>
		/// <param name="triggerDefinition">XML trigger definition.</param>
		public DownloadEmailLocaly(TriggerDefinition triggerDefinition)
			: base(triggerDefinition)
		{}

		/// <summary>
		/// Performs a specific action.
		/// </summary>
		public override void Execute(CachedItemStore itemStore, IRemoteItemStore remoteStore, OutlookItem item, IOutlookApplication outlook, Boolean? serverItem, OutlookItem oldItem)
		{
			// The path is computed before the download so the failure message can name where the
			// file was meant to go.
			string localPath = AttachmentUtility.GetEmailLocalPath(item);

			// Download the file and store it
			if (!remoteStore.LoadMostRecentAttachment(item.ItemGuid, localPath))
			{
				// On failure the offline state is left untouched, so the e-mail is never marked
				// Complete without a downloaded file.
				Logger.LogError("Unable to download e-mail to '" + localPath + "'");
				return;
			}

			// Runs only after a successful download, keeping the Complete state in step with the
			// file on disk.
			AttachmentUtility.UpdateEmailOfflineState(itemStore, item.ItemGuid, OfflineDocumentsStates.OFFLINE);
		}
	}
}
