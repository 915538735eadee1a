/*
 * Provides the steps of first-run sign-up: fetching the EULA text, checking the web service and
 * credentials, writing server and user settings, locating or starting the local SQL Server and
 * database, importing contacts from Outlook with optional category links, and waiting for the
 * first synchronization. The caller sequences the public methods. CreateLocalDatabase resets the
 * Synchronized setting that WaitForInitialSynchronization later polls. GetAcceptedEulaText,
 * GetWebServiceInfo and CreateLocalDatabase report failure by throwing. CheckLoginCredentials
 * instead shows a message box and returns false.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Licence;
using jalsaRen.Core.Net;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.OutlookAccess.Interfaces;
using jalsaRen.Core.Remoting;
using jalsaRen.Core.Resources;
using jalsaRen.Core.WebService;
using jalsaRen.Core.WmiWrapper;
using jalsaRen.Core.WSDataInterface;

namespace jalsaRen.Core.GUI.Helpers
{
	public static class SignUpHelper
	{
		public static string GetAcceptedEulaText(string acceptedEulaUrl)
		{
			// An empty URL is rejected the same way as null.
			if (string.IsNullOrEmpty(acceptedEulaUrl))
				throw new ArgumentNullException("acceptedEulaUrl");

			var response = (HttpWebResponse)WebRequestHelper.Create(acceptedEulaUrl).GetResponse();

			// Any status other than 200, for example 204, throws even if a body was returned.
			if (response.StatusCode != HttpStatusCode.OK)
				throw new InvalidOperationException("EULA URL could not be processed");

			string eulaText = null;

			using (var receiveStream = response.GetResponseStream())
			using (var readStream = new StreamReader(receiveStream, Encoding.GetEncoding(response.CharacterSet)))
			{
				eulaText = readStream.ReadToEnd();
				response.Close();
				readStream.Close();
			}

			return eulaText;
		}

		public static ServiceInfo GetWebServiceInfo(string webServiceUrl, string userName, string password, string accessToken = null)
		{
			ServiceInfo serviceInfo;

			// The password is sent encrypted. Every result other than Success throws, including
			// ChangePasswordForced.
			if (jalsaRenWSConnection.CheckWebServiceLogin(
				webServiceUrl, userName, Security.Encrypt(password), null, out serviceInfo,
				accessToken: accessToken) != WebServiceLoginResult.Success)
			{
				throw new InvalidOperationException("Unable to get web service info '" + webServiceUrl + "'");
			}

			return serviceInfo;
		}

		public static void SynchronizeContacts(IStageProgressReporter progressReporter, IOutlookItemStore itemStore, string[] categories = null)
		{
			if (progressReporter == null)
				throw new ArgumentNullException("progressReporter");

			if (itemStore == null)
				throw new ArgumentNullException("itemStore");

			try
			{
				// The import runs inside ExecuteWithClientVersion under the tag
				// "ImportFromOutlook", and the store it passes in is cast back to
				// IOutlookItemStore.
				itemStore.ExecuteWithClientVersion("ImportFromOutlook", (IItemStore itemStoreWithClientVersionSet) =>
				{
					var contactSync = new OutlookStub.InitialContactSynchronizator(OutlookApplicationManager.Instance, itemStoreWithClientVersionSet as IOutlookItemStore, progressReporter);

					// The category handler must be attached before Start so that no imported
					// contact is missed.
					if (!categories.IsEmpty())
					{
						CategorizeImportedContact(contactSync, itemStore, categories);
					}

					contactSync.Start(true);
				});
			}
			finally
			{
				// Releases the thread-bound Outlook instance even when the import throws.
				OutlookApplicationManager.DisposeCurrentThreadInstance();
			}
		}

		private static void CategorizeImportedContact(OutlookStub.InitialContactSynchronizator contactSynchronizator, IOutlookItemStore itemStore, string[] categories)
		{
			// Filled on the first imported contact only, so categories are looked up or created
			// once and not at all when nothing is imported.
			Guid[] categoryItemsIdentifiers = null;

			contactSynchronizator.NewContactImportedFromOutlook += (object sender, IItemIdentificator e) =>
			{
				foreach (var categoryGuid in categoryItemsIdentifiers ?? (categoryItemsIdentifiers = GetCategoryIdentifier(itemStore, categories).ToArray()))
				{
					// One relation is saved per contact and category pair; with three resolved
					// categories, each new contact gets three relations.
					var relation = new Relation(e.ItemGuid, categoryGuid, "Contacts", "Groups", itemStore.UserGuid, "GROUP");
					relation.SaveRelation(itemStore);
				}
			};
		}

		private static IEnumerable<Guid> GetCategoryIdentifier(IOutlookItemStore itemStore, string[] categories)
		{
			// A lazy iterator that yields at most one Guid per category name and skips names it
			// cannot resolve after logging them.
			foreach (var category in categories)
			{
				var dbQueryParameters = new[] { new DbQueryParameter("@CategoryName", category) };

				var categoryIdentifiersInTargetStore =
					itemStore.SearchItemsIdentifiers("[IsCategory] = 1 AND [GroupName] = @CategoryName", "Groups",
						dbQueryParameters);

				// Duplicate category names are treated as ambiguous and skipped rather than
				// picking one.
				if (categoryIdentifiersInTargetStore.Length > 1)
				{
					Logger.LogError("More than one category found with GroupName = '" + category + "'");
					continue;
				}

				if (categoryIdentifiersInTargetStore.Length == 1)
				{
					yield return categoryIdentifiersInTargetStore[0].ItemGuid;
					continue;
				}

				// A missing category is created only when the store's permissions allow creating
				// items in Groups.
				if (PermissionsManager.Create(itemStore).CanCreateItemsInModule("Groups") == false)
				{
					Logger.LogError("Could not create '" + category + "' category due to insufficient permissions");
					continue;
				}

				var newCategory = CategoriesManager.CreateNewCategory(itemStore, category, false);

				if (newCategory == null)
				{
					Logger.LogError("Could not create '" + category + "' category");
					continue;
				}

				yield return newCategory.ItemGuid;
			}
		}

		/// <summary>
		/// Returns true for Success and for ChangePasswordForced, setting isPasswordChangeForced in
		/// the latter case. Any other result shows the matching message and returns false.
		/// </summary>
		public static bool CheckLoginCredentials(IWin32Window parent, string url, ref string userName, string password, out ServiceInfo serviceInfo, out bool isPasswordChangeForced)
		{
			serviceInfo = null;
			isPasswordChangeForced = false;

			if (!jalsaRenWSConnection.CheckWebService(url))
			{
				MessageBoxHelper.Error(parent, ResourceManager.GetResourceString("WrongWSAddress"));
				return false;
			}

			string domain;
			// The name is trimmed and split from its domain, and the ref parameter hands the
			// normalized name back to the caller.
			userName = jalsaRen.Core.Utility.GetUserNameAndDomain(userName?.Trim(), out domain);
			var returnValue = jalsaRenWSConnection.CheckWebServiceLogin(
				url, userName, Security.Encrypt(password) ?? string.Empty, domain, out serviceInfo);

			switch (returnValue)
			{
				case WebServiceLoginResult.Success:
					return true;
				case WebServiceLoginResult.ChangePasswordForced:
					isPasswordChangeForced = true;
					return true;
				default:
					ShowLoginErrorMessage(parent, returnValue);
					return false;
			}
		}

		private static void ShowLoginErrorMessage(IWin32Window parent, WebServiceLoginResult loginResult)
		{
			MessageBoxHelper.Error(parent, CredentialsHelper.GetErrorMessageForLoginResultFromResources(loginResult));
		}

		public static void ReportCreatingLocalDatabase(IStageProgressReporter progressReporter)
		{
			progressReporter.ReportProgress("CreatingLocalDatabase", ResourceManager.GetResourceString("CreatingLocalDatabase"));
		}

		/// <summary>
		/// Saves the server and user settings and prepares the local database. It throws when no
		/// connection string can be built or when authorization fails or is cancelled.
		/// </summary>
		public static void CreateLocalDatabase(IStageProgressReporter progressReporter, ServiceInfo webServiceInfo, string webServiceUrl, string userName, string password, bool rememberPassword, string accessToken = null, ISynchronizeInvoke guiInvoker = null, IWin32Window parent = null)
		{
			ReportCreatingLocalDatabase(progressReporter);

			ApplicationSettings.Server = webServiceUrl;
			ApplicationSettings.ServerDomainName = webServiceInfo.DomainName;
			ApplicationSettings.UniqueId = webServiceInfo.UniqueId;
			ApplicationSettings.CompanyName = webServiceInfo.CompanyName;
			ApplicationSettings.SupportMail = webServiceInfo.SupportMail;
			ApplicationSettings.UserName = userName;

			// Servers older than 6.0.2 get the encrypted password stored in the registry. Newer
			// ones use the supplied access token, or an interactive authorization when there is
			// none.
			if (webServiceInfo.WebServiceVersion < new Version(6, 0, 2))
			{
				ApplicationSettings.SavePasswordToRegistry(Security.Encrypt(password));
			}
			else
			{
				if (string.IsNullOrEmpty(accessToken))
				{
					string errorMessage;
					bool cancelled;
					var authorizeDialogHelper = new AuthorizeDialogHelper(guiInvoker);
					bool authorized = authorizeDialogHelper.TryToAuthorize(out errorMessage, out cancelled, webServiceUrl, userName, true, false, Security.Encrypt(password), rememberPassword, true, parent, "olc");
					// Cancellation is checked first so that it surfaces as
					// OperationCanceledException rather than as a failure.
					if (cancelled)
						throw new OperationCanceledException("Authorization was cancelled");
					if (!authorized)
						throw new InvalidOperationException("Authorization failed");
				}
				else
					ApplicationSettings.AccessToken = accessToken;
			}

			// Clears per-user state from any earlier account. Setting Synchronized to false makes
			// WaitForInitialSynchronization block until a new sync completes.
			ApplicationSettings.UserGuid = null;
			ApplicationSettings.DatabaseStructureCreated = false;
			ApplicationSettings.Synchronized = false;
			ApplicationSettings.WorkOffline = false;

			string databaseConnectionString;

			if (!GetConnectionString(userName, webServiceInfo.UniqueId, out databaseConnectionString))
			{
				throw new InvalidOperationException("Unable to create connection string to the local database");
			}

			ApplicationSettings.DatabaseConnectionString = databaseConnectionString;

			ApplicationSettings.OpenActiveXOutsideOutlook = true;
			ApplicationSettings.DefaultCurrencyType = DefaultCurrencyType.SetByEW;

			// Defaults are applied only when no categories are configured, which keeps an existing
			// choice.
			if (ApplicationSettings.CategorizedSavedMailCategories.IsEmpty())
			{
				ApplicationSettings.CategorizeSavedMailsEnableAuto = true;
				ApplicationSettings.CategorizedSavedMailCategories = new[] { new Guid("2d3cdce4-ba3b-11e7-8277-08606ef204e5") };
			}

			try
			{
				// Compatibility problems are only logged as a warning, and setup counts as
				// finished.
				CompatibilityResolver.ResolveAll(ApplicationSettings.OfficeVersion);
			}
			catch (Exception ex)
			{
				Logger.LogWarning("Unable to resolve Outlook compatibillity issues", ex);
			}
		}

		public static void WaitForInitialSynchronization(IStageProgressReporter progressReporter)
		{
			// The loop waits until Synchronized is set and LastSynchronized is not earlier than
			// this start time, so a sync that ended before the call does not count. It has no
			// timeout and polls every 500 ms.
			long startTime = DateTime.Now.Ticks;

			while (!ApplicationSettings.Synchronized || startTime > ApplicationSettings.LastSynchronized)
			{
				var currentSyncStatus = (string)RemoteObjectCaller.ExecuteCommand(RemoteCommands.GetSynchronizationStatus, null);
				var message = ResourceManager.GetResourceString("WaitingUntilInitialSynchronizationFinishes");

				if (!string.IsNullOrEmpty(currentSyncStatus))
					message += ": " + currentSyncStatus;

				progressReporter.ReportProgress("WaitingUntilInitialSynchronizationFinishes", message);

				Thread.Sleep(500);
			}
		}

		private static bool GetConnectionString(string userName, string uniqueId, out string connectionString)
		{
			connectionString = null;

			try
			{
				string databaseServerUserName;
				string databaseServerPassword;
				string serverName = GetDatabaseServerName(out databaseServerUserName, out databaseServerPassword);
				// This builder holds only the server name; it is used to check and start the
				// server before any database is chosen.
				var csBuilder = new SqlConnectionStringBuilder { DataSource = serverName };

				var serverStarter = new SqlServerStarter(csBuilder.ConnectionString);

				// Start is attempted only when IsStartRequired reports it is needed, and a failed
				// start makes the method return false.
				if (serverStarter.IsStartRequired() && !serverStarter.Start())
				{
					Logger.LogError("Unable to start SQL Server '" +
									serverName + "'");
					return false;
				}

				string databaseName = DataStorage.GetDatabaseName(userName, uniqueId);

				DbConnectionCheckResult dbConnectionCheckResult;
				bool dataStructureCreated;
				// The returned string is the connection string for the per-user database named
				// from the user name and unique id.
				connectionString = DataStorage.CheckDatabaseConnection(serverName, databaseName, databaseServerUserName, databaseServerPassword, true, false, out dataStructureCreated, out dbConnectionCheckResult);

				if (dbConnectionCheckResult != DbConnectionCheckResult.OperationSucceed)
				{
					Logger.LogError("CheckDatabaseConnection failed with '" + dbConnectionCheckResult + "' result");
					return false;
				}

				// A freshly created structure resets the two flags, so the database is populated
				// and synchronized again.
				if (dataStructureCreated)
				{
					ApplicationSettings.DatabaseStructureCreated = false;
					ApplicationSettings.Synchronized = false;
				}

				return true;
			}
			catch (Exception ex)
			{
				Logger.LogError("Unable to check SQL Server connection", ex);
				return false;
			}
		}

		private static string GetDatabaseServerName(out string userName, out string password)
		{
			var serverName = @".\" + "EWAYSQL";
			// The local EWAYSQL named instance is preferred when it is found, and is used with SQL
			// login credentials.
			if (SqlManager.SearchServers().Contains(serverName))
			{
				userName = "sa";
				password = "<sql-server-admin-password>";
				return serverName;
			}

			userName = null;
			password = null;

			// Falls back to the LocalDB instance of the same name and returns null credentials.
			return @"(localdb)\" + "EWAYSQL";
		}
	}
}
