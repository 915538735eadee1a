/*
 * Copies records and their attached email and document files from a source jalsaRen database into
 * the current target database, all inside one transaction on the target store that is rolled back
 * if any step throws. CheckBasicDatabaseConnection locates a source database and opens
 * sourceItemStore; ImportData can also open it from a connection string. ImportData then loads the
 * Emails and Documents rows, copies their files to temporary attachment paths and drops rows whose
 * file was not copied. Next it pairs enum values and groups between source and target by name, and
 * loads the other tables into databaseTables, keyed by folder name and then by item GUID. It
 * rewrites those items through a fixed chain of processors that share databaseTables, then saves
 * only the items that are not already present in the target.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.BasicVersionDataImporter.Processors;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Modules;
using Microsoft.VisualBasic.FileIO;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using jalsaRen.Core.MSSQLDataInterface;

#nullable enable
namespace jalsaRen.Core.GUI.BasicVersionDataImporter
{
    public class Importer : DisposableObject
	{
		/// <summary>
		/// Describes one source table to import: the folder or table name, whether rows are read
		/// from the source at all, and an optional search condition applied when reading.
		/// </summary>
		private class FolderForImport
		{
			public string FolderName { get; }

			public bool ImportFromSource { get; }

			public string? Filter { get; }

			public FolderForImport(string folderName, bool importFromSource = true, string? filter = null)
			{
				FolderName = folderName;
				ImportFromSource = importFromSource;
				Filter = filter;
			}
		}

		private const string DATABASE_NAME_PREFIX = "jalsaren_admin";
		private const string DATABASE_SERVER = ".\\EWAYSQL";

		/// <summary>
		/// Maps a source enum value FileAs to the FileAs it has in the target; CompareEnumValues
		/// uses it as its second test, so a source value "Sale" matches a target value "CartType -
		/// Sales invoice".
		/// </summary>
		private readonly Dictionary<string, string> renamedEnumValues = new Dictionary<string, string>
		{
			{
				"Purchase",
				"CartType - Purchase invoice"
			},
			{
				"Sale",
				"CartType - Sales invoice"
			}
		};

		/// <summary>
		/// The order of this array sets the load order and the save order after Emails and
		/// Documents. "Groups" is read only where [System] = 0. "UnifiedRelations" is never read
		/// from the source and starts as an empty table.
		/// </summary>
		private readonly FolderForImport[] foldersForImport = new FolderForImport[30]
		{
			new FolderForImport("Groups", importFromSource: true, "[System] = 0"),
			new FolderForImport("SalePrices"),
			new FolderForImport("Prices"),
			new FolderForImport("Bonuses"),
			new FolderForImport("Calendar"),
			new FolderForImport("Carts"),
			new FolderForImport("Companies"),
			new FolderForImport("Contacts"),
			new FolderForImport("Goods"),
			new FolderForImport("GoodsInCart"),
			new FolderForImport("Children"),
			new FolderForImport("IndividualDiscounts"),
			new FolderForImport("Journal"),
			new FolderForImport("Knowledge"),
			new FolderForImport("Training"),
			new FolderForImport("Leads"),
			new FolderForImport("Marketing"),
			new FolderForImport("MarketingList"),
			new FolderForImport("ProjectAssignments"),
			new FolderForImport("Projects"),
			new FolderForImport("Salaries"),
			new FolderForImport("Tasks"),
			new FolderForImport("Vacation"),
			new FolderForImport("WorkCommitments"),
			new FolderForImport("WorkflowHistory"),
			new FolderForImport("WorkReports"),
			new FolderForImport("Goals"),
			new FolderForImport("Relations"),
			new FolderForImport("UnifiedRelations", importFromSource: false),
			new FolderForImport("TeamRoles")
		};

		/// <summary>
		/// Columns whose value PrepareTableItems replaces with the importing user's GUID in every
		/// loaded item.
		/// </summary>
		private readonly List<string> userGuidFields = new List<string> { "OwnerGUID", "CreatedByGUID", "ModifiedByGUID" };

		private string defaultLanguage;

		private MSSQLItemStore sourceItemStore;

		/// <summary>
		/// Folder name mapped to (item GUID mapped to item). The processors in PrepareAllItems
		/// receive this same instance, so changes they make to it are what SaveTablesIntoDatabase
		/// writes.
		/// </summary>
		private Dictionary<string, Dictionary<Guid, DataImportOutlookItem>> databaseTables;

		/// <summary>
		/// Source enum value GUID mapped to the matching target enum value GUID, filled by
		/// CreateEnumValueDictionary.
		/// </summary>
		private Dictionary<Guid, Guid> enumValuePairs;

		private IStageProgressReporter? progressReporter;

		/// <summary>
		/// emailGuids and documentGuids hold the GUIDs whose files were found and copied. The
		/// ...FromDatabase sets hold every GUID present in the source Emails and Documents tables.
		/// </summary>
		private HashSet<Guid> emailGuids;

		private HashSet<Guid> emailGuidsFromDatabase;

		private HashSet<Guid> documentGuidsFromDatabase;

		private HashSet<Guid> documentGuids;

		/// <summary>
		/// Source group GUID mapped to a target group GUID whose FileAs matches regardless of case.
		/// </summary>
		private Dictionary<Guid, Guid> groupPairs;

		private bool isBasic;

		private string BasicDatabaseName { get; set; }

		private bool DatabaseConnectionEstablished { get; set; }

		private Guid UserGuid { get; set; }

		public ILocalItemStore SourceItemStore => sourceItemStore;

		/// <summary>
		/// Runs the whole import. If databaseConnectionString is null, sourceItemStore must already
		/// be open, normally from a successful CheckBasicDatabaseConnection. File copying needs the
		/// GUIDs loaded just before it, and filtering by physical file needs the copy results, so
		/// these steps cannot be reordered. Enum and group pairs must exist before tables are
		/// prepared.
		/// </summary>
		public void ImportData(IStageProgressReporter progressReporter, string defaultLanguage, bool isBasic, string? databaseConnectionString = null, string? temporaryFilesFolderPath = null)
		{
			if (progressReporter == null)
			{
				throw new ArgumentNullException("progressReporter");
			}
			if (string.IsNullOrEmpty(defaultLanguage))
			{
				throw new ArgumentNullException("defaultLanguage");
			}
			this.isBasic = isBasic;
			this.progressReporter = progressReporter;
			this.defaultLanguage = defaultLanguage;
			databaseTables = new Dictionary<string, Dictionary<Guid, DataImportOutlookItem>>();
			emailGuids = new HashSet<Guid>();
			emailGuidsFromDatabase = new HashSet<Guid>();
			documentGuidsFromDatabase = new HashSet<Guid>();
			documentGuids = new HashSet<Guid>();
			using IUserLicenseLocalItemStore userLicenseLocalItemStore = DataStorage.CreateCachedItemStore(outlookSave: false, ApplicationSettings.DatabaseConnectionString);
			// Every write made through userLicenseLocalItemStore after this point is committed at
			// the end or rolled back in the catch block.
			Guid guid = userLicenseLocalItemStore.TryBeginTransaction();
			try
			{
				GetUserGuid(userLicenseLocalItemStore);
				if (databaseConnectionString != null)
				{
					sourceItemStore = DataStorage.CreateLocalItemStore(databaseConnectionString);
				}
				List<DataImportOutlookItem> emailsLoadedFromDatabase = LoadSingleTableAndSaveGuids("Emails", emailGuidsFromDatabase);
				List<DataImportOutlookItem> documentsLoadedFromDatabase = LoadSingleTableAndSaveGuids("Documents", documentGuidsFromDatabase);
				CopyDocumentsAndEmails(temporaryFilesFolderPath);
				CheckPhysicalFilesAndLoadItems("Emails", emailsLoadedFromDatabase, emailGuids);
				CheckPhysicalFilesAndLoadItems("Documents", documentsLoadedFromDatabase, documentGuids);
				OutlookItem[] dataFromTable = GetDataFromTable(sourceItemStore, "EnumValues");
				OutlookItem[] dataFromTable2 = GetDataFromTable(userLicenseLocalItemStore, "EnumValues");
				CreateEnumValueDictionary(userLicenseLocalItemStore, dataFromTable, dataFromTable2);
				this.progressReporter.ReportProgress("LoadingTables", ResourceManager.GetResourceString("LoadingTables"));
				groupPairs = GetGroupPairs(userLicenseLocalItemStore);
				LoadTablesFromSourceDatabase(userLicenseLocalItemStore);
				this.progressReporter.ReportProgress("PreparingItems", ResourceManager.GetResourceString("PreparingItems"));
				PrepareAllItems(userLicenseLocalItemStore);
				this.progressReporter.ReportProgress("SavingItems", ResourceManager.GetResourceString("SavingItems"));
				SaveTablesIntoDatabase(userLicenseLocalItemStore);
				userLicenseLocalItemStore.CommitTransaction(guid);
			}
			catch (Exception ex)
			{
				// Any exception, including a missing user in GetUserGuid, is logged, undoes the
				// target transaction and is rethrown to the caller.
				Logger.LogError("Unable to import data", ex);
				userLicenseLocalItemStore.RollbackTransaction(guid);
				throw;
			}
		}

		/// <summary>
		/// Finds a usable source database and opens sourceItemStore on it. With no instance name it
		/// searches the fixed local instance using fixed credentials; otherwise it uses the given
		/// instance and login. It returns false when no candidate database qualifies or when
		/// anything throws, and logs the exception as a warning.
		/// </summary>
		public bool CheckBasicDatabaseConnection(string? instanceName = null, string? databaseUserName = null, string? password = null, string? userName = null)
		{
			try
			{
				string databaseConnectionString;
				if (string.IsNullOrEmpty(instanceName))
				{
					BasicDatabaseName = GetBasicDatabaseName(".\\EWAYSQL", "sa", "<SA_PASSWORD>");
					if (BasicDatabaseName == null)
					{
						return false;
					}
					databaseConnectionString = DataStorage.GetDatabaseConnectionString(".\\EWAYSQL", BasicDatabaseName, "sa", "<SA_PASSWORD>");
				}
				else
				{
					BasicDatabaseName = GetBasicDatabaseName(instanceName, databaseUserName, password);
					if (BasicDatabaseName == null)
					{
						return false;
					}
					databaseConnectionString = DataStorage.GetDatabaseConnectionString(instanceName, BasicDatabaseName, databaseUserName, password);
				}
				sourceItemStore = DataStorage.CreateLocalItemStore(databaseConnectionString, null, userName);
				// This flag is set only here and never cleared, so IsConnectionEstablished stays
				// true after one success.
				DatabaseConnectionEstablished = true;
				return true;
			}
			catch (Exception exception)
			{
				Logger.LogWarning("Unable to establish connection to basic database.", exception);
				return false;
			}
		}

		/// <summary>
		/// Looks up the Users row whose Username equals ApplicationSettings.UserName and takes the
		/// first match. Throws when there is none, which makes ImportData roll back.
		/// </summary>
		private void GetUserGuid(ILocalItemStore itemStore)
		{
			OutlookItem[] source = itemStore.SearchItems("Username = @Username", "Users", new DbQueryParameter[] { new DbQueryParameter("@Username", ApplicationSettings.UserName) });
			if (source.Count() == 0)
			{
				throw new InvalidOperationException("Unable to find user '" + ApplicationSettings.UserName + "'");
			}
			UserGuid = source[0].ItemGuid;
		}

		/// <summary>
		/// Returns the name of the newest candidate database that has a qualifying admin user, or
		/// null. With no server it queries through the application's own connection string;
		/// otherwise it connects to "master" on the given server.
		/// </summary>
		private string? GetBasicDatabaseName(string? databaseServer = null, string? databaseUser = null, string? databasePassword = null)
		{
			string databaseConnectionString;
			string? result = null;
			if (string.IsNullOrEmpty(databaseServer))
			{
				databaseConnectionString = ApplicationSettings.DatabaseConnectionString;
			}
			else
			{
				databaseConnectionString = DataStorage.GetDatabaseConnectionString(databaseServer, "master", databaseUser, databasePassword);
			}
			using (SqlConnection sqlConnection = new SqlConnection(databaseConnectionString))
			{
				sqlConnection.Open();
				using SqlCommand selectCommand = new SqlCommand($"SELECT name FROM master..sysdatabases WHERE name = 'jalsaren_' OR name = 'jalsaren_basic_import' OR name LIKE '{"jalsaren_admin"}%' ORDER BY crdate DESC", sqlConnection);
				DataSet databaseNameDataSet = new DataSet();
				using (SqlDataAdapter dataAdapter = new SqlDataAdapter(selectCommand))
				{
					SqlCommandRepeater.RunSqlCommand(selectCommand, delegate
					{
						// startRecord 0 with maxRecords 0 makes Fill load every row.
						dataAdapter.Fill(databaseNameDataSet, 0, 0, "Table");
					});
				}
				List<string> databaseNames = new List<string>();
				foreach (DataTable table in databaseNameDataSet.Tables)
				{
					foreach (DataRow row in table.Rows)
					{
						databaseNames.Add(row.ItemArray[0].ToString());
					}
				}
				foreach (string item in databaseNames)
				{
					// The name is wrapped in brackets and any "]" is doubled, so the name can be
					// placed in the query as a quoted identifier.
					string quotedDatabaseName = "[" + item.Replace("]", "]]") + "]";
					using SqlCommand sqlCommand = new SqlCommand($"SELECT ItemID FROM {quotedDatabaseName}..Users WHERE UserName='admin'", sqlConnection);
					// ExecuteScalar returns null when the database has no 'admin' user. A database
					// without a Users table makes the command throw, and
					// CheckBasicDatabaseConnection catches that.
					object adminItemId = sqlCommand.ExecuteScalar();
					// The "jalsaren_basic_import" database is accepted whenever it has an admin
					// user; any other database is accepted only when its admin ItemID equals
					// ADMIN_GUID.
					if (adminItemId != null && (item == "jalsaren_basic_import" || (Guid)adminItemId == ApplicationSettings.ADMIN_GUID))
					{
						result = item;
						break;
					}
				}
				return result;
			}
		}

		/// <summary>
		/// A null condition returns every item in the folder.
		/// </summary>
		private OutlookItem[] GetDataFromTable(ILocalItemStore itemStore, string folderName)
		{
			return itemStore.SearchItems(null, folderName);
		}

		/// <summary>
		/// Builds enumValuePairs in two passes. First, enum types are paired by equal EnumName, or
		/// through renamedEnumNames; for example, the source type "Vacation" pairs with the target
		/// type "Absence". Second, each source value is paired with the first target value that
		/// belongs to the paired type and passes CompareEnumValues. Source values with no EnumType,
		/// or whose type found no pair, stay unmapped.
		/// </summary>
		private void CreateEnumValueDictionary(ILocalItemStore itemStore, OutlookItem[] sourceEnumValues, OutlookItem[] enumValues)
		{
			OutlookItem[] sourceEnumTypes = GetEnumTypes(sourceItemStore);
			OutlookItem[] targetEnumTypes = GetEnumTypes(itemStore);
			Dictionary<string, string> renamedEnumNames = new Dictionary<string, string>
			{
				{
					"Lead",
					"Lead_Opportunity"
				},
				{
					"Vacation",
					"Absence"
				},
				{
					"Zakázka",
					"Commission"
				},
				{
					"Interní projekt",
					"Internal project"
				},
				{
					"Reklamace",
					"Reclamation"
				}
			};
			Dictionary<Guid, Guid> enumTypePairs = new Dictionary<Guid, Guid>();
			foreach (OutlookItem sourceEnumType in sourceEnumTypes)
			{
				foreach (OutlookItem targetEnumType in targetEnumTypes)
				{
					if (((string)sourceEnumType.GetField("EnumName").Value).Equals((string)targetEnumType.GetField("EnumName").Value))
					{
						// Dictionary.Add throws on a repeated key, so each source enum type may
						// match at most one target type name.
						enumTypePairs.Add(sourceEnumType.ItemGuid, targetEnumType.ItemGuid);
						continue;
					}
					if (renamedEnumNames.TryGetValue((string)sourceEnumType.GetField("EnumName").Value, out var renamedEnumName) && renamedEnumName.Equals((string)targetEnumType.GetField("EnumName").Value))
					{
						enumTypePairs.Add(sourceEnumType.ItemGuid, targetEnumType.ItemGuid);
						continue;
					}
				}
			}
			enumValuePairs = new Dictionary<Guid, Guid>();
			foreach (OutlookItem sourceEnumValue in sourceEnumValues)
			{
				foreach (OutlookItem targetEnumValue in enumValues)
				{
					// Guid.Equals(object) is true only when the target EnumType is a boxed Guid
					// with the same value.
					if (sourceEnumValue.GetField("EnumType").Value != null && enumTypePairs.TryGetValue((Guid)sourceEnumValue.GetField("EnumType").Value, out var targetEnumTypeGuid) && targetEnumTypeGuid.Equals(targetEnumValue.GetField("EnumType").Value) && CompareEnumValues(sourceEnumValue, targetEnumValue))
					{
						enumValuePairs.Add(sourceEnumValue.ItemGuid, targetEnumValue.ItemGuid);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Tests, in this order: equal FileAs, FileAs equal through renamedEnumValues, equal Czech
		/// text, equal English text. The first test that passes decides the match.
		/// </summary>
		private bool CompareEnumValues(OutlookItem sourceEnumValue, OutlookItem destinationEnumValue)
		{
			if (sourceEnumValue.FileAs.Equals(destinationEnumValue.FileAs))
			{
				return true;
			}
			if (renamedEnumValues.TryGetValue(sourceEnumValue.FileAs, out var value) && destinationEnumValue.FileAs.Equals(value))
			{
				return true;
			}
			// The source falls back to an empty string when the "cs" text is absent; string.Equals
			// returns false when the target text is null.
			if (sourceEnumValue.GetString("cs", string.Empty).Equals(destinationEnumValue.GetString("cs")))
			{
				return true;
			}
			if (sourceEnumValue.GetString("en", string.Empty).Equals(destinationEnumValue.GetString("en")))
			{
				return true;
			}
			return false;
		}

		private OutlookItem[] GetEnumTypes(ILocalItemStore itemStore)
		{
			return itemStore.SearchItems(null, "EnumTypes", "EnumName");
		}

		/// <summary>
		/// Rewrites references in place. Columns ending in "En" or "StatusGUID" hold enum value
		/// GUIDs: a source value A paired with target B becomes B, and an unpaired or null value
		/// becomes null. Owner, creator and modifier columns all become UserGuid.
		/// </summary>
		private void PrepareTableItems(ILocalItemStore itemStore, string folderName, Dictionary<Guid, DataImportOutlookItem> items)
		{
			foreach (OutlookItem value in items.Values)
			{
				foreach (string columnName in value.ColumnNames)
				{
					if (columnName.EndsWith("En") || columnName.EndsWith("StatusGUID"))
					{
						if (value.GetField(columnName).Value != null && enumValuePairs.TryGetValue((Guid)value.GetField(columnName).Value, out var value2))
						{
							value.GetField(columnName).Value = value2;
						}
						else
						{
							value.GetField(columnName).Value = null;
						}
					}
					else if (userGuidFields.Contains(columnName))
					{
						value.GetField(columnName).Value = UserGuid;
					}
				}
			}
		}

		/// <summary>
		/// Saves every item of every collected table, skipping items whose GUID already exists in
		/// the same target folder, so running the import again does not duplicate them.
		/// </summary>
		private void SaveTablesIntoDatabase(ILocalItemStore itemStore)
		{
			List<OutlookItem> items = new List<OutlookItem>();
			// Emails and Documents are saved first, then items in the order of foldersForImport,
			// not in the order of the dictionary, so folders earlier in that array are saved first.
			string[] folderNames = new string[] { "Emails", "Documents" }.Concat(foldersForImport.Select((FolderForImport x) => x.FolderName)).ToArray();
			foreach (string key in folderNames)
			{
				if (databaseTables.TryGetValue(key, out var value))
				{
					items.AddRange(value.Values);
				}
			}
			// Each item adds an equal share of progress. With 4 items, the share is 25 and the
			// reported percentages are 0, 25, 50 and 75, since a value is reported before its own
			// share is added. Zero items gives a share of 0, which avoids dividing by zero.
			decimal newProgress = items.Count == 0 ? 0m : 100m / (decimal)items.Count;
			decimal progress = 0m;
			foreach (OutlookItem item in items)
			{
				if (item != null && !itemStore.ItemExists(item.ItemGuid, item.FolderName))
				{
					itemStore.SaveItem(item);
					progressReporter.ReportProgress("SavingItemsToTables", $"{ModuleManager.GetModuleFriendlyName(item.FolderName)} ({(int)progress}%)");
				}
				progress += newProgress;
			}
		}

		/// <summary>
		/// Reads every row of the source table, with no filter, and records each row's ItemGuid in
		/// guidsList so that CopyDocumentsAndEmails can tell which files belong to known records.
		/// </summary>
		private List<DataImportOutlookItem> LoadSingleTableAndSaveGuids(string tableName, HashSet<Guid> guidsList)
		{
			List<DataImportOutlookItem> items = new List<DataImportOutlookItem>();
			items.AddRange(from x in sourceItemStore.SearchItemsIntoDataSet(null, tableName).GetDataTable()
				.Select()
				select DataImportOutlookItem.LoadItemFromDataRow(x, tableName));
			foreach (OutlookItem item in items)
			{
				guidsList.Add(item.ItemGuid);
			}
			return items;
		}

		/// <summary>
		/// Fills databaseTables from the source, in the order of foldersForImport. A table is
		/// skipped and gets no key when it is missing from the source database, or when the target
		/// user's permissions deny access to its module; the denial reason is logged.
		/// </summary>
		private void LoadTablesFromSourceDatabase(IUserLicenseLocalItemStore itemStore)
		{
			PermissionsManager permissionsManager = PermissionsManager.Create(itemStore);
			FolderForImport[] array = foldersForImport;
			string result = null;
			for (int i = 0; i < array.Length; i++)
			{
				FolderForImport folderForImport = array[i];
				if (!folderForImport.ImportFromSource)
				{
					// Tables that are not read from the source still get an empty entry, so their
					// key exists in databaseTables.
					databaseTables.Add(folderForImport.FolderName, new Dictionary<Guid, DataImportOutlookItem>());
					continue;
				}
				if (!IsTableInSourceItemStore(folderForImport.FolderName))
				{
					Logger.LogDebug("Skipping table '" + folderForImport.FolderName + "' which was not found in the source database");
					continue;
				}
				if (!permissionsManager.IsModuleAccessible(folderForImport.FolderName, out result))
				{
					Logger.LogDebug("Skipping table '" + folderForImport.FolderName + "': " + result);
					continue;
				}
				// ToDictionary throws on a duplicate ItemGuid, so each source table must have
				// unique item GUIDs.
				Dictionary<Guid, DataImportOutlookItem> dictionary = sourceItemStore.SearchItemsIntoDataSet(folderForImport.Filter, folderForImport.FolderName).GetDataTable()
					.Select()
					.Select((DataRow x) => DataImportOutlookItem.LoadItemFromDataRow(x, folderForImport.FolderName))
					.ToDictionary((DataImportOutlookItem x) => x.ItemGuid);
				Logger.LogDebug($"Loaded '{dictionary.Count}' from table '{folderForImport.FolderName}'");
				databaseTables.Add(folderForImport.FolderName, dictionary);
			}
		}

		private bool IsTableInSourceItemStore(string tableName)
		{
			DbQueryParameter[] parameters = new DbQueryParameter[1]
			{
				new DbQueryParameter("@TableName", tableName)
			};
			// OBJECT_ID with type N'U' gives an id only for a user table. The WHERE clause drops
			// the null result, so the data set has a row only when the table exists.
			return sourceItemStore.SearchItemsIntoDataSet("SELECT OBJECT_ID (@TableName, N'U') WHERE OBJECT_ID (@TableName, N'U') IS NOT NULL", parameters).DataSetHasData();
		}

		/// <summary>
		/// Maps enum and user references in every non-empty table, then runs the processors one at
		/// a time in list order over the shared databaseTables.
		/// </summary>
		private void PrepareAllItems(IUserLicenseLocalItemStore itemStore)
		{
			foreach (string key in databaseTables.Keys)
			{
				if (databaseTables[key].Count() != 0)
				{
					PrepareTableItems(itemStore, key, databaseTables[key]);
				}
			}
			List<BaseProcessor> list = new List<BaseProcessor>
			{
				new MapObjectTypesInRelationsProcessor(itemStore, databaseTables, CreateObjectTypeIdPairs(itemStore)),
				new FillEmptyPriceChangedColumnsProcessor(itemStore, databaseTables),
				new MigrateParticipantInfoRelationsProcessor(itemStore, databaseTables),
				new MapGroupGuidsProcessor(itemStore, databaseTables, groupPairs),
				new FixRemovedProjectStatesProcessor(itemStore, databaseTables),
				new RemoveWorkflowHistoryWithoutChildStatusGuidProcessor(itemStore, databaseTables),
				new SetDefaultSalaryTypeProcessor(itemStore, databaseTables),
				new MapRelationsToCurrentUserGuidProcessor(itemStore, databaseTables, UserGuid),
				new MigrateCountryProcessor(itemStore, databaseTables),
				new MigrateJournalAndDocumentsSuperiorItemsProcessor(itemStore, databaseTables),
				new SetDefaultCartTypeProcessor(itemStore, databaseTables),
				new FixGroupNameProcessor(itemStore, databaseTables),
				new RemoveMappedGroupsProcessor(itemStore, databaseTables, groupPairs),
				new FillMissingGoodsInCartPurchaseCurrencyProcessor(itemStore, databaseTables),
				new FillMissingGoodsInCartVatRelatedValuesProcessor(itemStore, databaseTables),
				new FillMissingCartsCurrencyProcessor(itemStore, databaseTables),
				new FillMissingCartsPriceTotalProcessor(itemStore, databaseTables),
				new FillMissingCartsForPaymentProcessor(itemStore, databaseTables),
				new FixRelationDirectionForCalendarAndParentItemProcessor(itemStore, databaseTables),
				new RemoveOldColumnsProcessor(itemStore, databaseTables),
				new RemoveRelationsRelatedToNotImportedItemsProcessor(itemStore, databaseTables, groupPairs, UserGuid),
				new MigrateRelationsToUnifiedRelationsProcessor(itemStore, databaseTables)
			};
			if (!isBasic)
			{
				// For non-basic imports, UpdateDateColumnsProcessor runs second, right after
				// MapObjectTypesInRelationsProcessor.
				list.Insert(1, new UpdateDateColumnsProcessor(itemStore, databaseTables, defaultLanguage));
			}
			list.ForEach(delegate(BaseProcessor x)
			{
				x.Process();
			});
		}

		/// <summary>
		/// Pairs each source ObjectTypeID with the Id of the target object type that has the same
		/// FolderName. Source types with no match are left out. Convert.ToByte throws
		/// OverflowException for ids above 255.
		/// </summary>
		private Dictionary<byte, byte> CreateObjectTypeIdPairs(ILocalItemStore itemStore)
		{
			DataSet dataSet = sourceItemStore.SearchItemsIntoDataSet("SELECT ObjectTypeID, FolderName FROM ObjectTypes;");
			ObjectTypeItem[] targetObjectTypes = itemStore.GetObjectTypes();
			Dictionary<byte, byte> dictionary = new Dictionary<byte, byte>();
			foreach (DataRow row in dataSet.Tables[0].Rows)
			{
				foreach (ObjectTypeItem objectTypeItem in targetObjectTypes)
				{
					if (objectTypeItem.FolderName.Equals(row[1]))
					{
						dictionary.Add(Convert.ToByte(row[0]), objectTypeItem.Id);
					}
				}
			}
			return dictionary;
		}

		/// <summary>
		/// Reports whether any call to CheckBasicDatabaseConnection has succeeded.
		/// </summary>
		public bool IsConnectionEstablished()
		{
			return DatabaseConnectionEstablished;
		}

		/// <summary>
		/// Copies attachment files into the per-GUID temporary paths given by AttachmentUtility.
		/// Without a temporary folder it reads the configured Emails and Documents folders;
		/// otherwise it reads its "Email" and "Documents" subfolders. Each document is a
		/// subdirectory named by its GUID. Each email is a file named by its GUID plus an
		/// extension. Only GUIDs present in the source tables are copied and recorded.
		/// </summary>
		private void CopyDocumentsAndEmails(string? temporaryFilesFolderPath = null)
		{
			string[] emailFiles;
			string[] documentDirectories;
			if (temporaryFilesFolderPath == null)
			{
				emailFiles = Directory.GetFiles(ApplicationSettings.EmailsFolderPath);
				documentDirectories = Directory.GetDirectories(ApplicationSettings.DocumentsFolderPath);
			}
			else
			{
				emailFiles = Directory.GetFiles(Path.Combine(temporaryFilesFolderPath, "Email"));
				documentDirectories = Directory.GetDirectories(Path.Combine(temporaryFilesFolderPath, "Documents"));
			}
			if (documentDirectories.Any())
			{
				progressReporter.ReportProgress("DirectoryCreatingAndCopying", ResourceManager.GetResourceString("DirectoryCreatingAndCopying"));
				// Progress is divided over all directories, but it advances only for directories
				// that match a known document, so the reported percentage can stay below 100.
				decimal newProgress = 100m / (decimal)documentDirectories.Count();
				decimal progress = 0m;
				foreach (string documentDirectory in documentDirectories)
				{
					string[] files = Directory.GetFiles(documentDirectory);
					if (files.Count() == 0)
					{
						continue;
					}
					Guid? documentGuid = Path.GetFileName(documentDirectory).ToNullableGuid();
					if (documentGuid.HasValue && documentGuidsFromDatabase.Contains(documentGuid.Value))
					{
						string fileName;
						if (files.Count() > 1)
						{
							fileName = Path.GetFileName(files[1]);
						}
						else
						{
							fileName = Path.GetFileName(files[0]);
						}
						string fileTempPath = AttachmentUtility.GetFileTempPath(documentGuid.Value);
						// An existing temporary file is kept and not overwritten, but the GUID is
						// still recorded as having a file.
						if (!File.Exists(fileTempPath))
						{
							FileSystem.CopyFile(Path.Combine(documentDirectory, fileName), fileTempPath);
						}
						documentGuids.Add(documentGuid.Value);
						progressReporter.ReportProgress("DirectoryCreatingAndCopying", $"{ResourceManager.GetResourceString("DirectoryCreatingAndCopying")} ({(int)progress}%)");
						progress += newProgress;
					}
				}
			}
			if (emailFiles.Any())
			{
				progressReporter.ReportProgress("DirectoryCreatingAndCopying", ResourceManager.GetResourceString("DirectoryCreatingAndCopying"));
				decimal newEmailProgress = 100m / (decimal)emailFiles.Count();
				decimal emailProgress = 0m;
				foreach (string emailFile in emailFiles)
				{
					Guid? emailGuid = Path.GetFileNameWithoutExtension(emailFile).ToNullableGuid();
					if (emailGuid.HasValue && emailGuidsFromDatabase.Contains(emailGuid.Value))
					{
						string emailTempPath = AttachmentUtility.GetFileTempPath(emailGuid.Value);
						if (!File.Exists(emailTempPath))
						{
							FileSystem.CopyFile(emailFile, emailTempPath);
						}
						emailGuids.Add(emailGuid.Value);
						progressReporter.ReportProgress("EmailCopy", $"{ResourceManager.GetResourceString("EmailCopy")} ({(int)emailProgress}%)");
						emailProgress += newEmailProgress;
					}
				}
			}
			progressReporter.ReportProgress("CopyFinished", ResourceManager.GetResourceString("CopyFinished"));
		}

		/// <summary>
		/// Disposes the source store only on an explicit Dispose, not during finalization.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && sourceItemStore != null)
			{
				sourceItemStore.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Pairs source groups with target groups by FileAs, ignoring case under the current
		/// culture. First, a source group with a FileAs but no GroupName gets its FileAs as
		/// GroupName, and a group with neither is dropped. The loop runs backwards so that RemoveAt
		/// does not shift unvisited entries. A source "Sales" pairs with a target "SALES", and Add
		/// throws if two target groups match one source group.
		/// </summary>
		private Dictionary<Guid, Guid> GetGroupPairs(ILocalItemStore targetItemStore)
		{
			List<OutlookItem> sourceGroups = new List<OutlookItem>();
			List<OutlookItem> targetGroups = new List<OutlookItem>();
			sourceGroups.AddRange(sourceItemStore.SearchItems(null, "Groups"));
			targetGroups.AddRange(targetItemStore.SearchItems(null, "Groups"));
			for (int index = sourceGroups.Count - 1; index >= 0; index--)
			{
				string fileAs = null;
				string groupName = null;
				fileAs = sourceGroups[index].FileAs;
				groupName = sourceGroups[index].GetString("GroupName");
				if (fileAs != null && groupName == null)
				{
					sourceGroups[index].SetString("GroupName", fileAs);
				}
				else if (fileAs == null && groupName == null)
				{
					sourceGroups.RemoveAt(index);
				}
			}
			Dictionary<Guid, Guid> dictionary = new Dictionary<Guid, Guid>();
			for (int i = 0; i < sourceGroups.Count; i++)
			{
				for (int j = 0; j < targetGroups.Count; j++)
				{
					if (sourceGroups[i].FileAs != null && sourceGroups[i].FileAs.Equals(targetGroups[j].FileAs, StringComparison.CurrentCultureIgnoreCase))
					{
						dictionary.Add(sourceGroups[i].ItemGuid, targetGroups[j].ItemGuid);
					}
				}
			}
			return dictionary;
		}

		/// <summary>
		/// Removes, in place, the items whose GUID is not in guidsList, walking backwards so that
		/// removals do not skip entries. It returns the same list instance it was given.
		/// </summary>
		private List<DataImportOutlookItem> RemoveItemsWithoutPhysicalFile(List<DataImportOutlookItem> itemsToBeValidated, HashSet<Guid> guidsList)
		{
			List<DataImportOutlookItem> list = itemsToBeValidated;
			for (int index = list.Count - 1; index >= 0; index--)
			{
				if (!guidsList.Contains(list[index].ItemGuid))
				{
					list.RemoveAt(index);
				}
			}
			return list;
		}

		/// <summary>
		/// Keeps only the items whose file was copied and registers them under folderName. An empty
		/// input adds no key, which SaveTablesIntoDatabase tolerates through TryGetValue.
		/// </summary>
		private void CheckPhysicalFilesAndLoadItems(string folderName, List<DataImportOutlookItem> items, HashSet<Guid> itemGuids)
		{
			List<DataImportOutlookItem> items2 = new List<DataImportOutlookItem>();
			if (items.Count == 0)
			{
				return;
			}
			items2 = RemoveItemsWithoutPhysicalFile(items, itemGuids);
			databaseTables.Add(folderName, items2.ToDictionary((DataImportOutlookItem x) => x.ItemGuid));
		}
	}
}
