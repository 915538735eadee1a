using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Reflection;
using jalsaRen.Core;
using jalsaRen.Core.Data;
using jalsaRen.Core.DataInterface;
using jalsaRen.Core.CachedDataInterface;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Modules;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.Xml.ItemOperations;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.PluginManager;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.Remoting;

namespace jalsaRen.Applications.Agent
{
	/// <summary>
	/// Singleton form manager: it maps each form module to its Folder value and tracks every
	/// OutlookForm it creates. It also routes remote commands to the matching module.
	/// </summary>
	public class FormManager : jalsaRen.Core.Modules.ModuleManager, jalsaRen.Core.GUI.Interfaces.IFormManager, jalsaRen.Core.Interfaces.IModuleManager
	{
		/// <summary>
		/// The static constructor stores the only instance in the base class field, so Instance is
		/// available before any other member is used.
		/// </summary>
		static FormManager()
		{
			jalsaRen.Core.Modules.ModuleManager.instance = new FormManager();
		}

		/// <summary>
		/// User interface forms that are created and kept track of
		/// </summary>
		List<jalsaRen.Core.GUI.Forms.OutlookForm> forms = new List<jalsaRen.Core.GUI.Forms.OutlookForm>();

		/// <summary>
		/// Cached item store
		/// </summary>
		jalsaRen.Core.CachedDataInterface.CachedItemStore itemStore;

		/// <summary>
		/// Form modules mapped by Folder property
		/// </summary>
		private Hashtable formModules;

		#region Constructor / Instance

		/// <summary>
		/// Creates a new instance of the form manager
		/// </summary>
		private FormManager()
			: base("Forms", typeof(jalsaRen.Core.GUI.Modules.FormAssembly))
		{
			// Keys are each module's Folder value, which GetAssembly later receives as a parent
			// id.
			formModules = new Hashtable();
			// Sort the form modules into a hashtable
			foreach (jalsaRen.Core.GUI.Modules.FormAssembly module in this.modules)
			{
				// Modules without a Folder are never registered, so GetAssembly cannot find them.
				if (!string.IsNullOrEmpty(module.FormInformation.Folder))
				{
					// Hashtable.Add throws ArgumentException if two modules declare the same
					// Folder, so folders must be unique.
					formModules.Add(module.FormInformation.Folder, module);
				}
			}
		}

		/// <summary>
		/// Gets a reference to the one and only one instance of the
		/// module manager for forms
		/// </summary>
		public static FormManager Instance
		{
			get
			{
				// This holds the instance set by the static constructor. The cast gives null only
				// if another manager has replaced the base field.
				return jalsaRen.Core.Modules.ModuleManager.instance as FormManager;
			}
		}

		#endregion

		/// <summary>
		/// Initializes the item store and forms in the application
		/// </summary>
		public void Initialize()
		{
			// Every form, copy, removal and print goes through this store, so Initialize must run
			// before any of them.
			itemStore = new jalsaRen.Core.CachedDataInterface.CachedItemStore(DataStorage.LocalItemStore, null);
		}

		/// <summary>
		/// Executes a remote command. The callee (this method) may return a result back.
		/// </summary>
		/// <param name="command">Remote command that shuould be executed</param>
		/// <param name="parameters">Parameters related to command</param>
		/// <returns>May return an object as result if appropriate</returns>
		public object ExecuteFormCommand(RemoteCommands command, Hashtable parameters)
		{
			// Commands without a result fall through to return null. RemoveItem,
			// GetSupportForFunctionality and ExecuteFunctionality return whatever their handler
			// produces.
			switch (command)
			{
				case RemoteCommands.Print:
					PrintRecords(parameters["items"] as IList);
					break;
				case RemoteCommands.OpenRecord:
					// Both ItemId and ParentId must be present, because ToString is called on the
					// values directly.
					OpenRecord(parameters["ItemId"].ToString(), parameters["ParentId"].ToString(), parameters);
					break;
				case RemoteCommands.NewRecord:
					// A null item id makes CreateNewForm create a new item instead of loading one.
					CreateNewForm(null, parameters["ParentId"].ToString(), parameters);
					break;
				case RemoteCommands.RemoveItem:
					return this.OnRemoveItem(parameters);
				case RemoteCommands.CopyRecords:
					CopyRecords(parameters);
					break;
				case RemoteCommands.RefreshRelations:
					RefreshRelationControls();
					break;
				case RemoteCommands.PrintSheet:
				case RemoteCommands.PreviewSheet:
					Print(parameters);
					break;
				case RemoteCommands.GetSupportForFunctionality:
                    return this.GetSupportForFunctionality(parameters);
				case RemoteCommands.ExecuteFunctionality:
					return this.ExecuteFunctionality(parameters);
				default:
					// Unknown commands are reported to the remote caller as an exception rather
					// than ignored.
					throw new NotImplementedException(string.Format("Unknown RemoteCommand {0}.", command));
			}
			return null;
		}

		/// <summary>
		/// Delegation of GetSupportForFunctionality
		/// </summary>
		/// <param name="parameters">Parameters for selecting module and command</param>
		/// <returns>Return from module</returns>
		private object GetSupportForFunctionality(Hashtable parameters)
		{
			if (parameters == null)
			{
				throw new ArgumentNullException("parameters");
			}

			// Validate inparameters
			if (!parameters.ContainsKey("Functionality"))
			{
				throw new ArgumentException("Parameters should contain 'Functionality'");
			}
			if (!parameters.ContainsKey("Folder"))
			{
				throw new ArgumentException("Parameters should contain 'Folder'");
			}

			// Add local item store to parameter collection
			parameters.Add("ItemStore", this.itemStore);

			// Get module and delegate
			jalsaRen.Core.GUI.Modules.FormAssembly module = this.GetAssembly((string)parameters["Folder"]);
			// This assumes a module is registered for Folder, because the result of GetAssembly is
			// used without a null check.
			return module.FormModule.GetSupportForFunctionality((string)parameters["Functionality"], parameters);
		}

		/// <summary>
		/// Delegation of ExecuteFunctionality
		/// </summary>
		/// <param name="parameters">Parameters for selecting module and command</param>
		/// <returns>Return from module</returns>
		private object ExecuteFunctionality(Hashtable parameters)
		{
			if (parameters == null)
			{
				throw new ArgumentNullException("parameters");
			}

			// Validate inparameters
			if (!parameters.ContainsKey("Command"))
			{
				throw new ArgumentException("Parameters should contain 'Command'");
			}
			if (!parameters.ContainsKey("Folder"))
			{
				throw new ArgumentException("Parameters should contain 'Folder'");
			}

			// Add local item store to parameter collection
			parameters.Add("ItemStore", this.itemStore);

			// Get module and delegate
			jalsaRen.Core.GUI.Modules.FormAssembly module = this.GetAssembly((string)parameters["Folder"]);
			return module.FormModule.ExecuteFunctionality((string)parameters["Command"], parameters);
		}

		/// <summary>
		/// Performs a print preview report from the record that is currently open. The current module information is 
		/// taken from the record. The report printed is the one selected. If no
		/// report is selected, the default report is used.
		/// </summary>
		/// <param name="parameters">"Type" = Type of printer to use, view or printer</param>
		private void Print(Hashtable parameters)
		{
			// Type picks preview or printer output and is passed unchanged to the print plugin.
			string type = parameters["Type"] as string;
			jalsaRen.Core.GUI.Modules.FormAssembly module = this.GetAssembly(parameters["Folder"] as string);

			// Get contact information
			parameters.Add("ItemStore", this.itemStore);
			// The module builds the data to print. A null result or a set with no tables ends the
			// call silently.
			DataSet data = module.FormModule.GetSupportForFunctionality("GetContactInformation", parameters) as DataSet;
			if (data == null || data.Tables.Count < 1)
			{
				return;
			}

			// Only the first table is renamed. The print plugin receives the data with that table
			// named "DataTable".
			data.Tables[0].TableName = "DataTable";

            // Print items
            PluginManager.PrintInterface.PrintItems(type, data);
		}

		/// <summary>
		/// Refreshes all open forms relation controls
		/// </summary>
		private void RefreshRelationControls()
		{
			// Passing null asks each open form to reload its relation controls.
			foreach (jalsaRen.Core.GUI.Forms.OutlookForm form in forms)
			{
				form.OnReloadRelationControls(null);
			}
		}

		/// <summary>
		/// Copies items in the paramter "items" (an IList) and opens
		/// new items with the data of the copied items
		/// </summary>
		/// <param name="parameters">Parameters for this command</param>
		private void CopyRecords(Hashtable parameters)
		{
            if (!parameters.ContainsKey("items"))
            {
                return;
            }

			IList items = parameters["items"] as IList;
			// This starts at 1 because it is shown as the current position before it is
			// incremented. For 3 items the messages read 1, 2 and 3 of 3.
			int itemsCopied = 1;
			Notificator notificator = new Notificator();
			string notificationMessage = null;
			string progressCopying = "PROGRESS_COPIING";
			string progresText = LangResource.GetResourceString(
					System.Reflection.Assembly.GetAssembly(typeof(FormManager)), progressCopying);
            jalsaRen.Core.GUI.Forms.OutlookForm form = null;

			// Each item is copied in its own transaction. A failure rolls back only that item, and
			// the loop goes on with the next one.
			foreach (jalsaRenItem item in items)
			{
				try
				{
					// Show notification about progress
					notificationMessage = string.Format(progresText, itemsCopied, items.Count);
					notificator.ShowNotification(notificationMessage, NotifyInfoFlags.Visible);
					itemsCopied++;

					// Store copied items information
					Helper.TryBeginTransaction(itemStore);

					// Create new item
					form = CreateNewForm(null, item.ParentId, null, false);
					
					// Get module information
					CopyItemRules itemRules = null;
					// Copy rules are cached per ParentId, so the module is asked for them only
					// once for each record type.
					if (CopyItemRules.IsCachedRules(item.ParentId))
					{
						itemRules = CopyItemRules.GetCachedRules(item.ParentId);
					}
					else
					{
						jalsaRen.Core.GUI.Base.FormModuleBase formModule =
							GetAssembly(item.ParentId).FormModule as jalsaRen.Core.GUI.Base.FormModuleBase;
						if (formModule == null)
						{
							throw new lannoVelException("Failed to get form module base from assembly");
						}
						itemRules = formModule.GetCopyItemRules();
						CopyItemRules.AddRulesToCache(item.ParentId, itemRules);
					}

					// Load the original item
					OutlookItem itemToCopy = itemStore.LoadItem(item.ItemId, item.ParentId);

					// Load relations of the original item
					OutlookItem[] itemRelations = RelationsManager.GetRelationItems(itemStore, item.ItemId);

					// Copy from original item data
					foreach (string fieldName in itemToCopy.ColumnNames)
					{
						if (itemRules.CanCopyField(fieldName))
						{
							form.SetField(fieldName, itemToCopy[fieldName]);
						}
					}

					// Find parent item of original item reference and create a new relation
					foreach (OutlookItem relationReference in itemRelations)
					{
						// Only relations where the original is on side 1 are copied. The new
						// relation puts the copy on side 1 and keeps the same object type ids and
						// relation type.
						if (relationReference["ItemGUID1"].ToString().Equals(item.ItemId))
						{
							// Create a hastable containing information about the copy operation, the
							// ParentOutlookForm item and any previous relation form can be fetched from
							// this structure.
							Hashtable copyItemRelationInfo = new Hashtable();

							// Find out if we are allowed to copy this relation (only copy what's allowed)
							string relationItemType = ObjectTypeItem.ObjectTypeName(itemStore, Convert.ToByte(relationReference["ObjectTypeID2"]));
							// Relations the module's rules do not allow are skipped, and the
							// module is not told about them.
							if (itemRules.CanCopyRelation(relationItemType, relationReference["RelationType"].ToString()))
							{
								Relation relation = new Relation(itemStore,
									form.ItemID, relationReference["ItemGUID2"].ToString(),
									Convert.ToByte(relationReference["ObjectTypeID1"]),
									Convert.ToByte(relationReference["ObjectTypeID2"]));

								relation.RelationType = relationReference["RelationType"].ToString();
								relation.UserId = PermissionManagerInterface.UserItem.ItemID;
								relation.SaveRelation(true);

								// Notify parent module about copy operation (this is used to be able to copy
								// additional relations created in modules)
								copyItemRelationInfo.Clear();
								copyItemRelationInfo.Add("ParentOutlookForm", form);
								copyItemRelationInfo.Add("OriginalItemRelatedId", item.ItemId);
								copyItemRelationInfo.Add("NewItemRelatedId", form.ItemID);
								copyItemRelationInfo.Add("RelationType", relationReference["RelationType"].ToString());
								copyItemRelationInfo.Add("ItemId", relationReference["ItemGUID2"].ToString());
								// The module is notified after each relation is saved, so it can
								// copy related data of its own inside the same transaction.
								GetAssembly(form.ParentID).FormModule.GetSupportForFunctionality("ItemCopy", copyItemRelationInfo);
							}
						}
					}

					// If synchronization is turned on in the current database then ask if it should be turned on for this item to!
					if (Library.ShouldSynchronizeWithOutlook(form.DataItem.ItemID, form.DataItem.ParentID, jalsaRen.Core.OutlookAccess.Application.Instance, itemStore))
					{
						Library.SetSynchronizeWithOutlook(form.DataItem, true);
					}

					// Store copy information
					itemStore.CommitTransaction();

					// The form is shown only for a committed copy.
					form.Show();
				}
				catch (Exception ex)
				{
					// Something bad happened, remove the created copy
					try
					{
						// Closing can fail if the form never got created. That failure is ignored
						// so the rollback still runs.
						form.Close();
					}
					catch
					{
					}
					itemStore.RollbackTransaction();
					ErrorForm.DumpException(null, ex);
				}
			}
		}

		/// <summary>
		/// Executes the remove item execution in the current application enviroment
		/// </summary>
		/// <param name="parameters"></param>
		/// <returns></returns>
		private object OnRemoveItem(Hashtable parameters)
		{
			parameters.Add("ItemStore", this.itemStore);
			// The module can veto the removal. A jalsaRenBoolean.True result means cancel, and the
			// caller then gets false.
			object wantsToCancelRemoveObject = GetAssembly((string)parameters["ParentId"]).FormModule.GetSupportForFunctionality("CanRemoveItem", parameters);

			if (wantsToCancelRemoveObject != null)
			{
				jalsaRenBoolean wantsToCancelRemove = (jalsaRenBoolean)wantsToCancelRemoveObject;
				if (wantsToCancelRemove == jalsaRenBoolean.True)
				{
					return false;
				}
			}

			// See if user wants to remove related items! If so - remove them to fast through module!
			string[] relatedModules = GetAssembly((string)parameters["ParentId"]).FormModule.Information.RelatedModules;
			if (relatedModules != null)
			{
				foreach (string moduleId in relatedModules)
				{
					// Each id in RelatedModules must be a registered folder, because GetAssembly
					// is used without a null check.
					GetAssembly(moduleId).FormModule.GetSupportForFunctionality("RemoveRelatedItems", parameters);
				}
			}

			// Remove the item itself
			ItemManager.RemoveItem(itemStore, (string)parameters["ItemId"], (string)parameters["ParentId"]);

			return true;
		}

		/// <summary>
		/// Opens a new form for the specified form name. A null value will cause an exception
		/// </summary>
		/// <param name="formName">Name of the form type to create for. If multiple form types
		/// exist, the first FormInformation object will be used.</param>
		/// <param name="parent">Running instance of the parent form that should control this new instance
		/// </param>
		/// <returns>The newly created form - opened and shown (if requested)</returns>
		public OutlookForm NewForm(string formName, Form parent)
		{
			foreach (jalsaRen.Core.GUI.Modules.FormAssembly formAssembly in this.modules)
			{
				// Matching is by prefix, in module order. The first module whose Name begins
				// formName wins, and a null formName throws.
				if (formName.StartsWith(formAssembly.FormInformation.Name))
				{
					return NewForm(formName, formAssembly);
				}
			}
			return null;
		}

		/// <summary>
		/// Opens a new instance of the parent form.
		/// </summary>
		/// <param name="parentId">ParentItemID of the item that will be the
		/// parent of an item or other items related to this new form</param>
		/// <param name="formName">Form name to use or null to atuomatically get a form name from the ParentItemID</param>
		/// <param name="parent">Running instance of the parent form that should control this new instance
		/// </param>
		/// <returns>The newly created form - opened and shown (if requested)</returns>
		public OutlookForm NewFormByParent(string parentId, string formName, Form parent)
		{
			return NewForm(formName, GetAssembly(parentId));
		}

		/// <summary>
		/// Opens a new instance of the default parent form without checking the database for the ParentID's FormName value of the item.
		/// </summary>
		/// <param name="parentId">ParentItemID of the item that will be the
		/// parent of an item or other items related to this new form</param>
		/// <param name="parent">Running instance of the parent form that should control this new instance
		/// </param>
		/// <returns>The newly created form - opened and shown (if requested)</returns>
		public OutlookForm NewDefaultFormByParent(string parentId, Form parent)
		{
			jalsaRen.Core.GUI.Modules.FormAssembly formAssembly = GetAssembly(parentId);
            if (formAssembly != null)
            {
                return NewForm(formAssembly.FormInformation.Name, formAssembly);
            }
            else
            {
                return null;
            }
		}

		/// <summary>
		/// Opens a new instance of the parent form.
		/// </summary>
		/// <param name="formName">Form name to use or null to atuomatically get a form name from the ParentItemID</param>
		/// <param name="formAssembly">Refererence to module containing form type</param>
		/// <returns>The newly created form - opened and shown (if requested)</returns>
		public OutlookForm NewForm(string formName, jalsaRen.Core.GUI.Modules.FormAssembly formAssembly)
		{
			// The form receives the shared item store and this manager.
			jalsaRen.Core.GUI.Forms.OutlookForm form = formAssembly.FormModule.CreateForm(formName, itemStore, this, null);

			// The Closed handler removes the form from the list again, so the list holds only
			// forms that are still open.
			form.Closed += new EventHandler(OutlookForm_Closed);
			forms.Add(form);
			return form;
		}

		/// <summary>
		/// Closes all opened forms
		/// </summary>
		public void CloseAll()
		{
			foreach (jalsaRen.Core.GUI.Forms.OutlookForm form in forms)
			{
				// The handler is detached before Close. Otherwise it would remove items from forms
				// while forms is being enumerated, which throws.
				form.Closed -= new EventHandler(OutlookForm_Closed);
				form.Close();
			}
			forms.Clear();
		}

		/// <summary>
		/// Gets a list of all forms currently open. The OutlookForms returned represent the running instances
		/// of each form type.
		/// </summary>
		public OutlookForm[] Forms
		{
			get
			{
				// A copy is returned, so callers can close forms while they iterate over the
				// result.
				return this.forms.ToArray();
			}
		}

		/// <summary>
		/// Called when a OutlookForm is closing
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void OutlookForm_Closed(object sender, EventArgs e)
		{
			jalsaRen.Core.GUI.Forms.OutlookForm form = sender as jalsaRen.Core.GUI.Forms.OutlookForm;
			// Forms closed during CloseAll have already lost this handler, so they never reach
			// this point.
			if (form != null && forms.Contains(form))
				forms.Remove(form);
		}

		/// <summary>
		/// Gets the module assembly (information, form type, form module) based on the parent item it is 
		/// the for. It can be a null reference.
		/// </summary>
		/// <param name="parentId">ParentItemId for the form</param>
		/// <returns>ModuleAssembly or null</returns>
		public jalsaRen.Core.GUI.Modules.FormAssembly GetAssembly(string parentId)
		{
			// This returns null for an unknown or null-free missing id. A null parentId throws,
			// because Hashtable does not accept null keys.
			return formModules[parentId] as jalsaRen.Core.GUI.Modules.FormAssembly;
		}

		/// <summary>
		/// Parses a given parameter from a simulated url type parameter string/integer list as 
		/// a url parameter is seperated by "&amp;". i.e. parameters:
		/// ?ItemId=10000345676&amp;ParentItemId=100034569765&amp;FormName=BookingForm&amp;Arp=2356248:InvoiceForm
		/// The data following FormName is returned if no item was found. If these two things differ or you
		/// need the parameter value after the FormName parameter, special parsing is needed.
		/// </summary>
		/// <param name="parameters">Parameters in the url</param>
		/// <returns>The name of the parameter or null</returns>
		private string ParseFormName(string parameters)
		{
			return ParseParameter("FormName", parameters);
		}

		/// <summary>
		/// Parses a given parameter from a simulated url type parameter string/integer list as 
		/// a url parameter is seperated by "&amp;". i.e. parameters:
		/// ?ItemId=10000345676&amp;ParentItemId=100034569765&amp;FormName=BookingForm&amp;Arp=2356248:InvoiceForm
		/// The data following FormName is returned if no item was found. If these two things differ or you
		/// need the parameter value after the FormName parameter, special parsing is needed.
		/// </summary>
		/// <param name="parameters">Parameters in the url</param>
		/// <param name="parameterName">Name of the parameter to get - case sensitive</param>
		/// <returns>The name of the parameter or null</returns>
		private string ParseParameter(string parameterName, string parameters)
		{
			if (parameters != null
				&& parameterName != null
				&& parameterName.Length > 0
				&& parameters.IndexOf(parameterName + "=") >= 0)
			{
				// Only the first occurrence of "name=" is used, and it also matches when the name
				// is the end of a longer name. For "?ItemId=1&FormName=Booking&Arp=2" this gives
				// "Booking".
				string formName = parameters.Substring(parameters.IndexOf(parameterName + "=") + parameterName.Length + 1);
				// The value runs to the next '&' or to the end of the string. A '&' right after
				// '=' is not treated as a separator.
				if (formName.IndexOf("&") > 0)
				{
					formName = formName.Substring(0, formName.IndexOf("&"));
				}
				return formName;
			}

			return null;
		}

		/// <summary>
		/// Removes a parameter from collection if it exists
		/// </summary>
		/// <param name="parameterName">Name of parameter</param>
		/// <param name="parameters">Parameters that is being hold and changed</param>
		private void RemoveParameter(string parameterName, Hashtable parameters)
		{
			if (parameters.ContainsKey(parameterName))
			{
				parameters.Remove(parameterName);
			}
		}

		/// <summary>
		/// Removes a parameter from url parameter string if it exists.
		/// </summary>
		/// <param name="parameterName">Name of the parameter to remove</param>
		/// <param name="parameters">Parameters that is being hold and changed</param>
		/// <returns>Url string with parameter removed</returns>
		private string RemoveParameter(string parameterName, string parameters)
		{
			if (parameters != null && parameterName != null)
			{
				int index = parameters.IndexOf(parameterName + "=");
				// This counts the name plus the "=" sign.
				int parameterLength = parameterName.Length + 1; // Name of the parameter + "="

				if (parameterName.Length > 0 && index >= 0)
				{
					int parameterTotalLength = parameterLength;
					// Removal runs through the first ';' after the value, or to the end of the
					// string. For "A=1;B=2", removing A takes 4 characters and leaves "B=2".
					for (int i = index + parameterLength; i < parameters.Length; i++)
					{
						parameterTotalLength++;
						if (parameters[i] == ';')
						{
							break;
						}
					}

					return parameters.Remove(index, parameterTotalLength);
				}
			}

			// This gives null, not the input string, when there is nothing to remove.
			return null;
		}

		/// <summary>
		/// Opens a record in this form only. If the form is currently opened, this method will be 
		/// ignored. It is however always possable to use the CreateNew method for copying records for example.
		/// </summary>
		/// <param name="itemId">Unique ID of the item</param>
		/// <param name="parentId">Unique ID of the parent item</param>
		/// <returns>Form Reference or null</returns>
		public OutlookForm OpenRecord(string itemId, string parentId)
		{
			return this.OpenRecord(itemId, parentId, null);
		}

		/// <summary>
		/// Opens a record in this form only. If the form is currently opened, this method will be 
		/// ignored. It is however always possable to use the CreateNew method for copying records for example.
		/// </summary>
		/// <param name="itemId">Unique ID of the item</param>
		/// <param name="parentId">Unique ID of the parent item</param>
		/// <param name="parameters">Possible parameters like "OpenAttachment"</param>
		/// <returns>Form Reference or null</returns>
		public OutlookForm OpenRecord(string itemId, string parentId, Hashtable parameters)
		{
			Logger.LogEntry(string.Format("Opening record {{{0}}}.", itemId), LogEntryType.Info);

			// Attempt to get the ParentItemID and use the selected RecordID as the main item
			int countItems = 0;
			try
			{
				// Single quotes are doubled, so the id stays one literal inside the filter
				// expression. The id is wrapped in braces in the filter.
				string escapedItemId = itemId == null ? null : itemId.Replace("'", "''");
				countItems = itemStore.CountItems(string.Format("ItemID='{{{0}}}' AND ItemState <> {1}", escapedItemId, 3), parentId);
			}
			catch (Exception ex)
			{
				// A failed lookup is only logged. countItems stays 0, so the record is reported as
				// missing.
				Logger.LogEntry("Failed to check if an item exists in store. Error=" + ex.ToString(), LogEntryType.Error);
			}

			// Check if the item still exists
			if (countItems < 1)
			{
				string message = LangResource.GetResourceString(base.GetType().Assembly,
					"RECORD_NOT_EXISTS");

				jalsaRen.Core.GUI.MessageBox.ShowUnlocalized(message, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return null;
			}

			// Special functionality
			string openAttachment = null;
			if (parameters != null && parameters.ContainsKey("OpenAttachment"))
			{
				openAttachment = parameters["OpenAttachment"].ToString();
				openAttachment = openAttachment.ToLowerInvariant().Trim();
				// The flag is removed so CreateNewForm does not later copy it onto the item as a
				// field.
				RemoveParameter("OpenAttachment", parameters);
			}

			// Special functionality continued
			if (openAttachment == "1" || openAttachment == "true")
			{
				OutlookItem temporaryItem = itemStore.LoadItem(itemId, parentId);
				temporaryItem.ParentID = parentId;
				// The stored item is loaded only for the permission check, so its real owner is
				// checked. It is not saved here.

				// Don't allow opening attachments if there is no right to see item
				if (!PermissionManagerInterface.RequestModulePermission(ModulePermission.SeeItem, temporaryItem))
				{
					jalsaRen.Core.GUI.MessageBox.SystemMessageShow(null, "ITEM_DISPLAY_FORBIDDEN", MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return null;
				}

				// Ok, everything ok, keep opening custom attachment sheet
				Hashtable executeParameters = new Hashtable(2);
				executeParameters.Add("ItemId", itemId);
				executeParameters.Add("ItemStore", this.itemStore);

				// If the module does not open the attachment sheet, the record opens normally
				// below.
				if (this.GetAssembly(parentId).FormModule.ExecuteFunctionality("OpenAttachment", executeParameters))
				{
					// Attachment sheet was opened, no errors occured!
					return null;	// Just stop - do not allow opening more sheets in this module
				}
			}

			// Does the form exist as Outlook item and should it be displayed in Outlook?
			if (this.GetFormInformation(parentId).OutlookDisplaysItems)
			{
                jalsaRen.Core.OutlookAccess.Application.Instance.DisplayItem(this.itemStore, itemId, parentId,
                    this.GetFormInformation(parentId).CreateTemporaryItem);
				return null; // Items do not have forms, return null!
			}

			// Item exists, try to find a loaded form for this item!
			foreach (OutlookForm form in forms)
			{
				// An already open form for the item is reused rather than opening a second window.
				if (form.ItemID.Equals(itemId))
				{
					// Item located in opened list, show and return from function
					if (!form.Visible)
					{
						form.Show();
					}

					// Bring form forward without changing the focus (the form is loaded and visible)
					jalsaRen.Core.APIWrapper.BringWindowToFront(form.Handle);
					return form;
				}
			}

			// No form found, let's create one!
			OutlookForm newForm = CreateNewForm(itemId, parentId, parameters);
			return newForm;
		}

		/// <summary>
		/// Opens a record in this form only. If the form is currently opened, this method will be 
		/// ignored. It is however always possable to use the CreateNew method for copying records for example.
		/// </summary>
		/// <param name="itemId">Unique ID of the item</param>
		/// <param name="parentId">Unique ID of the parent item</param>
		/// <returns>Form Reference or null</returns>
		public OutlookForm LoadRecord(string itemId, string parentId)
		{
			Logger.LogEntry(string.Format("Loading record {{{0}}}.", itemId), LogEntryType.Info);

			// Item could exist, try to find a loaded form for this item!
			foreach (OutlookForm form in forms)
			{
				if (form.ItemID.Equals(itemId))
				{
					// Item located in opened list, show and return from function
					return form;
				}
			}

			// No form found, let's create one!
			OutlookForm newForm = CreateNewForm(itemId, parentId, null, false);
			// The form is loaded minimized and kept off the taskbar, so it can be printed without
			// being shown to the user.
			newForm.StartPosition = FormStartPosition.Manual;
			newForm.WindowState = FormWindowState.Minimized;
			newForm.ShowInTaskbar = false;
			// This tag marks the form as created for printing. PrintRecords later closes only
			// forms that carry it.
			newForm.Tag = "print";
			newForm.Show(); // Load form data after initialization
			// The state is set again after Show so the form stays minimized once it is displayed.
			newForm.WindowState = FormWindowState.Minimized;
			return newForm;
		}

		/// <summary>
		/// Print a list of jalsaRenItems
		/// </summary>
		/// <param name="records">Collection of jalsaRenItem-objects (typically from a DataList)</param>
		public void PrintRecords(IList records)
		{
			if (records == null || records.Count < 1)
			{
				return;
			}

			IList<Form> formList = new List<Form>();
			bool aborted = false;

			try
			{
				// Show a form for printing items
				ProgressDialog printingForm = null;
				jalsaRen.Core.GUI.Forms.OutlookForm printedForm = null;
				try
				{
					printingForm = new ProgressDialog();
					printingForm.ProgressText = ResourceManager.GetResourceString("PRINTING_TEXT");
					printingForm.Show();

					// Print the records
					int totalWidth = 100 / records.Count;
					int progress = 0;
					printingForm.CurrentProgress = progress;
					foreach (jalsaRenItem item in records)
					{
						try
						{
							if (printingForm.Aborted)
							{
								aborted = true;
								break;
							}

							// Errors on a single record are swallowed, so that record is left out
							// and the rest are still printed.
							printedForm = LoadRecord(item.ItemId, item.ParentId);
							if (printedForm != null)
							{
								printedForm.PrepareForPrinting();
								formList.Add(printedForm);
							}
							progress += totalWidth;
							printingForm.CurrentProgress = progress;
						}
						catch { }
					}
				}
				finally
				{
					if (printingForm != null)
					{
						printingForm.Close();
					}
				}

				// Print the contents
				if (!aborted && printedForm != null)
				{
                    PluginManager.PrintInterface.PrintForms(formList, this.GetTableDefinition(printedForm.ParentID).ModuleOptions.PrintPageBreak, true);
				}
			}
			catch (Exception ex)
			{
				throw new jalsaRenGeneralException("Failed to print items", ex);
			}
			finally
			{
				// Close all the hidden forms
				foreach (jalsaRen.Core.GUI.Forms.OutlookForm form in formList)
				{
					// Only hidden forms created by LoadRecord are closed and disposed. Forms the
					// user already had open stay open.
					if (!form.IsDisposed && form.Tag != null && form.Tag is string && (string) form.Tag == "print")
					{
						form.Close();
						form.Dispose();
					}
				}
			}
		}

		/// <summary>
		/// Creates a form for a new record. If the item handed in is not null, it is used as the created item. It
		/// must contain all necessary data that makes it allowed to be saved. If the record is null, a ParentItemID
		/// must be defined in the item passed in.
		/// </summary>
		/// <param name="itemId">ItemID parameter - may be null</param>
		/// <param name="parentId">ParentItemID paramter - should be non-null if itemId is null</param>
		/// <param name="parameters">Parameters for fast creation - may be null</param>
		/// <returns>Form reference or null reference</returns>
		public OutlookForm CreateNewForm(string itemId, string parentId, Hashtable parameters)
		{
			return CreateNewForm(itemId, parentId, parameters, true);
		}

		/// <summary>
		/// Creates a form for a new record.
		/// </summary>
		/// <param name="itemId">Id of item</param>
		/// <param name="parentId">Parent item id</param>
		/// <param name="parameters">Parameters, may be null</param>
		/// <param name="show">True if form should be shown, false if not</param>
		/// <returns><c>OutlookForm</c> or null, if creating was not possible</returns>
		private OutlookForm CreateNewForm(string itemId, string parentId, Hashtable parameters, bool show)
		{
			OutlookForm form;
			string formName = null;
			if (parameters != null && parameters.ContainsKey("FormName"))
			{
				formName = parameters["FormName"].ToString();
			}

			// Neat functionality to create a new item
			OutlookItem newItem = null;
			if (parameters != null && parameters.ContainsKey("newItem"))
			{
				newItem = (OutlookItem)parameters["newItem"];
				// The item is taken out of parameters so the field copy loop below does not write
				// it onto the form.
				parameters.Remove("newItem"); // Remove the item from parameters to avoid overwriting newly created item
			}

			// Create form from parent item
			if (formName != null)
			{
				form = this.NewFormByParent(parentId, formName, null);
			}
			else
			{
				form = this.NewDefaultFormByParent(parentId, null);
			}

			// Form type could not be created, throw exception
			if (form == null)
			{
				throw new ArgumentException("Invalid parameter in url request supplied.");
			}

			// Fill form with data
			if (itemId == null)
			{
				// A null newItem asks the form to create its own new item.
				form.CreateItem(newItem);
			}
			else
			{
				form.LoadItem(itemId);
			}
			
			// Validate form item creation
			if (!form.ItemCreated)
			{
				// The form is removed from the list explicitly, in case Close did not raise
				// Closed. Removing an absent form does nothing.
				form.Close();
				this.forms.Remove(form);
				return null;
			}

			// Add possable copy of handled item
			if (parameters != null)
			{
				try
				{
					// Relations and field values from parameters are written in one transaction.
					// On failure it is rolled back and the exception is passed on.
					Helper.TryBeginTransaction(itemStore);

					// Make sure new form is copied
					if (parameters.ContainsKey("RELATION"))
					{
						// The form is marked changed so the copy is saved as a new record.
						form.SetChanged();

						CopyItemRelationInfo copyRelation = (CopyItemRelationInfo)parameters["RELATION"];
						jalsaRen.Core.Data.UniqueRelation relation =
							new jalsaRen.Core.Data.UniqueRelation(this.itemStore, form.ItemID,
							copyRelation.ItemId, form.ParentID, copyRelation.ItemType);

						relation.RelationType = copyRelation.RelationType;
						relation.UserId = PermissionManagerInterface.UserItem.ItemID;
						relation.SaveRelation(true);
					}

					if (parameters.ContainsKey("RELATIONS"))
					{
						List<CopyItemRelationInfo> copyRelations = (List<CopyItemRelationInfo>)parameters["RELATIONS"];
						foreach (CopyItemRelationInfo copyRelation in copyRelations)
						{
							jalsaRen.Core.Data.UniqueRelation relation =
								new jalsaRen.Core.Data.UniqueRelation(this.itemStore, form.ItemID,
								copyRelation.ItemId, form.ParentID, copyRelation.ItemType);

							relation.RelationType = copyRelation.RelationType;
							relation.UserId = PermissionManagerInterface.UserItem.ItemID;
							relation.SaveRelation(true);
						}
					}

					// Copy fields
					foreach (string fieldName in parameters.Keys)
					{
						// The comparison ignores case. Every other key, including FormName, is
						// written to the form as a field.
						if (!fieldName.ToUpperInvariant().Equals("ITEMID")
							&& !fieldName.ToUpperInvariant().Equals("PARENTID")
							&& !fieldName.ToUpperInvariant().Equals("RELATION")
							&& !fieldName.ToUpperInvariant().Equals("RELATIONS"))
						{
							form.SetField(fieldName, parameters[fieldName]);
						}
					}
					itemStore.CommitTransaction();
				}
				catch (Exception)
				{
					itemStore.RollbackTransaction();
					throw;
				}
			}

			if (show)
			{
				form.Show();
				jalsaRen.Core.APIWrapper.BringWindowToFront(form.Handle);
			}

			return form;
		}
	}
}
