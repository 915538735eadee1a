/*
 * Supports the import and mail-saving flow in three ways: it reports import counts to the user
 * through resource strings chosen by folder name and count, it checks module permissions and item
 * privacy, and it finds which CRM folder an email address belongs to. GetIncomingMailCandidates
 * and GetOutgoingMailCandidates build candidate folder lists. CheckEmailForRelationsCandidates
 * then searches those lists using SQL filters from GetCandidateFolderFilter. When complete email
 * tracking is forced, Companies, Contacts and Users are added whatever the caller's flags say.
 */
namespace jalsaRen.Core.OutlookStub
{
	using System;
	using System.Linq;
	using System.Reflection;
	using System.Windows.Forms;
	using System.Collections.Generic;
	using jalsaRen.Core.Extensions;

	using Core = jalsaRen.Core;
	using Data = jalsaRen.Core.Data;
	using GUI = jalsaRen.Core.GUI;
	using Helpers = jalsaRen.Core.Helpers;
	using Resources = jalsaRen.Core.Resources;

	public static class Utility
	{
		/// <summary>
		/// An item is private when its Outlook sensitivity is private.
		/// </summary>
		public static bool GetIsPrivateBySensitivity(this Data.OutlookItem item)
		{
			return item.GetInteger("Sensitivity") == (int)Microsoft.Office.Interop.Outlook.OlSensitivity.olPrivate;
		}

		public static bool CheckPermissions(Core.Interfaces.IUserLicenseLocalItemStore itemStore, Data.OutlookItem item, Data.Permissions.ModulePermission permission)
		{
			// A new permissions manager is created from the store on every call, so nothing is
			// cached between checks.
			return Data.PermissionsManager.Create(itemStore).RequestModulePermission(permission, item);
		}

		/// <summary>
		/// Shows the report.
		/// </summary>
		/// <param name="folder">Folder.</param>
		/// <param name="failed">Failed .</param>
		/// <param name="imported">Imported.</param>
		/// <param name="failedDuplicity">Failed duplicity.</param>
		/// <param name="additionalInfo">Additional info.</param>
		/// <returns>True - Yes False - No.</returns>
		public static bool ShowImportReportMessage(string folder, int failed, int imported, int failedDuplicity, string[] additionalInfo)
		{
			string result;

			// Duplicity failures and ordinary failures are summed here because the report shows a
			// single failure count.
			var failedAll = failed + failedDuplicity;

			// Only a clean run with at least one import asks a question. For example, imported=3
			// with no failures uses the key folder+"ImportSuccessReport_Co24" and returns true
			// only on Yes. Zero imported with zero failures falls through to the
			// ImportFailedReport text with a count of 0.
			if (failed == 0 && failedDuplicity == 0 && imported > 0)
			{
				var resourceMsg = GetImportSuccessResourceKey(imported);

				// The resource key is the folder name followed by the suffix, and {0} in the
				// resource receives the imported count.
				if (GUI.Common.MessageBoxHelper.Ask(string.Format(Resources.StaticCachedResourceStringManager.GetResourceString(Assembly.GetExecutingAssembly(), folder + resourceMsg), imported), MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes)
				{
					return true;
				}

				return false;
			}

			result = string.Empty;
			if (imported > 0)
			{
				result = string.Format(Resources.StaticCachedResourceStringManager.GetResourceString(Assembly.GetExecutingAssembly(), folder + "ImportReport"), imported, failedAll);
			}
			else
			{
				result = string.Format(Resources.StaticCachedResourceStringManager.GetResourceString(Assembly.GetExecutingAssembly(), folder + "ImportFailedReport"), failedAll);
			}

			// This reads additionalInfo.Length, so a null array throws here. An empty array adds
			// nothing to the message.
			if (additionalInfo.Length != 0)
			{
				// If there were no items that failed due to duplicity, just warn user about that.
				// Otherwise, show the inform message about failed items.
				if (failedDuplicity > 0 && failed == 0)
				{
					result += " " + Resources.StaticCachedResourceStringManager.GetResourceString(Assembly.GetExecutingAssembly(), "ImportSuccessWithDuplicities");
				}
				else
				{
					result += " " + Resources.StaticCachedResourceStringManager.GetResourceString(Assembly.GetExecutingAssembly(), "ImportFailed");
				}

				var failedItems = string.Empty;
				foreach (var item in additionalInfo)
				{
					// Each entry goes on its own tab-indented line after the summary sentence.
					failedItems += Environment.NewLine + "\t" + item;
				}

				result += " " + failedItems;
			}

			// Every path other than the clean-success question ends here and returns false.
			GUI.Common.MessageBoxHelper.Inform(result, MessageBoxButtons.OK);
			return false;
		}

		private static string GetImportSuccessResourceKey(int imported)
		{
			string resourceMsg = string.Empty;
			
			// The buckets are 1 → Co1, 2 to 4 → Co24, and anything larger → Co5. The only caller
			// passes imported > 0.
			if (imported == 1)
			{
				resourceMsg = "ImportSuccessReport_Co1";
			}
			else if (imported <= 4)
			{
				resourceMsg = "ImportSuccessReport_Co24";
			}
			else
			{
				resourceMsg = "ImportSuccessReport_Co5";
			}

			return resourceMsg;
		}

		public static CandidateFolderInfo[] GetIncomingMailCandidates(Core.Interfaces.IUserLicenseLocalItemStore itemStore, bool saveCompanies, bool saveContacts, bool saveUsers, bool useFilterString)
		{
			var result = new List<CandidateFolderInfo>();

			var isCompleteEmailsTrackingForced = Core.Helpers.EmailsTrackingHelper.IsEmailTrackingForced(itemStore);
			if (saveCompanies || isCompleteEmailsTrackingForced)
			{
				// The filter string is dropped when tracking is forced or useFilterString is
				// false, so forced tracking ignores the configured per-folder filters.
				result.Add(new CandidateFolderInfo("Companies", isCompleteEmailsTrackingForced || !useFilterString ? null : Core.ApplicationSettings.SavingIncomingMailsFromCompaniesFilterString));
			}

			if (saveContacts || isCompleteEmailsTrackingForced)
			{
				result.Add(new CandidateFolderInfo("Contacts", isCompleteEmailsTrackingForced || !useFilterString ? null : Core.ApplicationSettings.SavingIncomingMailsFromContactsFilterString));
			}

			if (saveUsers || isCompleteEmailsTrackingForced)
			{
				result.Add(new CandidateFolderInfo("Users", isCompleteEmailsTrackingForced || !useFilterString ? null : Core.ApplicationSettings.SavingIncomingMailsFromUsersFilterString));
			}

			return result.ToArray();
		}

		public static CandidateFolderInfo[] GetOutgoingMailCandidates(Core.Interfaces.IUserLicenseLocalItemStore itemStore, bool saveCompanies, bool saveContacts, bool saveUsers, bool addLeadsToContacts)
		{
			var result = new List<CandidateFolderInfo>();

			var isCompleteEmailsTrackingForced = Core.Helpers.EmailsTrackingHelper.IsEmailTrackingForced(itemStore);
			if (saveCompanies || isCompleteEmailsTrackingForced)
			{
				// Outgoing candidates never carry a filter string. Leads can only be added
				// together with Contacts.
				result.Add(new CandidateFolderInfo("Companies", null));
			}

			if (saveContacts || isCompleteEmailsTrackingForced)
			{
				result.Add(new CandidateFolderInfo("Contacts", null));
				if (addLeadsToContacts)
				{
					result.Add(new CandidateFolderInfo("Leads", null));
				}
			}

			if (saveUsers || isCompleteEmailsTrackingForced)
			{
				result.Add(new CandidateFolderInfo("Users", null));
			}

			return result.ToArray();
		}

		/// <summary>
		/// Check if the user knows the given email address aand returns the first known candidate folder.
		/// </summary>
		public static bool CheckEmailForRelationsCandidates(string[] addresses, CandidateFolderInfo[] candidateFolders, Core.Interfaces.IUserLicenseLocalItemStore itemStore, out string firstCandidateFolder)
		{
			// The out value stays null on every false return.
			firstCandidateFolder = null;

			if (addresses.IsEmpty())
			{
				return false;
			}

			if (candidateFolders.IsEmpty())
			{
				return false;
			}

			// Addresses form the outer loop, then folders, then columns, and the first hit
			// returns. This means the order of candidateFolders decides which folder is reported
			// when an address exists in several.
			foreach (var email in addresses)
			{
				foreach (var candidateFolder in candidateFolders)
				{
					var folder = candidateFolder.FolderName;
					// Folders with no entry in FOLDER_EMAIL_COLUMNS are skipped without being
					// queried.
					var checkedColumns = Data.Helpers.EmailsHelper.FOLDER_EMAIL_COLUMNS.ContainsKey(folder) ? Data.Helpers.EmailsHelper.FOLDER_EMAIL_COLUMNS[folder] : null;
					if (checkedColumns != null)
					{
						foreach (var column in checkedColumns)
						{
							var filter = GetCandidateFolderFilter(candidateFolder, column, email, itemStore);
							if (itemStore.CountItems(filter, folder) > 0)
							{
								firstCandidateFolder = folder;
								return true;
							}
						}
					}
				}
			}

			return false;
		}

		private static string GetCandidateFolderFilter(CandidateFolderInfo candidateFolder, string emailColumnName, string email, Core.Interfaces.IUserLicenseLocalItemStore itemStore)
		{
			var candidateFilter = $"([{emailColumnName}] = N'{Core.Utility.EscapeStringForSQLQuery(email)}' AND ItemState <> {3})";

			var candidateFolderFilterForSql = candidateFolder.GetSqlFilter(itemStore);
			// The folder's own filter is wrapped in parentheses so that any OR inside it cannot
			// widen the email match.
			if (!string.IsNullOrEmpty(candidateFolderFilterForSql))
			{
				candidateFilter += " AND (" + candidateFolderFilterForSql + ")";
			}

			return candidateFilter;
		}
	}
}
