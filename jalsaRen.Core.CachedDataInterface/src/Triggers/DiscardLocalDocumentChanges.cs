using jalsaRen.Core.CachedDataInterface;
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess.Interfaces;

using jalsaRen.Core.Triggers.Interfaces;
using jalsaRen.Core.Triggers.Configuration;


namespace jalsaRen.Core.CachedDataInterface.Triggers
{
	/// <summary>
	/// Trigger action that, for Documents items only, deletes the locally cached copy of the
	/// document from the temp store by item guid.
	/// </summary>
	public class DiscardLocalDocumentChanges: TriggerActionBase
	{
		/// <summary>
		/// Creates a new instance of <see cref="DiscardLocalDocumentChanges"/> class.
		/// </summary>
		/// <param name="triggerDefinition">XML trigger definition.</param>
		public DiscardLocalDocumentChanges(TriggerDefinition triggerDefinition)
			: base(triggerDefinition)
		{ }

		/// <summary>
		/// Performs a specific action.
		/// </summary>
		public override void Execute(CachedItemStore itemStore, IRemoteItemStore remoteStore, OutlookItem item, IOutlookApplication outlook, bool? serverItem, OutlookItem oldItem)
		{
			if (item.FolderName != "Documents")
				return;


			// Removes the local copy so the next open fetches the server version and local edits
			// are discarded.
			FileSystem.DeleteFileFromTempStore(item.ItemGuid);

		}
	}
}
