/*
 * Brings the entries of one marketing list in line with a set of result rows. When replacing, it
 * first deletes entries whose participant is not in the rows. It then creates an entry for each
 * new participant and updates an existing entry only when the copied values differ. Each row is
 * copied through the fixed column map and the list's additional fields, and participant links are
 * resolved from related items. Permissions are checked before create, edit and delete. A denial
 * shows a warning and returns false, and changes made before it are kept. After creates or
 * deletes, the linked email campaign contact list is flagged as changed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using VelreTra.Models;
using jalsaRen.Core;
using jalsaRen.Core.Data;
using RelationsManager = jalsaRen.Core.Data.RelationsManager;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.Interfaces;

namespace VelreTra.Services
{
	/// <summary>
	/// Основен сервис за работа с листа. Създава и обновява записите на листа и изтрива неизползваните
	/// </summary>
	public class MarketingListService
	{
		private const string RESULT_CONTACT_COLUMN = "Result_Contact";
		private const string RESULT_COMPANY_COLUMN = "Result_Company";

		internal const string RESULT_PARTICIPANT_ID_COLUMN = "ParticipantID";
		internal const string RESULT_PARTICIPANT_TABLENAME_COLUMN = "ParticipantTable";

		/// <summary>
		/// Keys are entry field names and values are result-row columns. Each value is copied as a
		/// string. The FolderName key takes the participant's table name.
		/// </summary>
		internal static Dictionary<string, string> ParticipantColumnsMaping = new Dictionary<string, string>
																				 { { "Contact", "Result_Contact" },
																				   { "FirstName", "Result_FirstName" },
																				   { "LastName", "Result_LastName" },
																				   { "Phone", "Result_Phone" },
																				   { "Company", "Result_Company" },
																				   { "Email1Address", "Result_Email" },
																				   { "AddressCity", "Result_City" },
																				   { "AddressStreet", "Result_Street" },
																				   { "AddressPostalCode", "Result_Zip" },
																				   { "FolderName", "ParticipantTable" } };
		private readonly IUserLicenseLocalItemStore itemStore;
		private readonly PermissionsManager permissionsManager;
		private readonly Guid userGuid;
		/// <summary>
		/// Set by creates and deletes. Nothing in this class clears it, so it stays true for later
		/// calls on the same instance.
		/// </summary>
		public bool IsMarketingListChanged { get; private set; }


		/// <exception cref="ArgumentNullException"><paramref name="itemStore" /> is <see langword="null" />.</exception>
		public MarketingListService(IUserLicenseLocalItemStore itemStore, PermissionsManager permissionsManager)
		{
			if (itemStore == null) { throw new ArgumentNullException(nameof(itemStore)); }
			if (permissionsManager == null) { throw new ArgumentNullException(nameof(permissionsManager)); }

			this.itemStore = itemStore;
			this.permissionsManager = permissionsManager;

			// Built from a new PermissionsManager over the store, not the injected one. It is used
			// as the user for the compulsory fields of every saved entry.
			userGuid = PermissionsManager.Create(itemStore).UserItem.ItemGuid;
		}


		public bool UpdateItems(bool replaceItems, Guid marketingGuid, bool parentPrivateFieldValue, IList<DataRow> data, IProgressReporter reporter)
		{
			reporter.ReportProgress(0, this.GetResourceString("UpdatingMarketingList"));

			var reporterDataRowsToProcess = this.GetResourceString("AddingEntryIntoMarketingList");
			var reporterProgress = 0;
			// The total starts at the row count, and the delete step adds its own count through
			// ref, so one bar covers both steps. For example, 10 rows and 3 deletions give a total
			// of 13, and after the deletions the bar shows 3*100/13 = 23.
			var reporterDataRowsCount = data.Count;
			if (replaceItems)
			{
				if (!DeleteUnusedMarketingListItems(marketingGuid, data, reporter, ref reporterProgress, ref reporterDataRowsCount))
					return false;
			}
			// An empty selection with replaceItems set has already cleared the list. It reports
			// the change here before returning.
			if (data.IsEmpty()) 
			{
				if (this.IsMarketingListChanged)
					this.OnMarketingListChange(marketingGuid);
				return true;
			}

			// Holds entries that existed before the loop. Entries created in the loop are
			// appended, so a later row with the same participant updates that entry instead of
			// creating a second one.
			var existingParticipantsItems =
				new List<ParticipantItem>(this.GetExistingParticipantsItems(marketingGuid) ??
											new ParticipantItem[0]);

			foreach (var row in data)
			{
				// Null rows and rows without a participant id are skipped without advancing the
				// progress count.
				if (row == null) { continue; }

				Guid? participantItemGuid = row.GetGuid(RESULT_PARTICIPANT_ID_COLUMN);
				// Used only for the progress text: the contact name, or the company name when the
				// contact is null.
				var name = (row.GetString(RESULT_CONTACT_COLUMN) ?? row.GetString(RESULT_COMPANY_COLUMN));

				if (!participantItemGuid.HasValue)
                    continue;

				var existingItem = existingParticipantsItems.FirstOrDefault(x => x.ParticipantItemGuid == participantItemGuid);
				if (existingItem == null)
				{
					// Checked for each new row. Entries created from earlier rows stay when a
					// later check fails.
					if (!permissionsManager.CanCreateItemsInModule("MarketingList"))
					{
						MessageBoxHelper.Warn(this.GetResourceString("InsufficientPermissionsToCreateMarketingListItems"));
						return false;
					}

					var guid = CreateMarketingListItem(marketingGuid, parentPrivateFieldValue, row, participantItemGuid.Value);
					existingParticipantsItems.Add(new ParticipantItem(guid, participantItemGuid.Value, this.itemStore.UserGuid));
				}
				else if (!UpdateMarketingListItem(marketingGuid, parentPrivateFieldValue, existingItem.MarketingListItemGuid, row))
				{
					MessageBoxHelper.Warn(this.GetResourceString("InsufficientPermissionsToEditMarketingListItems"));
					return false;
				}
				reporter.ReportProgress(this.GetProgress(++reporterProgress, reporterDataRowsCount), string.Format(reporterDataRowsToProcess, name));
			}

			if (this.IsMarketingListChanged)
				this.OnMarketingListChange(marketingGuid);

			return true;
		}


		private bool DeleteUnusedMarketingListItems(Guid marketingGuid, IList<DataRow> data, IProgressReporter reporter, ref int reporterProgress, ref int reporterDataRowsToProcess)
		{
			// The existing entries are fetched once as an array, and only the Where filter is
			// deferred. An entry counts as unused when no row's ParticipantID equals its
			// participant guid.
			var unusedItems = this.GetExistingParticipantsItems(marketingGuid)
					              .Where(x => !data.Any(y => y.GetGuid(RESULT_PARTICIPANT_ID_COLUMN) == x.ParticipantItemGuid));

			if (unusedItems.IsEmpty())
				return true;

			reporterDataRowsToProcess += unusedItems.Count();
			var reporterDataRowsToProcessText = this.GetResourceString("DeletingOldMarketingListEntries");

			reporter.ReportProgress(reporterProgress, reporterDataRowsToProcessText);
			foreach (var unusedItem in unusedItems)
			{
				// Delete permission is requested per entry. A denial stops the loop, and entries
				// already deleted stay deleted.
				if (!this.permissionsManager.RequestModulePermission(jalsaRen.Core.Data.Permissions.ModulePermission.mpDelete, unusedItem))
				{
					MessageBoxHelper.Warn(this.GetResourceString("InsufficientPermissionsToDeleteMarketingListItems"));
					return false;
				}


				this.itemStore.DeleteItemWithRelations(unusedItem.MarketingListItemGuid, "MarketingList");

				reporter.ReportProgress(this.GetProgress(++reporterProgress, reporterDataRowsToProcess), reporterDataRowsToProcessText);
			}
			this.IsMarketingListChanged = true;

			return true;
		}

		private Guid CreateMarketingListItem(Guid marketingGuid, bool parentPrivateFieldValue, DataRow row, Guid participantItemGuid)
		{
			var item = new OutlookItem("MarketingList");

			SaveIntoMarketingListItem(item, row, marketingGuid, parentPrivateFieldValue);

			this.itemStore.SaveItem(item);
			this.IsMarketingListChanged = true;
			return item.ItemGuid;
		}

		private void SetParticipantForeignKeyFields(OutlookItem marketingListItem, Guid participantItemGuid, string tableName)
		{
			// Sets the participant's own column first. A contact also gets its COMPANY relation,
			// and a lead gets its CUSTOMER company and CONTACTPERSON contact, each only if that
			// related item exists in the store. Companies and any other table name get only the
			// primary column.
			var participantColumnName = MarketingListHelper.GetParticipantColumnName(tableName);
			marketingListItem.SetGuid(participantColumnName, participantItemGuid);
			switch (tableName)
			{
				case "Companies": break;
				case "Contacts":
				{
					var activeCompanyGuid = new RelationsManager(itemStore).GetSingleRelatedItemGuid(participantItemGuid, "COMPANY", "Companies");
					if (activeCompanyGuid.HasValue && this.itemStore.ItemExists(activeCompanyGuid.Value, "Companies", null))
					{
						marketingListItem.SetGuid(MarketingListHelper.GetParticipantColumnName("Companies"), activeCompanyGuid);
					}

					break;
				}
				case "Leads":
				{
					Guid? guid;
					guid = new RelationsManager(itemStore).GetSingleRelatedItemGuid(participantItemGuid, "CUSTOMER", "Companies");
					if (guid.HasValue && this.itemStore.ItemExists(guid.Value, "Companies", null))
					{
						marketingListItem.SetGuid(MarketingListHelper.GetParticipantColumnName("Companies"), guid);
					}

					guid = new RelationsManager(itemStore).GetSingleRelatedItemGuid(participantItemGuid, "CONTACTPERSON", "Contacts");
					if (guid.HasValue && this.itemStore.ItemExists(guid.Value, "Contacts", null))
					{
						marketingListItem.SetGuid(MarketingListHelper.GetParticipantColumnName("Contacts"), guid);
					}

					break;
				}
			}
		}

		private bool UpdateMarketingListItem(Guid marketingGuid, bool parentPrivateFieldValue, Guid marketingListItemGuid, DataRow row)
		{
			var existingMarketingListItem = this.itemStore.LoadItem(marketingListItemGuid, "MarketingList");
			// Changes go onto a copy so the loaded item stays the baseline for comparison. An
			// unchanged entry returns true with no permission request and no save.
			var markeingListItemWithChanges = existingMarketingListItem.Copy();

			SaveIntoMarketingListItem(markeingListItemWithChanges, row, marketingGuid, parentPrivateFieldValue);

			//Compare both items to check if any differences should be saved to the database
			if (!this.AreMarketingListItemsDifferent(existingMarketingListItem, markeingListItemWithChanges))
				return true;
			if (!this.permissionsManager.RequestModulePermission(jalsaRen.Core.Data.Permissions.ModulePermission.mpEdit, existingMarketingListItem))
				return false;

			return this.itemStore.SaveItem(markeingListItemWithChanges);
		}

		private void SaveIntoMarketingListItem(OutlookItem marketingListItem, DataRow row, Guid marketingGuid, bool parentPrivateFieldValue)
		{
			ItemManager.SetCreatedItemCompulsoryFields(marketingListItem, userGuid);

			foreach (var tmp in ParticipantColumnsMaping)
			{
				marketingListItem.SetString(tmp.Key, row.Get<string>(tmp.Value));
			}

			//create and fill additional fields of marketingList item
			var fieldsManager = new AdditionalFieldsManager(this.itemStore);
			var additionalFields = fieldsManager.GetFields("MarketingList");
			foreach (var field in additionalFields)
			{
				// Additional-field columns carry a "Result_" prefix, so a field Region is read
				// from Result_Region. The value type comes from the DataTable column, and DBNull
				// is passed as null.
				var columnName = "Result_" + field.ColumnName;
				// A field with no matching column in the rows is skipped.
				if (!row.Table.Columns.Contains(columnName))
					continue;
				var value = row[columnName];
				var fieldType = row.Table.Columns[columnName].DataType;
				marketingListItem.SetFieldValue(field.ColumnName, fieldType, value != DBNull.Value ? value : null);
			}

			marketingListItem.SetBoolean("Private", parentPrivateFieldValue);

			marketingListItem.SetGuid("MarketingGUID", marketingGuid);
			var participantItemGuid = row.GetGuid(RESULT_PARTICIPANT_ID_COLUMN);
			// Participant links are set only when the row has a participant id; the table name
			// comes from the ParticipantTable column.
			if (participantItemGuid.HasValue)
			{
				var marketingListParticipantTable = row.Get<string>(RESULT_PARTICIPANT_TABLENAME_COLUMN);
				this.SetParticipantForeignKeyFields(marketingListItem, participantItemGuid.Value, marketingListParticipantTable);
			}
		}

		private bool AreMarketingListItemsDifferent(OutlookItem existingMarketingListItem, OutlookItem marketingListItemWithChanges)
		{
			// CompareTo returns true when the two items match, hence the negation.
			return !new ConflictSupervisor(this.itemStore, existingMarketingListItem).CompareTo(marketingListItemWithChanges, false);
		}

		private ParticipantItem[] GetExistingParticipantsItems(Guid marketingGuid)
		{

			// The participant guid is the first non-null of ContactGUID, CompanyGUID and LeadGUID.
			// Removed entries are excluded by embedding the state as an integer, while the
			// marketing guid is passed as a query parameter.
			var existingItemsSearchQuery = string.Format(
				@"SELECT ISNULL(ISNULL(ContactGUID, CompanyGUID), LeadGUID) ParticipantItemGUID, ItemID MarketingListItemId, OwnerGUID
                FROM MarketingList
                WHERE MarketingGUID = @MarketingGUID AND MarketingList.ItemState <> {0}", (int)ItemState.isRemoved);
			var dbQeryParameters = new[] { new DbQueryParameter("@MarketingGUID", marketingGuid) };
			var existingItems = this.itemStore.SearchItemsIntoDataSet(existingItemsSearchQuery, dbQeryParameters);

			// Returns an empty array rather than null when the query finds nothing.
			if (!existingItems.DataSetHasData())
				return new ParticipantItem[0];

			return existingItems.Tables[0].Rows.Cast<DataRow>()
								.Select(x => new ParticipantItem(x)).ToArray();
		}

		private int GetProgress(int currentProgres, int rowsToProcess)
		{
			// Integer percentage that rounds down: 2 of 3 gives 66.
			return currentProgres * 100 / rowsToProcess;
		}

		private void OnMarketingListChange(Guid marketingItemGuid)
		{
			// Marks the contact list of the email campaign tied to this marketing as changed.
			MarketingHelper.SetEmailCampaignContactListChanged(marketingItemGuid, true, itemStore);
		}
	}
}
