using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using jalsaRen.Core.DataInterface;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.Xml.Actions;
using jalsaRen.Resources;
using Action = jalsaRen.Core.Xml.Actions.Action;

namespace jalsaRen.Core.GUI
{
	/// <summary>
	/// CustomActions
	/// </summary>
	public class CustomActions
	{
		#region public static  methods
		
		/// <summary>
		/// Runs the check rules before a save; returns false when the user cancels a warning or a
		/// rule blocks, true when every rule passes or is skipped.
		/// </summary>
		public static bool CheckRequirements(OutlookForm form, OutlookItem outlookItem, Action[] actions)
		{
			if (form == null)
			{
				throw new NullReferenceException("OutlookForm cannot be null.");
			}

			Hashtable localParameters = new Hashtable(10);
			List<string> doNothingRoleGroups = new List<string>(15);
			List<string> canIgnoreRoleGroups = new List<string>(15);
			List<string> cannotIgnoreRoleGroups = new List<string>(15);


			/*
			 * For each action got from the Actions.xml configuration file
			 */
			foreach (Action action in actions)
			{
				// The group lists are reused per action, so they must be emptied before collecting
				// that action's role groups.
				doNothingRoleGroups.Clear();
				canIgnoreRoleGroups.Clear();
				cannotIgnoreRoleGroups.Clear();

				/*
				 * Start looking for an answer from the system in what way, whether is 
				 * the user able to ignore this rule or not.
				 * The particular groups of users were already defined before and so we
				 * know that particular logged user...
				 *  string[] doNothingGroups; – the logged user need not ignore this value
				 *  string[] canIgnoreGroups; – the logged user is able to ignore this value
				 *  string[] cannotIgnoreGroups; – the user is not allowed to ignore this value
				 */

				foreach (ActionRelevant actionRelevant in action.ActionRelevantList)
				{
					switch (actionRelevant.CompletionLevel)
					{
						case CompletionLevel.CannotIgnore:
							cannotIgnoreRoleGroups.Add(actionRelevant.RoleGroup);
							break;
						case CompletionLevel.CanIgnore:
							canIgnoreRoleGroups.Add(actionRelevant.RoleGroup);
							break;
						case CompletionLevel.DoNothing:
							doNothingRoleGroups.Add(actionRelevant.RoleGroup);
							break;
						default:
							throw new NotImplementedException(
								String.Format(
									"GroupRole {0} is not implemented.",
									actionRelevant.RoleGroup));
					}
				}

				/*
				 * Finding out whether the system is satisfied with a negative action from the user or not
				 * CompletionLevel.CannotIgnore  is the option we are asking for if the user ignores the action
				 * notification, then the system runs correctly but is informed about this hazardous step 
				 * CompletionLevel.DoNothing==only the information is given, user can go forward regardless the warning
				 * 
				 */

				CompletionLevel completionLevel = GetUserCompletionLevel(doNothingRoleGroups.ToArray(),
				                                                         canIgnoreRoleGroups.ToArray(),
				                                                         cannotIgnoreRoleGroups.ToArray());

				// Rules resolved to DoNothing for this user are skipped entirely.
				if (completionLevel != CompletionLevel.DoNothing)
				{
					switch (action.Type)
					{
						case "CheckPresenceOfRelation":

							#region CheckPresenceOfRelation

							bool isFieldValueSet = false;
							// With a related field, a matching related record is required; without
							// one, any relation of the type suffices.
							if (!string.IsNullOrEmpty(action.RelatedField))
							{
								try
								{
									DataSet ds = RelationsManager.GetRelatedItems(
										form.ItemStore, 
										form.ItemGuid,
										action.RelatedTable,
										action.RelationType,
										String.Format("{0}.{1} = '{2}'",
											action.RelatedTable,
											action.RelatedField,
											action.RelatedFieldValue.Replace("'", "''")));

									if(ds != null
										&& ds.Tables.Count>0
										&& ds.Tables[0].Rows.Count > 0)
									{
										isFieldValueSet = true;
									}
								}
								catch (Exception)
								{

									// Any lookup failure counts as the relation being missing, so
									// the rule then warns or blocks.
									isFieldValueSet = false;
								}
							}
							else
							{
								isFieldValueSet = RelationsManager.IsRelationPresent(
									form.ItemStore,
									form.ItemGuid,
									form.FolderName,
									action.RelatedTable,
									action.RelationType,
									null);
							}

							if (isFieldValueSet)
							{
								// Continues the outer action loop, skipping the message below.
								continue;
							}

							string tempCheckPresMessage = action.EmptyMessage;
							string key = SystemVariableReplacer.GetReplaceableVariableName(action.EmptyMessage);
							// A message naming a replaceable variable is looked up as a resource
							// key instead of shown literally.
							if (key != null)
							{
								tempCheckPresMessage = form.GetSystemResourceString(key);
							}

							string checkPresMsg = null;
							switch (completionLevel)
							{
								case CompletionLevel.CanIgnore:
									checkPresMsg = tempCheckPresMessage + " " + form.GetSystemResourceString("ItemEmptyConfirmMessage_Part2");

									// Yes keeps checking the next rule; No stops the save.
									if (ShowConfirmMessageBox(form,checkPresMsg))
										continue;
									else
										return false;	

								case CompletionLevel.CannotIgnore:

									checkPresMsg = tempCheckPresMessage;

									ShowMessageBox(form, checkPresMsg);
									return false;

							}
							
							break;

							#endregion

						case "DatabaseFieldIsNotEmpty":

							#region  DatabaseFieldIsNotEmpty

							if (!form.IsFieldValueSet(form, action.FieldName))
							{
								string fieldControlName = GetFieldControlTranslation(form, action.FieldName);

								if (fieldControlName == null)
								{
									// Fields without a readable name are skipped rather than
									// reported.
									continue;
								}

								string message;
								switch (completionLevel)
								{
									case CompletionLevel.CanIgnore:

										message = string.Format(form.GetSystemResourceString("ItemEmptyConfirmMessage"), fieldControlName);

										if (ShowConfirmMessageBox(form, message) == false)
											return false;
										break;

									case CompletionLevel.CannotIgnore:

										message = string.Format(form.GetSystemResourceString("ItemEmptyMessage"), fieldControlName);

										ShowMessageBox(form, message);
										return false;
								}
							}

							break;

							#endregion

						case "AreEqual":

							#region AreEqual

							string expectedValue = GetParameterValues(action.ExpectedValue, form);
							string actualValue = GetParameterValues(action.ActualValue, form);

							// Ordinal comparison; two null values count as equal.
							if (!string.Equals(expectedValue, actualValue))
							{
								string temp = action.NotEqualMessage;
								string key2 = SystemVariableReplacer.GetReplaceableVariableName(action.NotEqualMessage);
								if (key2 != null)
								{
									temp = form.GetSystemResourceString(key2);
								}

								string message;
								switch (completionLevel) {
									case CompletionLevel.CanIgnore:
										message = string.Format(form.GetSystemResourceString("CONFIRM_MESSAGE"), temp);
										if (ShowConfirmMessageBox(form,message)==false)
											return false;
										break;

									case CompletionLevel.CannotIgnore:
										message = temp;
										ShowMessageBox(form, message);
										return false;
								}
							}

							break;

							#endregion

					}
				}
			}
			return true;
		}

		/// <summary>
		/// Invokes the actions specified in actions. Outlooks is the information about 
		/// an outlook item if it is sent as parameters to specified methods.
		/// </summary>
		/// <returns>true, if the event dispatching should continue, false otherwise.</returns>
		public static bool InvokeActions(OutlookForm form, OutlookItem outlookItem, Action[] actions)
		{
			if (form == null)
			{
				throw new NullReferenceException("OutlookForm cannot be null.");
			}

			Hashtable localParameters = new Hashtable(10);
			List<string> doNothingRoleGroups = new List<string>(15);
			List<string> canIgnoreRoleGroups = new List<string>(15);
			List<string> cannotIgnoreRoleGroups = new List<string>(15);


			/*
			 * For each action got from the Actions.xml configuration file
			 */
			foreach (Action action in actions)
			{
				// Parameters are rebuilt per action so keys added for one action do not leak into
				// the next.
				localParameters.Clear();
				localParameters.Add("ItemStore", form.ItemStore);
				localParameters.Add("OutlookItem", outlookItem);

				doNothingRoleGroups.Clear();
				canIgnoreRoleGroups.Clear();
				cannotIgnoreRoleGroups.Clear();

				/*
				 * Start looking for an answer from the system in what way, whether is 
				 * the user able to ignore this rule or not.
				 * The particular groups of users were already defined before and so we
				 * know that particular logged user...
				 *  string[] doNothingGroups; – the logged user need not ignore this value
				 *  string[] canIgnoreGroups; – the logged user is able to ignore this value
				 *  string[] cannotIgnoreGroups; – the user is not allowed to ignore this value
				 */

				foreach (ActionRelevant actionRelevant in action.ActionRelevantList)
				{
					switch (actionRelevant.CompletionLevel)
					{
						case CompletionLevel.CannotIgnore:
							cannotIgnoreRoleGroups.Add(actionRelevant.RoleGroup);
							break;
						case CompletionLevel.CanIgnore:
							canIgnoreRoleGroups.Add(actionRelevant.RoleGroup);
							break;
						case CompletionLevel.DoNothing:
							doNothingRoleGroups.Add(actionRelevant.RoleGroup);
							break;
						default:
							throw new NotImplementedException(
								String.Format(
									"GroupRole {0} is not implemented.",
									actionRelevant.RoleGroup));
					}
				}

				/*
				 * Finding out whether the system is satisfied with a negative action from the user or not
				 * CompletionLevel.CannotIgnore  is the option we are asking for if the user ignores the action
				 * notification, then the system runs correctly but is informed about this hazardous step 
				 * CompletionLevel.DoNothing==only the information is given, user can go forward regardless the warning
				 * 
				 */

				CompletionLevel completionLevel = GetUserCompletionLevel(doNothingRoleGroups.ToArray(),
				                                                         canIgnoreRoleGroups.ToArray(),
				                                                         cannotIgnoreRoleGroups.ToArray());

				bool result = true;

				if (completionLevel != CompletionLevel.DoNothing)
				{
					switch (action.Type)
					{
						case "SendEmail":
						case "CreateTask":

							#region SendEmail

							// These types are accepted but do nothing here.
							break;

							#endregion

						case "SetItemOwner":
							#region SetItemOwner

							localParameters.Add("Message", form.GetFormResourceString(action.Message));

							result = form.FormManager.GetAssembly(form.FolderName).FormModule.ExecuteFunctionality(action.Type,
						                                                                                     localParameters);

							break;

							#endregion

						case "WriteJournalEntry":

							#region  WriteJournalEntry

							localParameters.Add("Type", action.JournalEntryType);
							localParameters.Add("Subject", action.JournalEntrySubject);
							localParameters.Add("Description", action.JournalEntryDescription);
							localParameters.Add("Importance", action.JournalEntryImportance);
							localParameters.Add("ChangedField", action.JournalEntryChangedField);
							localParameters.Add("PrevEnumValue", action.JournalEntryPrevEnumValue);
							localParameters.Add("EnumValue", action.JournalEntryEnumValue);

							// The result is ignored, so a journal failure never stops the
							// remaining actions.
							form.FormManager.GetAssembly(form.FolderName).FormModule.ExecuteFunctionality(action.Type,
					                                                                                     localParameters);

							break;

							#endregion

						case "LockItem":

							#region LockItem

							if (!string.IsNullOrEmpty(action.LockDatabaseField))
							{
								form.LockControl(form, action.LockDatabaseField);
							}

							break;

							#endregion

						default:
							// An unknown action type throws, but only for users not resolved to
							// DoNothing.
							throw new NotImplementedException(action.Type);
					}

					if(!result)
					{
						return false;
					}
				}
			}

			return true;
		}
		
		#endregion public methods

		#region private static methods

		/// <summary>
		/// Explicit membership wins over the "*" wildcard, and within each pass DoNothing beats
		/// Able beats Unable. A user in no listed group and with no wildcard gets Unable.
		/// </summary>
		public static CompletionLevel GetUserCompletionLevel(string[] doNothing, string[] canIgnore, string[] cannotIgnore)
		{
			// mozes nerobit nic z toho
			if (IsUserInGroup(doNothing))
			{
				return CompletionLevel.DoNothing;
			}
			// mozes to obist
			if (IsUserInGroup(canIgnore))
			{
				return CompletionLevel.CanIgnore;
			}
			// NEmozes to obist
			if (IsUserInGroup(cannotIgnore))
			{
				return CompletionLevel.CannotIgnore;
			}

			// Je tam *? vsetci tak dopadnu ako je v skupine hore napisane
			if (IsStarInArray(doNothing))
			{
				return CompletionLevel.DoNothing;
			}

			if (IsStarInArray(canIgnore))
			{
				return CompletionLevel.CanIgnore;
			}

			if (IsStarInArray(cannotIgnore))
			{
				return CompletionLevel.CannotIgnore;
			}

			return CompletionLevel.CannotIgnore;
		}

		private static bool IsStarInArray(Array array)
		{
			if (array != null && Array.IndexOf(array, "*") != -1)
			{
				return true;
			}
			return false;
		}

		private static bool IsUserInGroup(string[] group)
		{
			if (group == null)
			{
				return false;
			}

			foreach (string role in group)
			{
				// The wildcard is not a real group; it is handled by the caller after membership
				// checks.
				if (role.Equals("*")) { continue;}

				if (PluginManager.PermissionManagerInterface.UserGroups.ContainsValue(role))
				{
					return true;
				}
			}

			return false;
		}
		
		/// <summary>
		/// Builds a semicolon-separated, duplicate-free address list from groups then users; empty
		/// addresses are dropped, so no input gives an empty string.
		/// </summary>
		private static string GetRecipients(ILocalItemStore itemStore, string groupGuids, string userGuids)
		{
			List<string> recipients = new List<string>(20);
			string recipientString=string.Empty;

			if (groupGuids != null)
			{
				object[] emails = RelationsManager.GetRelatedItemsInfo(itemStore, groupGuids.Split(';'), "Users", "GROUP",
				                                                       "Email1Address");

				foreach (object email in emails)
				{
					string sEmail = email as string;

					if (sEmail != null && sEmail.Length > 0)
					{
						if (!recipients.Contains(sEmail))
							recipients.Add(sEmail);
					}
				}
			}

			if (userGuids != null)
			{
				object[] emails = ItemManager.GetItemsInfo(itemStore, userGuids.Split(';'), "Users",
				                                           "Email1Address");

				foreach (object email in emails)
				{
					string sEmail = email as string;

					if (sEmail != null && sEmail.Length > 0)
					{
						if (!recipients.Contains(sEmail))
							recipients.Add(sEmail);
					}
				}
			}

			foreach (string i in recipients)
			{
				if(recipientString.Length !=0)
				{
					recipientString += ";";
				}

				recipientString += i;
			}

			return recipientString.Trim();
		}

		/// <summary>
		/// Evaluates the string in forms:
		/// "string", 
		/// "Table.Column | ( searchExpression )" 
		/// "UserInformations.UserGuid"
		/// </summary>
		private static string GetParameterValues(string parameter, OutlookForm form)
		{
			// A plain value has no search command and only gets variable replacement.
			string searchCommand = PluginManager.ActionsInterface.ParseCommandFromParameter(parameter);

			if (searchCommand == null)
			{
				return ReplaceSystemVariables(parameter, form);
			}
			DataSet ds = form.ItemStore.SearchItemsIntoDataSet(ReplaceSystemVariables(searchCommand, form));
			if (ds != null && ds.Tables.Count > 0 && ds.Tables[0].Rows.Count > 0)
			{
				string tempResult = null;
				foreach (DataRow row in ds.Tables[0].Rows)
				{
					if (tempResult == null)
					{
						tempResult = string.Format("{0}", row[0]);
					}
					else
					{
						// All matching rows are joined by semicolons, taking the first column of
						// each, e.g. "a;b;c".
						tempResult = string.Format("{0};{1}", tempResult, row[0]);
					}
				}
				return tempResult;
			}

			// No rows gives null, which AreEqual then compares as null.
			return null;
		}

		private static string ReplaceSystemVariables(string parameter, OutlookForm form)
		{
			if (parameter == null)
			{
				return null;
			}

			OutlookItem userInformationsItem = PluginManager.PermissionManagerInterface.UserItem;
			// Loads the current item and its owner on every call so the variables reflect saved
			// data.
			OutlookItem currentItem = form.ItemStore.LoadItem(form.ItemGuid, form.FolderName);
			OutlookItem currentItemOwner = form.ItemStore.LoadItem(currentItem["OwnerGUID"].ToString(),
			                                                                 userInformationsItem.ParentID);
			Hashtable ht = new Hashtable(3);

			ht.Add("CURRENT_USER", userInformationsItem);
			ht.Add("CURRENT_ITEM", currentItem);
			ht.Add("CURRENT_ITEM_OWNER", currentItemOwner);

			return PluginManager.ActionsInterface.ReplaceSystemVariables(parameter, ht);
		}

		/// <summary>
		/// Returns true only for Yes, which means the user accepts the warning and goes on.
		/// </summary>
		private static bool ShowConfirmMessageBox (Form form, string message)
		{
			//Yes - odpovedali - kladna odpoved - nespravili by sme nic
			//No - odmietli  - znamena, ze sa to ma vykonat

		   if(MessageBox.ShowUnlocalized(form, message, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
			   return true;
		   }	
			   return false;	   
		}

		private static string GetFieldControlTranslation(OutlookForm form, string fieldControlName)
		{			
			if (form == null)
			{
				return fieldControlName;
			}

			string key = form.GetFieldResourceKey(form, fieldControlName);
			if (string.IsNullOrEmpty(key))
			{
				// Additional fields are named "af_" plus their FieldID; the caption is read from
				// the AdditionalFields table.
				if (fieldControlName.StartsWith("af_"))
				{
					if (form.ItemStore == null)
						return fieldControlName;

					string fieldID = fieldControlName.Remove(0, 3);
					OutlookItem[] ai = form.ItemStore.SearchItems(string.Format("FieldID = {0}", fieldID), "AdditionalFields");
					// Zero or several matches is logged and the raw name shown instead.
					if (ai.Length != 1)
					{
						Logger.LogError(string.Format("Inconsistent data in AdditionalFields table for FieldID = {0}", fieldID));
						return fieldControlName;
					}

					return ai[0]["FileAs"] as string;
				}
			}
			else
			{
				return form.GetFormResourceString(key);
			}

			return fieldControlName; // vrat povodny nazov
		}

		public static void ShowMessageBox(Form form, string message)
		{		
				MessageBox.ShowUnlocalized(form, message, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);	
			
		}


		#endregion private static methods
	}
}
