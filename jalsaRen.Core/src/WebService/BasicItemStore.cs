/*
 * Exposes a remote web service connection as an item store. Most operations build a closure over
 * Connection.WebService, usually passing the session ID from Connection.SID, and run it through
 * CallWebServiceMethod. That method retries once after a network exception, logs in again and
 * repeats the call on a bad-session code, and repeats once on a database-timeout code. Each
 * operation then checks the response's ReturnCode: on failure it throws, otherwise it unpacks a
 * DataSet, scalar, flag or array. The constructor derives the base address and API endpoint from
 * the connection URL once, and a nested helper reads license data by calling back into this store.
 */
#region Usings

using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.ServiceModel;
using System.Threading;
using jalsaRen.Core.Data;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Licence;
using jalsaRen.Core.Net;
using jalsaRen.Core.WebService;

#endregion

namespace jalsaRen.Core.WebService
{
	/// <summary>
	/// Basic Webservice Item store. This implementation encapsulates the Webservice <see cref="Connection"/> object as very basic routines.
	/// </summary>
	public class BasicItemStore : ItemStoreBase, IUserLicenseItemStore
	{
		/// <summary>
		/// Base address with the ASMX file name removed; set once in the constructor and returned
		/// by WebServiceAddress.
		/// </summary>
		private readonly string webServiceAddress;

		/// <summary>
		/// Endpoint of the additional service, derived from webServiceAddress in the constructor
		/// and returned by ApiUrl.
		/// </summary>
		private readonly string apiUrl;

		#region .ctors

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="connection">WS connection</param>
		public BasicItemStore(Connection connection)
		{
			// Every web service call in this class goes through this connection, so it must be set
			// before anything else runs.
			Connection = connection;
			// Strips the ASMX file name so the remaining base address can prefix other services.
			// For example, a base followed by "jalsaRenWS.asmx" becomes that base alone.
			webServiceAddress = connection.Url.Replace("jalsaRenWS.asmx", "");
			apiUrl = UrlBuilder.Combine(webServiceAddress, webServiceAddress.StartsWith("https://") ? "API.svc" : "InsecureAPI.svc");

			// The helper keeps a reference to this store and asks it for a license key manager
			// each time its Manager is read.
			UserLicenseHelper = new UserLicenseRemoteHelper(this);
		}

		#endregion

		#region properties

		/// <summary>
		/// Gets User GUID.
		/// </summary>
		public override Guid UserGuid => Connection.UserID;

		/// <summary>
		/// Gets value indicating whether user is admin.
		/// </summary>
		public bool IsLoggedUserAdmin => Connection.IsAdmin;

		/// <summary>
		/// Gets WS connection.
		/// </summary>
		protected Connection Connection { get; }

		#endregion

		#region methods

		/// <summary>
		/// Helper function for calling WebService methods. The jalsaRen.Core.dll must contain the delegated method because the WebService classes are abstract only.
		/// </summary>
		/// <typeparam name="TResult">Type of the WS method's result.</typeparam>
		/// <param name="method">Delegate to the WebService method. Use closures in the jalsaRen.Core.dll to call the abstract WebService method.</param>
		/// <returns>Result of the WebService method. Result is guaranteed not to be null.</returns>
		protected virtual TResult CallWebServiceMethod<TResult>(WebServiceMethodDelegate<TResult> method) where TResult : jalsaRenWS.GeneralResponse
		{
			// A one-argument call binds here rather than to the overload with default parameters,
			// because C# prefers the candidate that needs no defaults. Most calls in this class
			// come through this virtual entry point, so an override in a subclass affects them
			// all.
			return CallWebServiceMethod<TResult>(method, false);
		}

		/// <inheritdoc />
		protected TResult CallWebServiceMethod<TResult>(WebServiceMethodDelegate<TResult> method, bool supressAfterReLoginEventHandler) where TResult : jalsaRenWS.GeneralResponse
		{
			// Assigned by either the first call or its single network retry; both paths then pass
			// through the return-code checks below.
			TResult toReturn;

			// The delegate can be invoked up to three times in total. For example, a WebException
			// on the first try, rcBadSession on the second, and then a re-login followed by a
			// third call.
			try
			{
				toReturn = method();
			}
			catch (Exception ex)
			{
				// Retry the operation when a connection error was encountered at the first attempt to do it.
				if (ex is WebException || ex is SocketException)
				{
					// The exception is logged as a warning only; the caller never sees the first
					// failure if the retry succeeds.
					Logger.LogWarning(ex.GetType().Name + " during WebService call, trying once more", ex);
					// The retry is not wrapped, so a second network failure propagates to the
					// caller unchanged.
					toReturn = method();
				}
				else
				{
					// Any exception other than WebException or SocketException is rethrown at once
					// with its original stack trace, and no retry is attempted.
					throw;
				}
			}

			// toReturn is dereferenced here, so the delegate must not return null.
			if (toReturn.ReturnCode == jalsaRenWS.enReturnCode.rcBadSession)
			{
				// trying to login and call again, maybe the session expired
				LogIn();
				// Callers that pass true skip the OnAfterReLogin hook, though the session is still
				// renewed and the call repeated.
				if (!supressAfterReLoginEventHandler)
				{
					OnAfterReLogin();
				}

				// The repeated call's return code is not examined again; if the session is still
				// bad, the caller receives that response.
				toReturn = method();
			}
			else if (toReturn.ReturnCode == jalsaRenWS.enReturnCode.rcDatabaseTimeout)
			{
				// Retry the operation when timeout was encountered at the first attempt to do it.
				toReturn = method();
			}

			// The response may still carry a failure code; most callers check ReturnCode
			// themselves before using the data.
			return toReturn;
		}

		/// <summary>
		/// As above; with <paramref name="throwException"/> a return code other than rcSuccess is
		/// thrown as <see cref="jalsaRenWebServiceException"/>.
		/// </summary>
		protected TResult CallWebServiceMethod<TResult>(WebServiceMethodDelegate<TResult> method, bool supressAfterReLoginEventHandler = false, bool throwException = false) where TResult : jalsaRenWS.GeneralResponse
		{
			// With two arguments this binds to the overload without defaults rather than
			// recursing, so the retry and re-login logic runs first.
			var response = CallWebServiceMethod(method, supressAfterReLoginEventHandler);

			// Any code other than rcSuccess throws when requested, which includes a timeout that
			// persisted through the single retry.
			if (throwException && response.ReturnCode != jalsaRenWS.enReturnCode.rcSuccess)
			{
				// The server's Description becomes the exception message, and the whole response
				// is attached for callers that need the code.
				throw new jalsaRenWebServiceException(response.Description, response);
			}

			return response;
		}

		/// <summary>
		/// Method handling the OnAfterReLogin event
		/// </summary>
		protected virtual void OnAfterReLogin()
		{
		}

		/// <summary>
		/// Converts DataSet to jalsaRen standard array of <see cref="OutlookItem"/>.
		/// </summary>
		/// <param name="dataSet">DataSet.</param>
		/// <param name="folderName">Folder directory.</param>
		/// <returns>Converted array.</returns>
		protected virtual OutlookItem[] GetItemsFromDataSet(DataSet dataSet, string folderName)
		{
			// LoadItems, SearchItems and the other item readers convert through this method, keyed
			// on the "ItemGUID" column. A subclass can override it to change how rows become
			// items.
			return OutlookItem.LoadItemsFromDataSet(dataSet, "ItemGUID", folderName, true);
		}

		#endregion

		#region overrides

		/// <inheritdoc />
		public override bool IsClientDatabase => false;

		#endregion

		/// <inheritdoc />
		public UserLicenseHelper UserLicenseHelper { get; }

		/// <inheritdoc />
		public override LicenseKeyManager GetLicenseKeyManager()
		{
			// No caching is done: each call performs a license web service request through
			// GetUserLicenseKeyManager.
			return GetUserLicenseKeyManager();
		}

		#region Interface implementation

		#region ADO part

		/// <inheritdoc />
		public override bool SaveItem(OutlookItem item)
		{
			// Passes no client version; the batch overload does the actual upload.
			return SaveItem(item, null);
		}

		/// <inheritdoc />
		public override bool SaveItems(OutlookItem[] items)
		{
			// Passes no client version to the overload that performs the upload.
			return SaveItems(items, null);
		}

		/// <inheritdoc />
		public virtual bool SaveItem(OutlookItem item, string clientVersion)
		{
			// A null item is rejected here because wrapping it in an array would hide it from the
			// batch check.
			if (item == null) throw new ArgumentNullException(nameof(item));

			// A single item is sent as a one-element batch, so single and batch saves share one
			// upload path and one error handling path.
			return SaveItems(new[] { item }, clientVersion);
		}

		/// <inheritdoc />
		public virtual bool SaveItems(OutlookItem[] items, string clientVersion)
		{
			// Whatever the IsEmpty extension rejects is reported as ArgumentNullException, so
			// callers see the same exception type for a null array and an empty one.
			if (items.IsEmpty()) throw new ArgumentNullException(nameof(items));

			// The whole batch is uploaded to the folder of the first item only, so every item must
			// belong to that folder. The items are turned into a DataSet keyed on "ItemGUID".
			var result = CallWebServiceMethod(() =>
				Connection.WebService.SaveItems(Connection.SID, items.First().FolderName, OutlookItemUtility.CreateDataSetForUpload(items, "ItemGUID"), true, false, null, clientVersion));

			// A zero code means success; anything else ends in one of the two throws below.
			if (result.ReturnCode == 0)
			{
				return true;
			}

			// A non-empty user-friendly text selects the specialised exception, so the UI can show
			// the server's wording instead of the technical description.
			if (!string.IsNullOrEmpty(result.UserFriendlyDescription))
			{
				throw new jalsaRenUserFriendlyMessageWebServiceException(result);
			}

			// Reached when the call failed and the server supplied no user-friendly text.
			throw new jalsaRenWebServiceException(result.Description, result);
		}

		/// <inheritdoc />
		public override OutlookItem LoadItem(Guid itemGuid, string folderName)
		{
			// Loads through the batch method with a one-element GUID array.
			var items = LoadItems(new[] { itemGuid }, folderName);

			// An item that is not found yields null rather than an exception; an error code from
			// the server still throws inside LoadItems.
			return items == null || items.Length == 0 ? null : items[0];
		}

		/// <summary>
		/// Loads the items by GUIDs
		/// </summary>
		/// <param name="itemGuids">GUIDs of the items</param>
		/// <param name="folderName">name of the folder</param>
		/// <param name="orderBy">Optional parameter. The order by condition for sorting. (without word "order by").</param>
		/// <returns>Requested items</returns>
		public override OutlookItem[] LoadItems(Guid[] itemGuids, string folderName, string orderBy = null)
		{
			// Requests the listed GUIDs from one folder; orderBy is sent without the "order by"
			// keyword.
			var response = CallWebServiceMethod(() => Connection.WebService.GetItems(Connection.SID, folderName, null, itemGuids, orderBy));

			if (response.ReturnCode != 0)
			{
				throw new jalsaRenWebServiceException(response.Description, response);
			}

			// The returned DataSet is converted through the virtual GetItemsFromDataSet.
			return GetItemsFromDataSet(response.Items, folderName);
		}

		/// <inheritdoc />
		/// <remarks>This method can throw an jalsaRenUserFriendlyMessageWebServiceException.</remarks>
		public override void DeleteItem(Guid itemGuid, string folderName)
		{
			// Forwards with no client version.
			DeleteItem(itemGuid, folderName, null);
		}

		/// <inheritdoc cref="DeleteItem(System.Guid,string)" />
		/// <param name="itemGuid">Guid of the Item to be deleted</param>
		/// <param name="folderName">Item's folder</param>
		/// <param name="clientVersion">Client version which is issuing the deletion</param>
		public virtual void DeleteItem(Guid itemGuid, string folderName, string clientVersion = null)
		{
			// The delete is repeated only by the retry rules in CallWebServiceMethod; a non-zero
			// code afterwards throws.
			var response = CallWebServiceMethod(() => Connection.WebService.RemoveItem(Connection.SID, folderName, itemGuid, clientVersion));

			if (response.ReturnCode != 0)
			{
				throw new jalsaRenWebServiceException(response.Description, response);
			}
		}

		/// <inheritdoc />
		public override OutlookItem[] SearchItems(string filterCondition, string folderName)
		{
			// This overload chain ends in SearchItemsIntoDataSet, with no query parameters and no
			// ordering here.
			return SearchItems(filterCondition, folderName, null);
		}

		/// <inheritdoc />
		public override OutlookItem[] SearchItems(string filterCondition, string folderName, string orderBy)
		{
			// Adds no query parameters and keeps the given ordering.
			return SearchItems(filterCondition, folderName, null, orderBy);
		}

		/// <inheritdoc />
		public override OutlookItem[] SearchItems(string filterCondition, string folderName, IEnumerable<DbQueryParameter> queryParameters, string orderBy = null)
		{
			// The search runs first, and only its DataSet is converted to items, so a failed
			// search throws before any conversion.
			var dataSet = SearchItemsIntoDataSet(filterCondition, folderName, queryParameters, orderBy);

			return GetItemsFromDataSet(dataSet, folderName);
		}

		///<inheritdoc cref="SearchItemsIntoDataSet(string, string, IEnumerable{DbQueryParameter}, string, string[])" />
		public override DataSet SearchItemsIntoDataSet(string filterCondition, string folderName, IEnumerable<DbQueryParameter> queryParameters = null, string orderBy = null, string[] fields = null)
		{
			// Query parameters are converted to the web service's own type only when present; null
			// is passed through as null.
			var response = CallWebServiceMethod(() => Connection.WebService.SearchItemsIntoDataSet(Connection.SID, folderName, null, fields, filterCondition, 0, 0, orderBy, queryParameters == null ? null : DbQueryParameterHelper.ConvertToWsReferenceQueryParameters(queryParameters)));
			if (response.ReturnCode != 0)
			{
				throw new jalsaRenWebServiceException(response.Description, response);
			}

			// The raw DataSet is returned without any check on its tables or columns.
			return response.Items;
		}

		/// <inheritdoc />
		public virtual DataSet SearchItemsIntoDataSet(string filterCondition, string folderName)
		{
			// Passes no query parameters, ordering or field list.
			return SearchItemsIntoDataSet(filterCondition, folderName, null);
		}

		///<inheritdoc />
		/// <remarks>Don't use '?' marks in the conditions. Always use the '@' marks.</remarks>
		public virtual DataSet SearchItemsIntoDataSet(string folderName, jalsaRenWS.JoinedObject[] relatedTables)
		{
			// Forwards with no filter and no query parameters.
			return SearchItemsIntoDataSet(folderName, relatedTables, null, null);
		}

		/// <inheritdoc />
		/// <remarks>Don't use '?' marks in the conditions. Always use the '@' marks.</remarks>
		public virtual DataSet SearchItemsIntoDataSet(string folderName, jalsaRenWS.JoinedObject[] relatedTables, string filterCondition, DbQueryParameter[] queryParameters)
		{
			// Forwards with no field restriction, so the server decides which columns to return.
			return SearchItemsIntoDataSet(folderName, relatedTables, filterCondition, queryParameters, null);
		}

		///<inheritdoc />
		/// <remarks>Don't use '?' marks in the conditions. Always use the '@' marks.</remarks>
		public virtual DataSet SearchItemsIntoDataSet(string folderName, jalsaRenWS.JoinedObject[] relatedTables, string filterCondition, DbQueryParameter[] queryParameters, string[] fields)
		{
			// Same web service method as the filter-only search, but with joined tables. The
			// ordering slot is always null, so results come in the server's order.
			var response = CallWebServiceMethod(() => Connection.WebService.SearchItemsIntoDataSet(
				Connection.SID,
				folderName,
				relatedTables,
				fields,
				filterCondition,
				0,
				0,
				null,
				queryParameters == null ? null : queryParameters.ConvertToWsReferenceQueryParameters()));

			if (response.ReturnCode != 0)
			{
				throw new jalsaRenWebServiceException(response.Description, response);
			}

			return response.Items;
		}

		/// <inheritdoc />
		/// <remarks>Don't use '?' marks in the conditions. Always use the '@' marks.</remarks>
		public virtual DataSet GetRelatedItems(string folderName, jalsaRenWS.RelatedTable[] relatedTables, string filterCondition, string[] fields, Guid itemGuid, string relationType)
		{
			// Fetches items related to one item GUID through the given relation type, with
			// optional extra tables, fields and filter.
			var response = CallWebServiceMethod(() => Connection.WebService.GetRelatedItems(Connection.SID, folderName, relatedTables, fields, itemGuid, relationType, filterCondition, 0, 0, null));
			if (response.ReturnCode != 0)
			{
				throw new jalsaRenWebServiceException(response.Description, response);
			}

			return response.Items;
		}

		/// <inheritdoc />
		public override ItemVersion[] SearchItemsIdentifiers(string filterCondition, string folderName, IEnumerable<DbQueryParameter> queryParameters = null, string orderBy = null)
		{
			// Only the "ItemGUID" and "ItemVersion" columns are requested, which keeps the
			// response small when the caller needs just identities and versions.
			var response = CallWebServiceMethod(() => Connection.WebService.SearchItems(
				Connection.SID,
				folderName,
				new string[] { "ItemGUID", "ItemVersion" },
				filterCondition,
				orderBy,
				queryParameters == null ? null : queryParameters.ConvertToWsReferenceQueryParameters()));

			if (response.ReturnCode != 0)
			{
				throw new jalsaRenWebServiceException(response.Description, response);
			}

			// The shape of the DataSet is checked before conversion: a missing DataSet, no tables,
			// or no "ItemGUID" column in the first table all throw.
			if (response.Items == null || response.Items.Tables.Count == 0 || !response.Items.Tables[0].Columns.Contains("ItemGUID"))
			{
				throw new InvalidOperationException("Invalid DataSet received from the WS.");
			}

			// Only the first table's rows are converted, each tagged with the folder name.
			return ItemVersion.ConvertDataRowsToItemVersions(response.Items.Tables[0].Rows.AsEnumerable(), folderName);
		}

		/// <inheritdoc />
		public override object ExecuteScalar(string procedureName, object[] parameters)
		{
			// The stored procedure's single result is returned as the server sent it, boxed as
			// object.
			var response = CallWebServiceMethod(() => Connection.WebService.ExecuteScalar(Connection.SID, procedureName, parameters));

			if (response.ReturnCode != 0)
			{
				throw new jalsaRenWebServiceException(response.Description, response);
			}

			return response.Result;
		}

		/// <inheritdoc />
		public override DataSet ExecuteProcedure(string procedureName, object[] parameters)
		{
			// Returns the procedure's full result set as a DataSet.
			var response = CallWebServiceMethod(() => Connection.WebService.ExecuteProcedure(Connection.SID, procedureName, parameters));

			if (response.ReturnCode != 0)
			{
				throw new jalsaRenWebServiceException(response.Description, response);
			}

			return response.Items;
		}

		/// <inheritdoc />
		public override object ExecuteScalarValuedFunction(string functionName, object[] parameters)
		{
			// Same pattern as ExecuteScalar, but runs a scalar-valued function instead of a
			// procedure.
			var response = CallWebServiceMethod(() => Connection.WebService.ExecuteScalarValuedFunction(Connection.SID, functionName, parameters));

			if (response.ReturnCode != 0)
			{
				throw new jalsaRenWebServiceException(response.Description, response);
			}

			return response.Result;
		}

		/// <inheritdoc />
		public override DataSet ExecuteTableValuedFunction(string functionName, object[] parameters)
		{
			// Same pattern as ExecuteProcedure, but runs a table-valued function.
			var response = CallWebServiceMethod(() => Connection.WebService.ExecuteTableValuedFunction(Connection.SID, functionName, parameters));

			if (response.ReturnCode != 0)
			{
				throw new jalsaRenWebServiceException(response.Description, response);
			}

			return response.Items;
		}

		#endregion

		/// <inheritdoc />
		public override ManualResetEvent AbortEvent { get => throw new NotSupportedException(); set => throw new NotSupportedException(); }

		/// <inheritdoc />
		public override string WebServiceAddress => webServiceAddress;

		/// <inheritdoc />
		public string ApiUrl => apiUrl;

		/// <inheritdoc />
		public override string[] GetFolderList()
		{
			// Listing folders is not available through this store; callers must catch
			// NotSupportedException or avoid the call.
			throw new NotSupportedException();
		}

		/// <inheritdoc />
		public override DatabaseColumn[] GetFields(string folderName)
		{
			// By default, server columns whose names start with '_' are left out.
			return GetFields(folderName, false);
		}

		/// <inheritdoc cref="GetFields(string)" />
		/// <param name="folderName">Folder name (folder directory).</param>
		/// <param name="includeServerColumns">Include the columns with name starting with the underline character ('_').</param>
		/// <returns>Columns definitions.</returns>
		public DatabaseColumn[] GetFields(string folderName, bool includeServerColumns)
		{
			// The server's column descriptions are fetched once per call; nothing is cached.
			var response = CallWebServiceMethod(() => Connection.WebService.GetDatabaseColumns(Connection.SID, folderName, includeServerColumns));

			if (response.ReturnCode != 0)
			{
				throw new jalsaRenWebServiceException(response.Description, response);
			}

			// A successful code with no column array is treated as a malformed response.
			if (response.Columns == null)
			{
				throw new InvalidOperationException(@"Invalid DatabaseColumns received from the WebService.");
			}

			var columns = new DatabaseColumn[response.Columns.Length];
			for (int i = 0; i < columns.Length; i++)
			{
				var wsColumn = response.Columns[i];
				// Identity columns are reported as nullable even when the server marks them
				// non-nullable. For example, Identity = true with Nullable = false still gives
				// nullable = true.
				var nullable = wsColumn.Identity || wsColumn.Nullable;
				columns[i] = new DatabaseColumn(wsColumn.ColumnName, wsColumn.ColumnType, nullable, wsColumn.DefaultValue, wsColumn.Size, wsColumn.Precision, wsColumn.Scale, false, wsColumn.IsComputed);
				// A foreign-key reference is copied only when the server supplies one; otherwise
				// ReferencedColumn is left unset.
				if (wsColumn.ReferencedColumn != null)
				{
					columns[i].ReferencedColumn = new ReferencedColumn(wsColumn.ReferencedColumn.FolderName, wsColumn.ReferencedColumn.ColumnName);
				}
			}

			return columns;
		}

		/// <inheritdoc />
		public override ObjectTypeItem[] GetObjectTypes()
		{
			// The array is returned through array covariance, so storing a plain ObjectTypeItem
			// into it later would throw ArrayTypeMismatchException.
			ObjectTypeItem[] result = GetServerObjectTypes();
			return result;
		}

		/// <inheritdoc />
		public ServerObjectTypeItem[] GetServerObjectTypes()
		{
			var response = CallWebServiceMethod(() => Connection.WebService.GetObjectTypes(Connection.SID));
			if (response.ReturnCode != 0)
			{
				throw new jalsaRenWebServiceException(response.Description, response);
			}

			// Without a DataSet or tables this returns null rather than an empty array, so callers
			// must handle null.
			if (response.Items != null && response.Items.Tables.Count > 0)
			{
				// One item is built per row of the first table, in row order; any other tables are
				// ignored.
				var toReturn = new ServerObjectTypeItem[response.Items.Tables[0].Rows.Count];
				for (int i = 0; i < response.Items.Tables[0].Rows.Count; i++)
				{
					toReturn[i] = new ServerObjectTypeItem(response.Items.Tables[0].Rows[i]);
				}

				return toReturn;
			}

			return null;
		}

		/// <inheritdoc />
		public override bool IsRelationPresent(Guid itemGuid1, Guid itemGuid2, string relationType, bool differDirection = false)
		{
			// Checks for a relation between two items of the given type; differDirection is passed
			// through to the server unchanged.
			var response = CallWebServiceMethod(() => Connection.WebService.IsRelationPresent(Connection.SID, itemGuid1, itemGuid2, relationType, differDirection));
			if (response.ReturnCode != 0)
			{
				throw new jalsaRenWebServiceException(response.Description, response);
			}

			return response.Result;
		}

		/// <inheritdoc />
		public override bool IsRelationPresent(Guid itemGuid1, int objectTypeId1, int objectTypeID2, string relationType)
		{
			// Variant that matches by object type IDs instead of a second item GUID.
			var response = CallWebServiceMethod(() => Connection.WebService.IsRelationPresent(Connection.SID, itemGuid1, objectTypeId1, objectTypeID2, relationType));
			if (response.ReturnCode != 0)
			{
				throw new jalsaRenWebServiceException(response.Description, response);
			}

			return response.Result;
		}

		/// <inheritdoc />
		public override bool IsRelationPresent(Guid itemGuid, string relationType)
		{
			// Variant that asks whether the item has any relation of the given type.
			var response = CallWebServiceMethod(() => Connection.WebService.IsRelationPresent(Connection.SID, itemGuid, relationType));
			if (response.ReturnCode != 0)
			{
				throw new jalsaRenWebServiceException(response.Description, response);
			}

			return response.Result;
		}

		/// <inheritdoc />
		public override bool IsRelationPresent(Guid itemGuid1, Guid itemGuid2, bool differDirection = false)
		{
			// Variant that ignores the relation type and checks only the two items.
			var response = CallWebServiceMethod(() => Connection.WebService.IsRelationPresent(Connection.SID, itemGuid1, itemGuid2, differDirection));
			if (response.ReturnCode != 0)
			{
				throw new jalsaRenWebServiceException(response.Description, response);
			}

			return response.Result;
		}

		/// <inheritdoc />
		public override int CountItems(string condition, string folderName, IEnumerable<DbQueryParameter> usedQueryParameters = null)
		{
			// Returns only the count of matching rows, without transferring the rows themselves.
			var response = CallWebServiceMethod(() => Connection.WebService.SearchItemsCount(Connection.SID, folderName, null, condition, null, usedQueryParameters == null ? null : usedQueryParameters.ConvertToWsReferenceQueryParameters()));
			if (response.ReturnCode != 0)
			{
				throw new jalsaRenWebServiceException(response.Description, response);
			}

			return response.Count;
		}

		/// <inheritdoc />
		public DataSet Query(jalsaRenWS.Query query)
		{
			// Runs a structured query object and returns its rows as a DataSet.
			var response = CallWebServiceMethod(() => Connection.WebService.Query(Connection.SID, query));
			if (response.ReturnCode != 0)
			{
				throw new jalsaRenWebServiceException(response.Description, response);
			}

			return response.Items;
		}

		/// <inheritdoc />
		public int QueryAmount(jalsaRenWS.Query query)
		{
			// Counts the rows the query would return, using the same query object as Query.
			var response = CallWebServiceMethod(() => Connection.WebService.QueryAmount(Connection.SID, query));

			if (response.ReturnCode != 0)
			{
				throw new jalsaRenWebServiceException(response.Description, response);
			}

			return response.Count;
		}

		/// <inheritdoc />
		public void SaveItems(DataSet items, string itemsFolder, bool invokeClientSideWorkflowActions, string[] ignoredUserErrorMessages)
		{
			// Unlike the OutlookItem overload, the DataSet is sent as given, and the caller
			// controls the workflow flag and the ignored user messages.
			var response = CallWebServiceMethod(() => Connection.WebService.SaveItems(Connection.SID, itemsFolder, items, true, invokeClientSideWorkflowActions, ignoredUserErrorMessages, null));

			if (response.ReturnCode != 0)
			{
				throw new jalsaRenWebServiceException(response.Description, response);
			}
		}

		/// <inheritdoc />
		public void SaveUsers(DataSet items)
		{
			// Users, groups and additional fields are each saved through their own web service
			// method, with the same error check.
			var response = CallWebServiceMethod(() => Connection.WebService.SaveUsers(Connection.SID, items));

			if (response.ReturnCode != 0)
			{
				throw new jalsaRenWebServiceException(response.Description, response);
			}
		}

		/// <inheritdoc />
		public void SaveGroups(DataSet items)
		{
			var response = CallWebServiceMethod(() => Connection.WebService.SaveGroups(Connection.SID, items));

			if (response.ReturnCode != 0)
			{
				throw new jalsaRenWebServiceException(response.Description, response);
			}
		}

		/// <inheritdoc />
		public void SaveAdditionalFields(DataSet items)
		{
			var response = CallWebServiceMethod(() => Connection.WebService.SaveAdditionalFields(Connection.SID, items));

			if (response.ReturnCode != 0)
			{
				throw new jalsaRenWebServiceException(response.Description, response);
			}
		}

		/// <inheritdoc />
		public void DeleteGroups(Guid[] groupGuids)
		{
			// Removes groups in one batch call; failure throws after the retry rules.
			var response = CallWebServiceMethod(() => Connection.WebService.RemoveGroups(Connection.SID, groupGuids));

			if (response.ReturnCode != 0)
			{
				throw new jalsaRenWebServiceException(response.Description, response);
			}
		}

		/// <inheritdoc />
		public bool CanDeleteAdditionalField(Guid itemGuid)
		{
			// Asks the server whether the additional field can be removed, before
			// DeleteAdditionalFields is called.
			var response = CallWebServiceMethod(() => Connection.WebService.CanRemoveAdditionalField(Connection.SID, itemGuid));

			if (response.ReturnCode != 0)
			{
				throw new jalsaRenWebServiceException(response.Description, response);
			}

			return response.Result;
		}

		/// <inheritdoc />
		public void DeleteAdditionalFields(Guid[] itemGuids)
		{
			// Removes several additional fields by GUID in one call.
			var response = CallWebServiceMethod(() => Connection.WebService.RemoveAdditionalFields(Connection.SID, itemGuids));

			if (response.ReturnCode != 0)
			{
				throw new jalsaRenWebServiceException(response.Description, response);
			}
		}

		/// <inheritdoc />
		public void SendWelcomeEmailToUsers(DataSet items, string webServiceAddress, jalsaRenWS.WelcomeEmailMessageType messageType, string invitedByName, bool isUsingMsLogin = false)
		{
			// Here webServiceAddress is the method parameter, which shadows the field, so the
			// caller's address is sent rather than this store's.
			var response = CallWebServiceMethod(() => Connection.WebService.SendWelcomeEmailToUsers(Connection.SID, items, webServiceAddress, messageType, invitedByName));

			if (response.ReturnCode != 0)
			{
				throw new jalsaRenWebServiceException(response.Description, response);
			}
		}

		/// <inheritdoc />
		public string GetNewWebServiceAddressAfterMoving()
		{
			// This call carries no session ID, unlike the other calls in this class.
			var response = CallWebServiceMethod(() => Connection.WebService.GetNewWebServiceAddressAfterMoving());

			// Only rcSuccess counts here; any other code, including a timeout that persisted,
			// falls through to the throw below.
			if (response.ReturnCode == jalsaRenWS.enReturnCode.rcSuccess)
			{
				var toReturn = response.StringData;
				// Success with an empty address is treated as an error, so callers never receive
				// null or "".
				if (string.IsNullOrEmpty(toReturn))
				{
					throw new InvalidOperationException(@"Web service returned rcSuccess but the result string is empty.");
				}

				return toReturn;
			}

			throw new InvalidOperationException($"The web service method returned {response.ReturnCode}. Probably the web service was not moved. More info: '{response.Description}'");
		}

		/// <inheritdoc />
		public virtual ServiceInfo GetServiceInfo()
		{
			// Server information is wrapped in a ServiceInfo built from the whole response.
			var response = CallWebServiceMethod(() => Connection.WebService.GetInfo(Connection.SID));

			// Failure here raises InvalidOperationException, not jalsaRenWebServiceException, so
			// the response object is not attached.
			if (response.ReturnCode != jalsaRenWS.enReturnCode.rcSuccess)
			{
				throw new InvalidOperationException($"The web service method returned {response.ReturnCode}. More info: '{response.Description}'");
			}

			return new ServiceInfo(response);
		}

		/// <inheritdoc />
		public decimal GetCurrentDbSize()
		{
			// Every failure is translated into a small set of exception types. Network errors
			// become InternetConnectionException, and everything else becomes StoreException.
			try
			{
				var response = CallWebServiceMethod(() => Connection.WebService.GetCurrentDbSize(Connection.SID));

				// This throw and the one below happen inside the try, so the catch-all block wraps
				// them in StoreException.
				if (response.ReturnCode != 0)
				{
					throw new jalsaRenWebServiceException(response.Description, response);
				}

				// A success code with no decimal value is treated as an error instead of being
				// read as zero.
				if (!response.DecimalData.HasValue)
				{
					throw new InvalidOperationException("The GetCurrentDbSize method returned success response but no decimal data.");
				}

				return response.DecimalData.Value;
			}
			catch (ThreadAbortException)
			{
				throw;
			}
			catch (WebException ex)
			{
				throw new InternetConnectionException(ex.Message, ex);
			}
			catch (SocketException ex)
			{
				// Unlike the WebException branch, the socket exception is not attached as the
				// inner exception.
				throw new InternetConnectionException(ex.Message);
			}
			catch (Exception ex)
			{
				throw new StoreException("Cannot get the size of database from WS.", ex);
			}
		}

		/// <inheritdoc />
		public string[] GetLogFiles()
		{
			// The response's Values are returned as the list of log file names, and ReadLogFile
			// takes one of them.
			var response = CallWebServiceMethod(() => Connection.WebService.GetLogFiles(Connection.SID));

			if (response.ReturnCode != jalsaRenWS.enReturnCode.rcSuccess)
			{
				throw new InvalidOperationException($"The web service method returned {response.ReturnCode}. More info: '{response.Description}'");
			}

			return response.Values;
		}

		/// <inheritdoc />
		public string ReadLogFile(string logFileName)
		{
			// Both null and "" are rejected before any network call is made.
			if (string.IsNullOrEmpty(logFileName))
			{
				throw new ArgumentNullException(nameof(logFileName));
			}

			var response = CallWebServiceMethod(() => Connection.WebService.ReadLogFile(Connection.SID, logFileName));

			if (response.ReturnCode != jalsaRenWS.enReturnCode.rcSuccess)
			{
				throw new InvalidOperationException($"The web service method returned {response.ReturnCode}. More info: '{response.Description}'");
			}

			return response.StringData;
		}

		/// <inheritdoc />
		public Guid[] DetermineReferencedIdentifiers(string folderName, Guid[] itemGuids, jalsaRenWS.ReferencedColumn[] skipColumns)
		{
			// Every argument is validated locally so that invalid input fails without a round
			// trip; an empty GUID array is reported separately from null.
			if (string.IsNullOrEmpty(folderName))
			{
				throw new ArgumentNullException(nameof(folderName));
			}

			if (itemGuids == null)
			{
				throw new ArgumentNullException(nameof(itemGuids));
			}

			if (itemGuids.Length == 0)
			{
				throw new ArgumentException(@"No item guids passed in.", nameof(itemGuids));
			}

			// skipColumns is not validated and is passed through unchanged.
			var response = CallWebServiceMethod(() => Connection.WebService.DetermineReferencedIdentifiers(Connection.SID, folderName, itemGuids, skipColumns));

			if (response.ReturnCode != jalsaRenWS.enReturnCode.rcSuccess)
			{
				throw new InvalidOperationException($"The web service method returned {response.ReturnCode}. More info: '{response.Description}'");
			}

			return response.Values;
		}

		/// <inheritdoc />
		public bool CanUserCreateItems(string folderName)
		{
			// Each permission check is a separate web service call with the same error handling.
			var response = CallWebServiceMethod(() => Connection.WebService.CanUserCreateItems(Connection.SID, folderName));

			if (response.ReturnCode != 0)
			{
				throw new jalsaRenWebServiceException(response.Description, response);
			}

			return response.Result;
		}

		/// <inheritdoc />
		public bool CanUserViewItems(string folderName)
		{
			// Checks view permission for the whole folder.
			var response = CallWebServiceMethod(() => Connection.WebService.CanUserViewItems(Connection.SID, folderName));

			if (response.ReturnCode != 0)
			{
				throw new jalsaRenWebServiceException(response.Description, response);
			}

			return response.Result;
		}

		/// <inheritdoc />
		public bool CanUserEditItem(string folderName, Guid itemGuid)
		{
			// Checks edit permission for one item.
			var response = CallWebServiceMethod(() => Connection.WebService.CanUserEditItem(Connection.SID, folderName, itemGuid));

			if (response.ReturnCode != 0)
			{
				throw new jalsaRenWebServiceException(response.Description, response);
			}

			return response.Result;
		}

		/// <inheritdoc />
		public bool CanUserEditItems(string folderName)
		{
			// Checks edit permission for the whole folder.
			var response = CallWebServiceMethod(() => Connection.WebService.CanUserEditItems(Connection.SID, folderName));

			if (response.ReturnCode != 0)
			{
				throw new jalsaRenWebServiceException(response.Description, response);
			}

			return response.Result;
		}

		/// <inheritdoc />
		public bool CanUserRemoveItem(string folderName, Guid itemGuid)
		{
			// Checks remove permission for one item.
			var response = CallWebServiceMethod(() => Connection.WebService.CanUserRemoveItem(Connection.SID, folderName, itemGuid));

			if (response.ReturnCode != 0)
			{
				throw new jalsaRenWebServiceException(response.Description, response);
			}

			return response.Result;
		}

		/// <inheritdoc />
		public bool CanUserRemoveItems(string folderName)
		{
			// Checks remove permission for the whole folder.
			var response = CallWebServiceMethod(() => Connection.WebService.CanUserRemoveItems(Connection.SID, folderName));

			if (response.ReturnCode != 0)
			{
				throw new jalsaRenWebServiceException(response.Description, response);
			}

			return response.Result;
		}

		/// <inheritdoc />
		public bool EvaluateCondition(string conditionXml, jalsaRenWS.EvaluationContextData context)
		{
			// The server evaluates the condition XML against the given context and returns the
			// boolean result.
			var response = CallWebServiceMethod(() => Connection.WebService.EvaluateCondition(Connection.SID, conditionXml, context));

			if (response.ReturnCode != 0)
			{
				throw new jalsaRenWebServiceException(response.Description, response);
			}

			return response.Result;
		}

		/// <inheritdoc />
		public int SaveItemAttachment(jalsaRenWS.ItemAttachment attachment, bool compressed = false)
		{
			// The new attachment revision number from the server is returned after a successful
			// save.
			var response = CallWebServiceMethod(() => Connection.WebService.SaveItemAttachment(Connection.SID, attachment, compressed));

			if (response.ReturnCode != 0)
			{
				throw new jalsaRenWebServiceException(response.Description, response);
			}

			return response.AttachmentRevision;
		}

		/// <inheritdoc />
		public override void Dispose()
		{
			// The connection is disposed before the base class, so any cleanup in base.Dispose
			// must not use the web service.
			Connection.Dispose();
			
			base.Dispose();
		}

		#endregion

		#region Private methods

		/// <summary>
		/// Used by CallWebServiceMethod when the server reports a bad session, so that the failed
		/// call can be repeated with a fresh session.
		/// </summary>
		private void LogIn()
		{
			var response = Connection.LogIn();

			if (response.ReturnCode != jalsaRenWS.enReturnCode.rcSuccess)
			{
				// Throwing here stops CallWebServiceMethod before it calls OnAfterReLogin or
				// repeats the call.
				throw new InvalidOperationException("Unable to re-login: " + response.Description);
			}
		}

		private UserLicenseKeyManager GetUserLicenseKeyManager()
		{
			// Refuses to run inside Outlook, the agent or the add-in app domain; there, license
			// data must come from local storage.
			if (Utility.IsInsideOutlookOrAgent() || Utility.IsInsideAddinAppDomain())
			{
				throw new InvalidOperationException("UserLicenseRemoteHelper shouldn't be used in client PC environment (except admin app). Use UserLicenseHelper from local database item store or load manager directly from local license storage.");
			}

			// The session ID is sent as a string here, unlike the other calls, which pass
			// Connection.SID directly.
			var response = CallWebServiceMethod(() => Connection.WebService.GetLicenseInfo(Connection.SID.ToString()));
			if (response.ReturnCode != 0)
			{
				throw new jalsaRenWebServiceException(response.Description, response);
			}

			return new UserLicenseKeyManager(response);
		}

		#endregion

		#region Other

		/// <summary>
		/// Delegate to the WebService method declared in the jalsaRen.Core.dll library.
		/// </summary>
		/// <typeparam name="TResult">Result Type</typeparam>
		protected delegate TResult WebServiceMethodDelegate<TResult>() where TResult : jalsaRenWS.GeneralResponse;

		#endregion

		/// <summary>
		/// Provides license data for this remote store by forwarding each request to the owning
		/// store's web service call.
		/// </summary>
		private class UserLicenseRemoteHelper : UserLicenseHelper
		{
			private readonly BasicItemStore itemStore;

			public UserLicenseRemoteHelper(BasicItemStore itemStore)
			{
				// A null store is rejected at construction, so Manager never has to check for
				// null.
				this.itemStore = itemStore ?? throw new ArgumentNullException(nameof(itemStore));
			}

			/// <summary>
			/// Each read of Manager performs a new web service call and builds a new
			/// UserLicenseKeyManager.
			/// </summary>
			public override UserLicenseKeyManager Manager => itemStore.GetUserLicenseKeyManager();
		}
	}
}
