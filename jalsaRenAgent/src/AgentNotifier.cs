/*
 * Turns a legacy link into a remote command for the agent that is already running, or asks that
 * agent to defragment its indexes. A link that fails to parse is dropped without notice. Until the
 * database reports ready, the user is told to wait and no command is sent.
 */
using System;
using System.Collections;
using DevExpress.XtraEditors;
using jalsaRen.Core;
using jalsaRen.Core.Enums;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.Net;
using jalsaRen.Core.Remoting;
using System.Windows.Forms;

namespace jalsaRen.Applications.Agent {
	public static class AgentNotifier {
		public static void RequestDefragmentationOfIndexes() {
			RemoteObjectCaller.ExecuteCommand(RemoteCommands.DefragmentIndexes);
		}

		public static void NotifyExistingAgent(string url) {
			string parentFolderEntryId;
			Guid? itemEntryId;
			if (!LinkParser.TryParseLegacyLink(url, out parentFolderEntryId, out itemEntryId)) {
				return;
			}
			if (!ApplicationSettings.IsDatabaseReady) {
				MessageBoxHelper.Inform(jalsaRen.Core.GUI.ResourceManager.GetResourceString("WAIT_FOR_1ST_SYNC_TO_FINISH"), MessageBoxButtons.OK);
				return;
			}
			var paramterTable = new Hashtable(2) {{"FolderName", parentFolderEntryId}};
			// A link with no item id opens the folder's mail list. Otherwise the item id is added
			// to the table and the mail activity is shown.
			if (itemEntryId == null) {
				RemoteObjectCaller.ExecuteCommand(RemoteCommands.ShowMailList, paramterTable);
				return;
			}
			paramterTable.Add("ItemId", itemEntryId);
			RemoteObjectCaller.ExecuteCommand(RemoteCommands.ShowMailActivity, paramterTable);
		}
	}
}
