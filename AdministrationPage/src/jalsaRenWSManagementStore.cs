/*
 * Wraps a web-service connection with administration operations for users, groups, permissions,
 * enum types and values, global settings, releases, licences, attachments and languages. Most
 * public methods follow one pattern: call KeepAlive, call one web-service method with the
 * connection's SID, turn any ReturnCode other than success into jalsaRenWSException, convert the
 * returned DataSet into OutlookItem objects, and re-raise any failure as StoreException. Many
 * lookups build a filter string with EscapeQueryValue and pass it to the two-argument SearchItems
 * of the base store. Converted rows always go through the GetItemsFromDataSet override, which
 * gives every item an ItemVersion. The only shared mutable state is the lazily loaded UserItem,
 * guarded by a lock.
 */
using System;
using System.Collections.Generic;
using System.Data;

#pragma warning disable 1591

namespace AdministrationPage
{
	#region usings

	using jalsaRen.Core.DataInterface;
	using jalsaRen.Core.WebService;
	using jalsaRen.Core.WSDataInterface;
	using jalsaRen.Core.WSDataInterface.jalsaRenWS;
    #endregion

    public class jalsaRenWSManagementStore : jalsaRenItemStore
	{
		#region Fields

		/// <summary>
		/// Set once by either constructor and never changed; UserItem uses it to find the logged-in
		/// user's row.
		/// </summary>
		private readonly string m_sUserName;
		/// <summary>
		/// Cache for UserItem; null until the first successful read of that property.
		/// </summary>
		private OutlookItem userItem;
		/// <summary>
		/// Private lock object for UserItem, so two threads reading UserItem at the same moment run
		/// the search only once.
		/// </summary>
		private readonly object synchronizationObject = new object();

		#endregion

		#region Ctors

		/// <summary>
		/// Keeps its own copy of the user name because the base class is built from Url, UserName
		/// and Password and this class needs the name later for UserItem.
		/// </summary>
		public jalsaRenWSManagementStore(string Url, string UserName, string Password)
			: base(Url, UserName, Password)
		{
			m_sUserName = UserName;
		}

		/// <summary>
		/// Takes the user name from the existing connection, so both constructors fill m_sUserName
		/// the same way.
		/// </summary>
		public jalsaRenWSManagementStore(jalsaRenWSConnection connection)
			: base(connection)
		{
			m_sUserName = connection.UserName;
		}

		#endregion

		#region Properties

		public string UserName
		{
			get { return m_sUserName; }
		}

		/// <summary>
		/// Loads the current user's row from the "Users" folder on first access and caches it for
		/// later calls.
		/// </summary>
		public OutlookItem UserItem
		{
			get
			{
				lock (synchronizationObject)
				{
					// Only the first caller inside the lock runs the search; later callers return
					// the cached item.
					if (userItem == null)
					{
						string filter = string.Format("UserName LIKE '{0}'", EscapeQueryValue(m_sUserName));
						// Takes the first match only. If the search returns an empty array,
						// indexing [0] throws, userItem stays null and the next read tries the
						// search again.
						userItem = SearchItems(filter, "Users")[0];
					}

					return userItem;
				}
			}
		}

		/// <summary>
		/// Exposes the session id that every web-service call in this class passes as its first
		/// argument.
		/// </summary>
		public Guid SID
		{
			get { return connection.SID; }
		}

		#endregion

		/// <summary>
		/// Doubles each single quote so a value can sit inside a quoted literal in a filter string,
		/// e.g. it's becomes it''s. Null is returned as null, and String.Format then renders it as
		/// an empty string.
		/// </summary>
		private static string EscapeQueryValue(string value)
		{
			return value == null ? null : value.Replace("'", "''");
		}

		/// <summary>
		/// Shared pattern for web-service calls in this class: KeepAlive first, then the call, then
		/// any ReturnCode other than OK is raised as jalsaRenWSException. Every failure, including that
		/// one, leaves as a StoreException carrying the original as the inner exception.
		/// </summary>
		public OutlookItem[] SearchItems(string[] fields, string query, string ParentID)
		{
			try
			{
				// The session is refreshed before the search so the SID sent in the next line is
				// still accepted.
				connection.KeepAlive();

				// The fields array picks which columns come back, and query is the filter text.
				// The ParentID folder name is passed along unchanged and is also used to label the
				// items that are built.
				ItemResponse response = connection.WebService.SearchItems(connection.SID, ParentID, fields, query, null);
				if (response.ReturnCode != enReturnCode.rcSuccess)
				{
					throw new jalsaRenWSException(response.Description, response.ReturnCode);
				}
				// Rows are converted through this class's override, so each item gets an
				// ItemVersion of 1 when the row has none.
				return GetItemsFromDataSet(response.Items, ParentID);
			}
			catch (Exception ex)
			{
				// The StoreException thrown here also wraps the jalsaRenWSException raised above,
				// so callers see only StoreException.
				throw new StoreException(string.Format("Cannot search items in folder {0}.", ParentID), ex);
			}
		}

		/// <summary>
		/// Returns the ItemID of the first LicenseType category whose ToString equals name, using
		/// an exact, case-sensitive comparison. Returns Guid.Empty when no category matches.
		/// </summary>
		public Guid GetLicenceType(String name)
		{
			List<EnumValueItem> list = EnumValueItem.GetCategoriesList(this, "LicenseType");
			foreach (EnumValueItem item in list)
			{
				if (item.ToString() == name)
					return new Guid(item.ItemID);
			}
			return Guid.Empty;
		}

		/// <summary>
		/// Reads the user licence count from the license info the service returns. Note that
		/// GetLicenseInfo is called without the SID.
		/// </summary>
		public int GetNumberLicences()
		{
			try
			{
				connection.KeepAlive();

				LicenseResponse response = connection.WebService.GetLicenseInfo();
				if (response.ReturnCode != enReturnCode.rcSuccess)
				{
					throw new jalsaRenWSException(response.Description, response.ReturnCode);
				}
				// Only the UserLicenses field of the license info is read.
				return response.License.UserLicenses;
			}
			catch (Exception ex)
			{
				throw new StoreException("Cannot get number of licences", ex);
			}
		}

		/// <summary>
		/// Counts active users by fetching every matching row and taking the array length. A null
		/// result counts as 0.
		/// </summary>
		public int GetNumberOfActiveUsers()
		{
			OutlookItem[] items = this.SearchItems("Active=1", "Users");
			if (items != null)
				return items.Length;
			return 0;
		}

		/// <summary>
		/// Adds the version to "WrongClientVersions" only when no row with that ClientVersion
		/// exists yet, so calling it twice for the same version stores one row.
		/// </summary>
		public void DisableVersion(string version)
		{
			try
			{
				OutlookItem[] items = this.SearchItems(String.Format("ClientVersion='{0}'", EscapeQueryValue(version)), "WrongClientVersions");
				if (items == null || items.Length==0)
				{
					// The new item is built by hand with its folder and an ItemVersion of 1,
					// because it is not loaded through GetItemsFromDataSet.
					OutlookItem item = new OutlookItem();
					item.ParentID = "WrongClientVersions";
					item["ClientVersion"] = version;
					item["ItemVersion"] = 1;

					SaveItem(item);
				}
			}
			catch (Exception)
			{
				// Any failure, from the search or the save, is replaced by a StoreException with
				// no inner exception, so the original cause is lost.
				throw new StoreException("Cannot get column permissions");
			}
		}

		/// <summary>
		/// Sends a whole DataSet to the given folder in one SaveItems call. It returns true on
		/// success and throws otherwise; it never returns false.
		/// </summary>
		public bool SaveDataSet(string ParentID, DataSet ds)
		{
			try
			{
				connection.KeepAlive();

				GeneralResponse response = connection.WebService.SaveItems(connection.SID, ParentID, ds);
				if (response.ReturnCode != enReturnCode.rcSuccess)
				{
					throw new jalsaRenWSException(response.Description, response.ReturnCode);
				}

				return true;
			}
			catch (Exception ex)
			{
				throw new StoreException("Cannot save the item to webservice to folder " + ParentID, ex);
			}
		}

		/// <summary>
		/// Serialises the item through CreateDataSet and returns the numeric module id that the
		/// service assigns.
		/// </summary>
		public Int32 CreateModule(OutlookItem diItem)
		{
			try
			{
				connection.KeepAlive();

				NewModuleResponse res = connection.WebService.CreateModule(connection.SID, CreateDataSet(diItem));
				if (res.ReturnCode != enReturnCode.rcSuccess)
				{
					throw new jalsaRenWSException(res.Description, res.ReturnCode);
				}
				return res.ModuleId;
			}
			catch (Exception ex)
			{
				throw new StoreException("Cannot create the module", ex);
			}
		}

		/// <summary>
		/// Returns the object-type DataSet exactly as the service sent it, without converting it to
		/// OutlookItem.
		/// </summary>
		public DataSet GetModules()
		{
			try
			{
				connection.KeepAlive();

				ItemResponse response = connection.WebService.GetObjectTypes(connection.SID);

				if (response.ReturnCode != enReturnCode.rcSuccess)
				{
					throw new jalsaRenWSException(response.Description, response.ReturnCode);
				}

				return response.Items;
			}
			catch (Exception ex)
			{
				throw new StoreException("Cannot list the modules.", ex);
			}
		}

		public OutlookItem[] GetCustomizableModules()
		{
			try
			{
				// Filter on the Customizable column in the "ObjectTypes" folder.
				OutlookItem[] result = SearchItems("Customizable = 1", "ObjectTypes");
				return result;
			}
			catch (Exception)
			{
				throw new StoreException("Cannot get customizable modules");
			}
		}

		public OutlookItem[] GetGeneralSettings()
		{
			try
			{
				// An empty filter asks for every row in "GlobalSettings".
				OutlookItem[] result = SearchItems(string.Empty, "GlobalSettings");
				return result;
			}
			catch (Exception)
			{
				throw new StoreException("Cannot get general settings");
			}
		}

		/// <summary>
		/// Looks up one global setting by its ItemGUID. Returns the first match, or null when
		/// nothing matches.
		/// </summary>
		public OutlookItem GetGeneralSettingsItem(string itemID)
		{
			try
			{
				OutlookItem[] result = SearchItems(String.Format("ItemGUID='{0}'", EscapeQueryValue(itemID)), "GlobalSettings");
				
                if (result != null && result.Length > 0)
				{
					return result[0];
				}

				return null;
			}
			catch (Exception)
			{
				throw new StoreException("Cannot get general settings item");
			}
		}

		/// <summary>
		/// Returns the first "EnumTypes" row whose EnumName matches, or null. IsEnumTypeInDatabase
		/// runs the same search but returns only whether a row was found.
		/// </summary>
		public OutlookItem GetEnumTypeItemByName(string enumTypeName)
		{
			try
			{
				OutlookItem[] result = SearchItems(String.Format("EnumName='{0}'", EscapeQueryValue(enumTypeName)), "EnumTypes");

				if (result != null && result.Length > 0)
				{
					return result[0];
				}

				return null;
			}
			catch (Exception)
			{
				throw new StoreException("Cannot get enum type item");
			}
		}

		/// <summary>
		/// True when any row in "Models" has ParentType equal to the given enum value id.
		/// </summary>
		public bool IsEnumValueUsedInWorkflow(string enumValueID)
		{
			try
			{
				OutlookItem[] result = SearchItems(String.Format("ParentType='{0}'", EscapeQueryValue(enumValueID)), "Models");

				return result != null && result.Length > 0;
			}
			catch (Exception)
			{
				throw new StoreException("Cannot get enum value");
			}
		}

		public bool IsEnumTypeInDatabase(string enumTypeName)
		{
			try
			{
				OutlookItem[] result = SearchItems(String.Format("EnumName='{0}'", EscapeQueryValue(enumTypeName)), "EnumTypes");

				return result != null && result.Length > 0;
			}
			catch (Exception)
			{
				throw new StoreException("cannot get enum type");
			}
		}

		/// <summary>
		/// enumTypeItem must not be null. Its ItemID is read inside the try, so a null item also
		/// ends up as a StoreException.
		/// </summary>
		public OutlookItem[] GetEnumValuesByEnumType(OutlookItem enumTypeItem)
		{
			try
			{
				OutlookItem[] result = SearchItems(String.Format("EnumType='{0}'", EscapeQueryValue(enumTypeItem.ItemID)), "EnumValues");
				return result;
			}
			catch (Exception)
			{
				throw new StoreException("Cannot get enum values");
			}
		}

        /// <summary>
        /// Returns how many global settings have this Name and puts the first match's ItemID in
        /// foundItemID. Example: with two matches it returns 2 and the first row's ItemID; with
        /// none it returns 0 and foundItemID is "".
        /// </summary>
        public int GetGeneralSettingCountItemsByName(string name, out string foundItemID)
		{
			try
			{
                // Set before the search so the out parameter already holds "" whenever the method
                // returns normally without a match.
                foundItemID = "";
				OutlookItem[] result = SearchItems(String.Format("Name='{0}'", EscapeQueryValue(name)), "GlobalSettings");

                if (result != null && result.Length > 0)
				{
                    foundItemID = result[0].ItemID;
					return  result.Length;
				}
                
                return 0;
			}
			catch (Exception)
			{
				throw new StoreException("Cannot get general settings item");
			}
		}

		/// <summary>
		/// Fetches every ModulePermissions row for the group; GetColumnPermissions below does the
		/// same for ColumnPermissions.
		/// </summary>
		public OutlookItem[] GetModulePermissions(string groupID)
		{
			try
			{
				string q = String.Format("GroupGUID='{0}'", EscapeQueryValue(groupID));
				OutlookItem[] result = SearchItems(q, "ModulePermissions");
				return result;
			}
			catch (Exception)
			{
				throw new StoreException("Cannot get user permissions");
			}
		}

		public OutlookItem[] GetColumnPermissions(string groupID)
		{
			try
			{
				string q = String.Format("GroupGUID='{0}'", EscapeQueryValue(groupID));
				OutlookItem[] result = SearchItems(q, "ColumnPermissions");
				return result;
			}
			catch (Exception)
			{
				throw new StoreException("Cannot get column permissions");
			}
		}

		/// <summary>
		/// The filter holds an SQL subquery that joins object relations, reports and groups. It
		/// keeps the groups whose ItemGUID is related to the given report.
		/// </summary>
		public OutlookItem[] GetGroupsForReport(string reportID)
		{
			try
			{
				connection.KeepAlive();
				string query = "itemGUID in (select ItemGUID1 from dbo.EWR_ObjectRelations relations inner join dbo.EWD_Reports reports on relations.ItemGUID2=reports.ItemGUID inner join dbo.EWD_Groups	groups ON groups.ItemGuid=relations.ItemGUID1 where reports.ItemGUID='" + EscapeQueryValue(reportID) + "')";
				OutlookItem[] result = SearchItems(query, "Groups");
				return result;
			}
			catch (Exception)
			{
				throw new StoreException("Cannot get groups for report");
			}
		}

		/// <summary>
		/// Returns the database columns for an item type, or null on any failure, including a
		/// non-success ReturnCode. Callers have to check for null, because nothing is thrown.
		/// </summary>
		public DatabaseColumn[] GetColumns(string itemType)
		{
			try
			{
				connection.KeepAlive();

				ColumnResponse columnResponse = connection.WebService.GetDatabaseColumns(connection.SID, itemType);
				if (columnResponse.ReturnCode != enReturnCode.rcSuccess)
				{
					throw new jalsaRenWSException(columnResponse.Description, columnResponse.ReturnCode);
				}

				return columnResponse.Columns;
			}
			catch (Exception)
			{
				return null;
			}
		}

		/// <summary>
		/// Accepts only items whose ParentID is exactly "ModulePermissions". The StoreExceptions
		/// thrown for a wrong ParentID are caught below and wrapped again in a second
		/// StoreException.
		/// </summary>
		public bool SaveModulePermission(OutlookItem permItem)
		{
			try
			{
				if (permItem.ParentID == null)
				{
					throw new StoreException("Parent ID not specified");
				}
				if (permItem.ParentID != "ModulePermissions")
				{
					throw new StoreException("Parent ID must be 'Module permissions'");
				}
				connection.KeepAlive();
				GeneralResponse res = connection.WebService.SaveItems(connection.SID, "ModulePermissions", CreateDataSet(permItem));
				if (res.ReturnCode != enReturnCode.rcSuccess)
				{
					throw new jalsaRenWSException(res.Description, res.ReturnCode);
				}

				return true;
			}
			catch (Exception ex)
			{
				throw new StoreException("Cannot save the item to webservice to folder " + permItem.ParentID, ex);
			}
		}

		/// <summary>
		/// Same checks and save path as SaveModulePermission, but for the "ColumnPermissions"
		/// folder.
		/// </summary>
		public bool SaveColumnPermission(OutlookItem columnItem)
		{
			try
			{
				if (columnItem.ParentID == null)
				{
					throw new StoreException("Parent ID not specified");
				}
				if (columnItem.ParentID != "ColumnPermissions")
				{
					throw new StoreException("Parent ID must be 'Column permisiions'");
				}
				connection.KeepAlive();
				GeneralResponse res = connection.WebService.SaveItems(connection.SID, "ColumnPermissions", CreateDataSet(columnItem));
				if (res.ReturnCode != enReturnCode.rcSuccess)
				{
					throw new jalsaRenWSException(res.Description, res.ReturnCode);
				}

				return true;
			}
			catch (Exception ex)
			{
				throw new StoreException("Cannot save the item to webservice to folder " + columnItem.ParentID, ex);
			}
		}

		/// <summary>
		/// Returns the single module-permission row for a group and object type, or null when there
		/// is none; if several match, the first is returned.
		/// </summary>
		public OutlookItem GetModulePermission(string groupID, int objectTypeID)
		{
			try
			{
				// objectTypeID is an int, so it is written into the filter without quotes or
				// escaping, e.g. GroupGUID='...' AND ObjectTypeID=5.
				string q = String.Format("GroupGUID='{0}' AND ObjectTypeID={1}", EscapeQueryValue(groupID), objectTypeID);
				OutlookItem[] result = SearchItems(q, "ModulePermissions");
				if (result != null && result.Length>0)
				{
					return result[0];
				}
				return null;
			}
			catch (Exception ex)
			{
				throw new StoreException("Cannot get module permission item ", ex);
			}
		}

		/// <summary>
		/// Narrows the search further by ColumnName. Both string values are escaped; the integer is
		/// not quoted.
		/// </summary>
		public OutlookItem GetColumnPermission(string groupID, int objectTypeID, string columnName)
		{
			try
			{
				string q = String.Format("GroupGUID='{0}' AND ObjectTypeID={1} AND ColumnName='{2}'", EscapeQueryValue(groupID), objectTypeID, EscapeQueryValue(columnName));
				OutlookItem[] result = SearchItems(q, "ColumnPermissions");
				if (result != null && result.Length>0)
				{
					return result[0];
				}
				return null;
			}
			catch (Exception ex)
			{
				throw new StoreException("Cannot get column permission item ", ex);
			}
		}

		/// <summary>
		/// Loads the permission templates from their own service call and labels the converted
		/// items with the "UserTemplates" folder.
		/// </summary>
		public OutlookItem[] GetPermissionTemplates()
		{
			try
			{
				connection.KeepAlive();

				ItemResponse response = connection.WebService.GetPermissionTemplates(connection.SID);
				if (response.ReturnCode != enReturnCode.rcSuccess)
				{
					throw new jalsaRenWSException(response.Description, response.ReturnCode);
				}

				return GetItemsFromDataSet(response.Items, "UserTemplates");
			}
			catch (Exception ex)
			{
				throw new StoreException("Cannot search for groups.", ex);
			}
		}

		/// <summary>
		/// Asks the server to apply the named template to the item with the given GUID. Nothing
		/// comes back except a success check.
		/// </summary>
		public void SetPermissionsByTemplate(Guid itemGuid, String templateName)
		{
			try
			{
				connection.KeepAlive();

				GeneralResponse response = connection.WebService.SetPermissionsByTemplate(connection.SID, itemGuid, templateName);
				if (response.ReturnCode != enReturnCode.rcSuccess)
				{
					throw new jalsaRenWSException(response.Description, response.ReturnCode);
				}
			}
			catch (Exception ex)
			{
				throw new StoreException("Cannot search for groups.", ex);
			}
		}

		/// <summary>
		/// Returns the service's IsAdmin answer for the user name directly. No SID and no
		/// ReturnCode check are involved.
		/// </summary>
		public bool IsUserAdmin(String userName)
		{
			try
			{
				connection.KeepAlive();
				   return connection.WebService.IsAdmin(userName);
			}
			catch (Exception ex)
			{
				throw new StoreException("Cannot get group status.", ex);
			}
		}


		/// <summary>
		/// Loads every user through GetUsers rather than SearchItems, so no filter is applied.
		/// </summary>
		public OutlookItem[] GetUsers()
		{
			try
			{
				connection.KeepAlive();

				ItemResponse response = connection.WebService.GetUsers(connection.SID);
				if (response.ReturnCode != enReturnCode.rcSuccess)
				{
					throw new jalsaRenWSException(response.Description, response.ReturnCode);
				}

				return GetItemsFromDataSet(response.Items, "Users");
			}
			catch (Exception ex)
			{
				throw new StoreException("Cannot search for users.", ex);
			}
		}

		/// <summary>
		/// Returns the groups DataSet unconverted, unlike GetGroups, which builds OutlookItems from
		/// the same call.
		/// </summary>
		public DataSet GetGroupsRaw()
		{
			try
			{
				connection.KeepAlive();

				ItemResponse response = connection.WebService.GetGroups(connection.SID);

				if (response.ReturnCode != enReturnCode.rcSuccess)
				{
					throw new jalsaRenWSException(response.Description, response.ReturnCode);
				}
				return response.Items;
			}
			catch (Exception ex)
			{
				throw new StoreException("Cannot search for groups.", ex);
			}
		}

		public OutlookItem[] GetGroups()
		{
			try
			{
				connection.KeepAlive();


				ItemResponse response = connection.WebService.GetGroups(connection.SID);
				if (response.ReturnCode != enReturnCode.rcSuccess)
				{
					throw new jalsaRenWSException(response.Description, response.ReturnCode);
				}

				return GetItemsFromDataSet(response.Items, "Groups");
			}
			catch (Exception ex)
			{
				throw new StoreException("Cannot search for groups.", ex);
			}
		}

		/// <summary>
		/// Fetches all groups and keeps only the rows whose IsCategory is false.
		/// </summary>
		public OutlookItem[] GetGroupsWithoutCategories()
		{
			try
			{
				connection.KeepAlive();

				ItemResponse response = connection.WebService.GetGroups(connection.SID);
				if (response.ReturnCode != enReturnCode.rcSuccess)
				{
					throw new jalsaRenWSException(response.Description, response.ReturnCode);
				}

				List<OutlookItem> groups = new List<OutlookItem>();

				for (int i = 0; i < response.Items.Tables[0].Rows.Count; i++)
				{
					// Each row is loaded from the first table with ItemGUID as the key column.
					// This repeats the conversion in GetItemsFromDataSet so rows can be filtered
					// one by one.
					OutlookItem item2 = OutlookItem.LoadItemFromDataRow(response.Items.Tables[0].Rows[i], "ItemGUID", "Groups");
					
					// The IsCategory value is cast to bool, so each row needs a boolean there for
					// the cast to succeed.
					if ((bool)item2["IsCategory"] == false)
					{
						if ((item2["ItemVersion"] == null))
						{
							item2["ItemVersion"] = 1;
						}
						groups.Add(item2);
					}
				}
				return groups.ToArray();



			}
			catch (Exception ex)
			{
				throw new StoreException("Cannot search for groups.", ex);
			}
		}

		public OutlookItem[] GetUpdates()
		{
			try
			{
				OutlookItem[] result = SearchItems(string.Empty, "Updates");
				return result;
			}
			catch (Exception)
			{
				throw new StoreException("Cannot get updates");
			}
		}

		/// <summary>
		/// The criteria string is passed to SearchItems unchanged and is not escaped here, so
		/// callers must build a valid filter themselves.
		/// </summary>
		public OutlookItem[] GetHistory(string criteria)
		{
			try
			{
				OutlookItem[] result = SearchItems(criteria, "WorkflowHistory");
				return result;
			}
			catch (Exception)
			{
				throw new StoreException("cannot get history for workflow");
			}
		}

		/// <summary>
		/// Gets the releases by customer.
		/// </summary>
		/// <param name="userName">Name of the user.</param>
		/// <returns>?</returns>
		public OutlookItem[] GetReleasesByCustomer(String userName)
		{
			try
			{
				connection.KeepAlive();
				// Adds the Users table through a GENERAL relation so the filter can refer to its
				// Email1Address column while the search runs on "Releases".
				TableRelation relation1 = new TableRelation();
				relation1.TableName = "Users";
				relation1.RelationType = "GENERAL";
				relation1.Fields = new String[] { "Email1Address" };

				ItemResponse response = connection.WebService.SearchItemsIntoDataSet(connection.SID, "Releases",
					new RelatedTable[] { relation1 }, null, "Email1Address='" + EscapeQueryValue(userName) + "'", 0, 0, null);

				// Unlike most methods here, the ReturnCode is not checked; response.Items goes
				// straight into GetItemsFromDataSet.
				return GetItemsFromDataSet(response.Items, "Releases");
			}
			catch (Exception ex)
			{
				throw new StoreException("Cannot load customers.", ex);
			}
		}

		public OutlookItem[] GetParentStateByModelGuid(string modelGuid)
		{
			try
			{
				connection.KeepAlive();

				// Selects the enum values that are used as parent status in the ewf_flows rows of
				// one model. GetChildStateByModelGuid below uses childstatusGuid in the same way.
				string query = String.Format("ItemGuid IN (select parentstatusGuid from ewf_flows where modelguid='{0}')", EscapeQueryValue(modelGuid));

				OutlookItem[] result = SearchItems(query, "EnumValues");

				return result;
			}
			catch (Exception ex)
			{
				throw new StoreException("Cannot get states by model", ex);
			}
		}

		public OutlookItem[] GetChildStateByModelGuid(string modelGuid)
		{
			try
			{
				string query = String.Format("ItemGuid IN (select childstatusGuid from ewf_flows where modelguid='{0}')", EscapeQueryValue(modelGuid));

				OutlookItem[] result = SearchItems(query, "EnumValues");

				return result;
			}
			catch (Exception ex)
			{
				throw new StoreException("Cannot get states by model", ex);
			}
		}

		/// <summary>
		/// Gets the resleases.
		/// </summary>
		/// <returns></returns>
		public OutlookItem[] GetReleases()
		{
			try
			{
				OutlookItem[] result = SearchItems(string.Empty, "Releases");
				return result;
			}
			catch (Exception)
			{
				throw new StoreException("Cannot get column permissions");
			}
		}

        /// <summary>
        /// Returns users linked through a GROUP relation to the group whose GroupName is 'jalsaRen
        /// Customers'. The filter is fixed.
        /// </summary>
        public OutlookItem[] GetCustomers()
        {
            try
            {
                connection.KeepAlive();
                TableRelation relation1 = new TableRelation();
                relation1.TableName = "Groups";
                relation1.RelationType = "GROUP";
                relation1.Fields = new String[] { "GroupName" };

                ItemResponse response = connection.WebService.SearchItemsIntoDataSet(connection.SID, "Users",
                    new RelatedTable[] { relation1 }, null, "GroupName = 'jalsaRen Customers'", 0, 0, null);

                return GetItemsFromDataSet(response.Items, "Users");
            }
            catch (Exception ex)
            {
                throw new StoreException("Cannot load customers.", ex);
            }
        }

		/// <summary>
		/// Gets the customers by release ID.
		/// </summary>
		/// <param name="version">The version.</param>
		/// <returns>?</returns>
		public OutlookItem[] GetCustomersByReleaseID(string version)
		{
			try
			{
				connection.KeepAlive();
				// Joins "Releases" into a search over "Users" so that users can be filtered by the
				// release Version column.
				TableRelation relation1 = new TableRelation();
				relation1.TableName = "Releases";
				relation1.RelationType = "GENERAL";
				relation1.Fields = new String[] { "Version" };

				ItemResponse response = connection.WebService.SearchItemsIntoDataSet(connection.SID, "Users",
					new RelatedTable[] { relation1 }, null, "Version='" + EscapeQueryValue(version) + "'", 0, 0, null);

				return GetItemsFromDataSet(response.Items, "Users");
			}
			catch (Exception ex)
			{
				throw new StoreException("Cannot load customers.", ex);
			}
		}

		/// <summary>
		/// Gets the licensenses by user.
		/// </summary>
		/// <param name="ItemID">The item ID.</param>
		/// <returns>?</returns>
		public OutlookItem[] GetLicensensesByUser(string ItemID)
		{
			try
			{
				connection.KeepAlive();
				// The ItemID parameter is compared with the related user's Email1Address, so
				// callers pass an email address here.
				TableRelation relation1 = new TableRelation();
				relation1.TableName = "Users";
				relation1.RelationType = "GENERAL";
				relation1.Fields = new String[] { "Email1Address" };

				ItemResponse response = connection.WebService.SearchItemsIntoDataSet(connection.SID, "Licences",
					new RelatedTable[] { relation1 }, null, "Email1Address='" + EscapeQueryValue(ItemID) + "'", 0, 0, null);

				return GetItemsFromDataSet(response.Items, "Licences");
			}
			catch (Exception ex)
			{
				throw new StoreException("Cannot load customers.", ex);
			}
		}

		/// <summary>
		/// Gets the customer by email address.
		/// </summary>
		/// <param name="email">The email.</param>
		/// <returns></returns>
		public OutlookItem GetCustomerByEmailAddress(string email)
		{
			try
			{
				// Returns the first user whose Email1Address matches, or null.
				string q = String.Format("Email1Address='{0}'", EscapeQueryValue(email));
				OutlookItem[] result = SearchItems(q, "Users");
				if (result != null && result.Length>0)
				{
					return result[0];
				}
				return null;
			}
			catch (Exception ex)
			{
				throw new StoreException("Cannot get customer ", ex);
			}
		}

		/// <summary>
		/// Gets the licence by user and licence type.
		/// </summary>
		/// <param name="customerID">The customer ID.</param>
		/// <param name="licenceType">Type of the licence.</param>
		/// <returns></returns>
		public OutlookItem GetLicenceByUserAndLicenceType(string customerID, LicenceType licenceType)
		{
			// customerID reaches GetLicensensesByUser, where it is matched against Email1Address.
			OutlookItem[] license = this.GetLicensensesByUser(customerID);

			if (license != null && license.Length > 0)
			{
				foreach (OutlookItem item in license)
				{
					// TypeEn is cast to int and compared with the enum's numeric value. The first
					// licence of that type is returned, or null when none matches.
					if ((int)item["TypeEn"] == (int)licenceType)
					{
						return item;
					}
				}
			}

			return null;
		}


		#region Attachment methods

		public AttachmentResponse GetAttachment(String parentGuid)
		{
			try
			{
				connection.KeepAlive();
				// The attachment is requested by its parent GUID, and the whole response, not just
				// the data, is returned.
				AttachmentResponse res = connection.WebService.GetItemAttachment(connection.SID, parentGuid, 0, 0, 30000);
				if (res.ReturnCode != enReturnCode.rcSuccess)
				{
					throw new jalsaRenWSException(res.Description, res.ReturnCode);
				}

				return res;
			}
			catch (Exception ex)
			{
				throw new StoreException("Cannot get attachment from db.", ex);
			}
		}

		public bool DeleteAttachment(String parentGuid)
		{
			try
			{
				connection.KeepAlive();
				BooleanResponse res = connection.WebService.RemoveAttachment(connection.SID, parentGuid);
				// The service's Result is returned as it is; no ReturnCode is checked.
				return res.Result;
			}
			catch (Exception ex)
			{
				throw new StoreException("Cannot delete attachment from db", ex);
			}
		}

		public DataSet GetCustomersList()
		{
			try
			{
				connection.KeepAlive();
				// Returns the customers-with-licence DataSet unconverted and without a ReturnCode
				// check.
				ItemResponse res = connection.WebService.GetCustomersWithLicenceInfo(connection.SID);

				return res.Items;
			}
			catch (Exception ex)
			{
				throw new StoreException("Cannot get customers from db.", ex);
			}
		}

		public bool AttachmentExists(string ItemID)
		{
			try
			{
				connection.KeepAlive();
				// True when the service reports an attachment for the item; like DeleteAttachment,
				// only Result is read.
				BooleanResponse res = connection.WebService.IsAttachmentPresent(connection.SID, ItemID);
				return res.Result;
			}
			catch (Exception ex)
			{
				throw new StoreException("Cannot get count from db.", ex);
			}
		}

		/// <summary>
		/// The fileExtension parameter is not used; every attachment is stored as ".lic". This
		/// method has no KeepAlive and no wrapping, so failures reach the caller as jalsaRenWSException
		/// or raw exceptions.
		/// </summary>
		public bool SaveAttachment(Int32 size, Int32 attachmentIndex, String parentGuid, String fileExtension, Byte[] data)
		{
			// The attachment is sent to the service as given. Index and size come from the caller.
			ItemAttachment att = new ItemAttachment();
			att.Index = attachmentIndex;
			att.Size = size;
			att.ParentGUID = parentGuid;
			att.FileExtension = ".lic";
			att.Data = data;

			GeneralResponse res = connection.WebService.SaveItemAttachment(connection.SID, att);

			if (res.ReturnCode != enReturnCode.rcSuccess)
			{
				throw new jalsaRenWSException(res.Description, res.ReturnCode);	
			}

			return true;
		}
		#endregion

		#region Methods
		/// <summary>
		/// Returns true only when the user exists and belongs to at least one group with isadmin=1,
		/// by running one search with an EXISTS subquery.
		/// </summary>
		public bool CheckIfUserIsAdmin(string userName)
		{
			bool ret = false;
			try
			{
				// Uses a plain base store on the same connection, so the base SearchItems runs the
				// query rather than any code in this class.
				jalsaRenItemStore store = new jalsaRenItemStore(connection);
				// The same escaped name is used twice: once inside the EXISTS subquery on UserName
				// and once as the outer user's UserName, so the display name plays no part.
				string q = string.Format(System.Globalization.CultureInfo.InvariantCulture, "exists(SELECT gr.fileAs, gr.isadmin, rel.ItemGUID2, us.FileAs FROM         EWD_Users us INNER JOIN EWR_ObjectRelations rel ON us.ItemGUID = rel.ItemGUID1 INNER JOIN  EWD_Groups gr ON rel.ItemGUID2 = gr.ItemGUID where us.UserName='{0}' and isadmin=1)  and UserName='{0}'", EscapeQueryValue(userName));
				OutlookItem[] items = store.SearchItems(q, "Users");
				if (items != null && items.Length > 0)
				{
					ret=true;
				}
			}
			catch (Exception)
			{
				// The original exception is not passed on, so callers get only this message.
				throw new StoreException("Cannot check if user is in admin group");
			}
			return ret;
		}

		/// <summary>
		/// Removes one user by ItemID. A null id is rejected, but an empty string is sent to the
		/// service.
		/// </summary>
		public void DeleteUser(string ItemID)
		{
			try
			{
				if (ItemID == null)
				{
					// This InvalidOperationException is caught below and reaches the caller
					// wrapped in StoreException.
					throw new InvalidOperationException("ItemID cannot be empty");
				}

				connection.KeepAlive();

				GeneralResponse response = connection.WebService.RemoveUsers(connection.SID, new string[] { ItemID });
				if (response.ReturnCode != enReturnCode.rcSuccess)
				{
					throw new jalsaRenWSException(response.Description, response.ReturnCode);
				}
			}
			catch (Exception ex)
			{
				throw new StoreException("Cannot delete an user.", ex);
			}
		}

		/// <summary>
		/// Accepts only items whose ParentID is "Users" and saves them through SaveUsers, not the
		/// general SaveItems.
		/// </summary>
		public bool SaveUser(OutlookItem diItem)
		{
			try
			{
				if (diItem.ParentID == null)
				{
					throw new StoreException("Parent ID not specified");
				}
				if (diItem.ParentID != "Users")
				{
					throw new StoreException("Parent ID must be 'Users'");
				}

				connection.KeepAlive();

				GeneralResponse res = connection.WebService.SaveUsers(connection.SID, CreateDataSet(diItem));
				if (res.ReturnCode != enReturnCode.rcSuccess)
				{
					throw new jalsaRenWSException(res.Description, res.ReturnCode);
				}

				return true;
			}
			catch (Exception ex)
			{
				throw new StoreException("Cannot save the item to webservice to folder " + diItem.ParentID, ex);
			}
		}

		/// <summary>
		/// Deletes a group together with its rows in ColumnPermissions, ModulePermissions and
		/// TeamRoles.
		/// </summary>
		public void DeleteGroup(string ItemID)
		{
			try
			{
				if (ItemID == null)
				{
					throw new InvalidOperationException("ItemID cannot be empty");
				}

				connection.KeepAlive();

				//Odstranit skupinu napric vsema tabulkama
				RemoveRelatedToGroupFrom(ItemID, "ColumnPermissions");
				RemoveRelatedToGroupFrom(ItemID, "ModulePermissions");
				RemoveRelatedToGroupFrom(ItemID, "TeamRoles");
				// Runs only after all three folders have been cleared. If any of them fails, the
				// method throws before the group is removed, and the deletions already done are
				// not undone.
				GeneralResponse response = connection.WebService.RemoveGroups(connection.SID, new string[] { ItemID });
				if (response.ReturnCode != enReturnCode.rcSuccess)
				{
					throw new jalsaRenWSException(response.Description, response.ReturnCode);
				}
			}
			catch (Exception ex)
			{
				throw new StoreException("Cannot delete the group.", ex);
			}
		}

		/// <summary>
		/// Deletes every row in the folder whose GroupGUID equals groupID. It has no KeepAlive and
		/// no wrapping of its own, so it depends on DeleteGroup for both.
		/// </summary>
		private void RemoveRelatedToGroupFrom(string groupID, string folder)
		{
			// The folder name also prefixes the column, e.g. "TeamRoles.GroupGUID = '...'", and
			// only the ItemGUID column is requested.
			ItemResponse response = connection.WebService.SearchItems(connection.SID, folder, new string[] { "ItemGUID" },
				String.Format("{0}.GroupGUID = '{1}'", folder, EscapeQueryValue(groupID)), string.Empty);
			if (response.ReturnCode != enReturnCode.rcSuccess)
			{
				throw new jalsaRenWSException(response.Description, response.ReturnCode);
			}

			// The array is sized from the first table's row count. When no rows match, RemoveItems
			// is still called, with an empty array.
			String[] itemsForDeleting = new string[response.Items.Tables[0].Rows.Count];
			for (int i = 0; i < response.Items.Tables[0].Rows.Count; i++)
			{
				itemsForDeleting[i] = response.Items.Tables[0].Rows[i]["ItemGUID"].ToString();
			}

			GeneralResponse resp = connection.WebService.RemoveItems(connection.SID, folder, itemsForDeleting);
			if (resp.ReturnCode != enReturnCode.rcSuccess)
			{
				throw new jalsaRenWSException(resp.Description, resp.ReturnCode);
			}
		}

		/// <summary>
		/// Deletes every enum value of one enum type. It has no KeepAlive and no StoreException
		/// wrapping, so failures reach the caller as they are raised.
		/// </summary>
		public void RemoveEnumValuesForEnumType(string enumTypeID)
		{
			ItemResponse response = connection.WebService.SearchItems(connection.SID, "EnumValues", new string[] { "ItemGUID" }, 
				String.Format("EnumType='{0}'", EscapeQueryValue(enumTypeID)), string.Empty);

			// The search response's ReturnCode is not checked before its first table is read.
			String[] itemsForDeleting = new string[response.Items.Tables[0].Rows.Count];
			for (int i = 0; i < itemsForDeleting.Length; i++)
			{
				itemsForDeleting[i] = response.Items.Tables[0].Rows[i]["ItemGUID"].ToString();
			}

			GeneralResponse resp = connection.WebService.RemoveItems(connection.SID, "EnumValues", itemsForDeleting);
			
			if (resp.ReturnCode != enReturnCode.rcSuccess)
			{
				throw new jalsaRenWSException(resp.Description, resp.ReturnCode);
			}
		}

		/// <summary>
		/// Accepts only items whose ParentID is "Groups" and saves them through SaveGroups.
		/// </summary>
		public bool SaveGroup(OutlookItem diItem)
		{
			try
			{
				if (diItem.ParentID == null)
				{
					throw new StoreException("Parent ID not specified");
				}
				if (diItem.ParentID != "Groups")
				{
					throw new StoreException("Parent ID must be 'Groups'");
				}

				connection.KeepAlive();

				GeneralResponse res = connection.WebService.SaveGroups(connection.SID, CreateDataSet(diItem));
				if (res.ReturnCode != enReturnCode.rcSuccess)
				{
					throw new jalsaRenWSException(res.Description, res.ReturnCode);
				}

				return true;
			}
			catch (Exception ex)
			{
				throw new StoreException("Cannot save the item to webservice to folder " + diItem.ParentID, ex);
			}
		}

		public OutlookItem[] GetAdditionalFields(string moduleName)
		{
			try
			{
				connection.KeepAlive();

				// Loads the additional-field definitions for one module and labels the items with
				// the "AdditionalFields" folder.
				ItemResponse response = connection.WebService.GetAdditionalFields(connection.SID, moduleName);
				if (response.ReturnCode != enReturnCode.rcSuccess)
				{
					throw new jalsaRenWSException(response.Description, response.ReturnCode);
				}

				return GetItemsFromDataSet(response.Items, "AdditionalFields");
			}
			catch (Exception ex)
			{
				throw new StoreException("Cannot search for additional fields.", ex);
			}
		}

		/// <summary>
		/// No ParentID check is made here, unlike SaveUser and SaveGroup; the item's ParentID shows
		/// up only in the error message.
		/// </summary>
		public bool SaveAdditionalField(OutlookItem diItem)
		{
			try
			{
				connection.KeepAlive();

				GeneralResponse res = connection.WebService.SaveAdditionalFields(connection.SID, CreateDataSet(diItem));
				if (res.ReturnCode != enReturnCode.rcSuccess)
				{
					throw new jalsaRenWSException(res.Description, res.ReturnCode);
				}

				return true;
			}
			catch (Exception ex)
			{
				throw new StoreException("Cannot save the item to webservice to folder " + diItem.ParentID, ex);
			}
		}

		public void DeleteAdditionalField(string ItemID)
		{
			try
			{
				if (ItemID == null)
				{
					throw new InvalidOperationException("ItemID cannot be empty");
				}

				connection.KeepAlive();

				GeneralResponse response = connection.WebService.RemoveAdditionalFields(connection.SID, new string[] { ItemID });
				if (response.ReturnCode != enReturnCode.rcSuccess)
				{
					throw new jalsaRenWSException(response.Description, response.ReturnCode);
				}
			}
			catch (Exception ex)
			{
				throw new StoreException("Cannot remove the additional field.", ex);
			}
		}

		/// <summary>
		/// Removes several ModulePermissions rows in one call. A null array is rejected, while an
		/// empty array is passed on to the service.
		/// </summary>
		public void DeleteModulePermissions(string[] itemIDs)
		{
			try
			{
				if (itemIDs == null)
				{
					throw new InvalidOperationException("ItemID cannot be empty");
				}

				connection.KeepAlive();

				GeneralResponse response = connection.WebService.RemoveItems(connection.SID, "ModulePermissions", itemIDs);
				if (response.ReturnCode != enReturnCode.rcSuccess)
				{
					throw new jalsaRenWSException(response.Description, response.ReturnCode);
				}
			}
			catch (Exception ex)
			{
				throw new StoreException("Cannot remove the additional field.", ex);
			}
		}

		/// <summary>
		/// Returns the active language codes exactly as the service lists them.
		/// </summary>
		public string[] LoadInstalledLanguages()
		{
			try
			{
				connection.KeepAlive();

				LanguageResponse response = connection.WebService.ListActiveLanguages(connection.SID);
				if (response.ReturnCode != enReturnCode.rcSuccess)
				{
					throw new jalsaRenWSException(response.Description, response.ReturnCode);
				}

				return response.Languages;
			}
			catch (Exception ex)
			{
				throw new StoreException("Cannot load the languages.", ex);
			}
		}

		public void AddLanguage(string langCode)
		{
			try
			{
				connection.KeepAlive();

				GeneralResponse response = connection.WebService.AddLanguage(connection.SID, langCode);
				if (response.ReturnCode != enReturnCode.rcSuccess)
				{
					throw new jalsaRenWSException(response.Description, response.ReturnCode);
				}
			}
			catch (Exception ex)
			{
				throw new StoreException("Cannot add the language.", ex);
			}
		}

		public void RemoveLanguage(string langCode)
		{
			try
			{
				connection.KeepAlive();

				GeneralResponse response = connection.WebService.RemoveLanguage(connection.SID, langCode);
				if (response.ReturnCode != enReturnCode.rcSuccess)
				{
					throw new jalsaRenWSException(response.Description, response.ReturnCode);
				}
			}
			catch (Exception ex)
			{
				throw new StoreException("Cannot remove the language.", ex);
			}
		}

		public OutlookItem[] GetRelatedItems(OutlookItem olItem, String relatedItemsType, String relationType)
		{
			try
			{
				connection.KeepAlive();

				// Only the related item type, olItem.ItemID and relationType are supplied. The
				// other filters are null or 0.
				ItemResponse response = connection.WebService.GetRelatedItems(connection.SID, relatedItemsType, null, null, olItem.ItemID, relationType, null, 0, 0, null);
				if (response.ReturnCode != enReturnCode.rcSuccess)
				{
					throw new jalsaRenWSException(response.Description, response.ReturnCode);
				}

				return GetItemsFromDataSet(response.Items, relatedItemsType);
			}
			catch (Exception ex)
			{
				throw new StoreException("Cannot get the table name.", ex);
			}
		}

		#endregion

		/// <summary>
		/// Converts the rows of the DataSet's first table into OutlookItems, keyed by ItemGUID and
		/// labelled with ParentID. Other tables are ignored.
		/// </summary>
		protected override OutlookItem[] GetItemsFromDataSet(DataSet dsItems, string ParentID)
		{
			// The array has one slot per row, so an empty table gives an empty array, not null.
			OutlookItem[] items = new OutlookItem[dsItems.Tables[0].Rows.Count];

			for (int i = 0; i < items.Length; i++)
			{
				DataRow row = dsItems.Tables[0].Rows[i];
				items[i] = OutlookItem.LoadItemFromDataRow(row, "ItemGUID", ParentID);
				// Rows without an ItemVersion get 1, so every item returned carries a version
				// value.
				if ((items[i]["ItemVersion"] == null))
				{
					items[i]["ItemVersion"] = 1;
				}
			}

			return items;
		}

	}
}
