using System;
using System.Collections;
using System.Windows.Forms;
using jalsaRen.Core;
using jalsaRen.Core.Data;
using jalsaRen.Core.DataInterface;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.PluginManager;

namespace FormsCommon
{
	/// <summary>
	/// Defines custom actions for Actions Editor
	/// </summary>
	public class CustomActions
	{
		/// <summary>
		/// Executes the custom action of the given name.
		/// </summary>
		/// <param name="name">name of the action</param>
		/// <param name="parameters">parameters of the action</param>
		/// <returns>result of the action; false for an unknown action</returns>
		static public bool ExecuteAction(string name, Hashtable parameters)
		{
			// Dispatches on the exact, case-sensitive action name; any name not listed falls
			// through and returns false.
			switch (name)
			{
				case "SetItemOwner":
					//parameters: OutlookItem (Item), ILocalItemStore (ItemStore), Value (Message)
					return SetItemOwner(parameters);
				// Journal and e-mail actions report true once they return, whether or not anything
				// was saved, and failures surface as exceptions.
				case "WriteJournalEntry":
					WriteJournalEntry(parameters);
					return true;
				case "SendEmail":
					SendEmail(parameters);
					return true;
			}
			return false;
		}

		/// <summary>
		/// Sets Owner of an item.
		/// </summary>
		/// <param name="parameters">Parameters:  "OutlookItem", OutlookItem item, "ItemStore", ILocalItemStore item store, "Message", string message, where the 'message' is to be displayed inthe set owner dialog. Rins only when called from the plugin, not from Action editor.</param>
		/// <returns>true if an owner was changed; false in other case</returns>
		private static bool SetItemOwner(Hashtable parameters)
		{
			// Each parameter is read with "as", so a missing key or a value of the wrong type both
			// end up as null.
			OutlookItem item = parameters["OutlookItem"] as OutlookItem;
			ILocalItemStore itemStore = parameters["ItemStore"] as ILocalItemStore;
			string message = parameters["Message"] as string;

			if (item == null)
			{
				throw new ArgumentNullException("Missing item parameter or it is not jalsaRen.Core.DataInterface.OutlookItem type.");
			}

			if (itemStore == null)
			{
				throw new ArgumentNullException("Missing itemStore parameter or it does not implement jalsaRen.Core.DataInterface.ILocalItemStore interface.");
			}

			// The owner dialog edits the "OwnerGUID" field of the item against the "Users" folder;
			// nothing is saved unless the user confirms with OK.
			jalsaRenSetItemFieldDialog setOwnerDialog = new jalsaRenSetItemFieldDialog(itemStore, message);
			setOwnerDialog.LoadItem(item, "Users", "OwnerGUID");
			if (setOwnerDialog.ShowDialog() != DialogResult.OK)
			{
				return false;
			}

			// SaveItem runs only after OK, so a cancelled dialog leaves the item unchanged and the
			// method returns false.
			setOwnerDialog.SaveItem();
			return true;
		}

		/// <summary>
		/// Writes Journal record.
		/// </summary>
		/// <param name="parameters">Parameters:  "OutlookItem", OutlookItem item, "ItemStore", ILocalItemStore item store, "Type", string type, "Importance", 
		/// string importance, "Subject", string subject, "Description", string description, "ChangedField", string field, "EnumValue", string enumValue ,
		/// "PrevEnumValue", string prevEnumValue.</param>
		private static void WriteJournalEntry(Hashtable parameters)
		{
			OutlookItem sourceItem = parameters["OutlookItem"] as OutlookItem;
			OutlookItem journal;

			ILocalItemStore itemStore = parameters["ItemStore"] as ILocalItemStore;
			string subject = parameters["Subject"] as string;
			string description = parameters["Description"] as string;

			Guid type;
			Guid importance;
			Guid enumValue;
			Guid enumPrevValue;
			string enumValueString = parameters["EnumValue"] as string;
			string enumPrevValueString = parameters["PrevEnumValue"] as string;
			string changedField = parameters["ChangedField"] as string;

			string typeString = parameters["Type"] as string;
			// A missing "Type" key gives Guid.Empty, which CreateJournalItem treats as "not set";
			// a present value that is not a GUID string throws.
			type = (parameters["Type"] == null ? Guid.Empty : new Guid(typeString));
			string importanceString = parameters["Importance"] as string;
			importance = (parameters["Importance"] == null ? Guid.Empty : new Guid(importanceString));

			// Same rule for the enum values: absent means Guid.Empty and no field value is written
			// to the journal.
			enumValue = (parameters["EnumValue"] == null ? Guid.Empty : new Guid(enumValueString));
			enumPrevValue = (parameters["PrevEnumValue"] == null ? Guid.Empty : new Guid(enumPrevValueString));

			// The journal item is saved by CreateJournalItem before the relation is made, so its
			// ItemID exists for the link below.
			journal = ItemManager.CreateJournalItem(itemStore, subject, description, type, importance, changedField, enumValue, enumPrevValue);

			// Links the new journal entry to the source item; sourceItem must be present, since
			// its ItemID and ParentID are read here.
			UniqueRelation prefContacted = new UniqueRelation(itemStore, journal.ItemID, sourceItem.ItemID, journal.ParentID, sourceItem.ParentID);
			prefContacted.UserId = PermissionManagerInterface.UserItem.ItemID;
			prefContacted.SaveRelation();
			// Opens the new journal entry only after it and its relation are saved.
			WindowManager.OpenWindow(journal.ParentID, journal.ItemID);
		}

		/// <summary>
		/// Sends a system email.
		/// </summary>
		/// <param name="parameters">Parameters:  "ItemStore", ILocalItemStore item store, "Subject", string subject, "Body", string body, "Recipients", recipients</param>
		private static void SendEmail(Hashtable parameters)
		{
			ILocalItemStore itemStore = parameters["ItemStore"] as ILocalItemStore;
			string subject = parameters["Subject"] as string;
			string recipients = parameters["Recipients"] as string;
			string body = parameters["Body"] as string;

			// Only creates and saves a SystemEmails item; recipients are passed through as one
			// string.
			ItemManager.CreateSystemEmailItem(itemStore, subject, body, recipients);
		}
	}
}
