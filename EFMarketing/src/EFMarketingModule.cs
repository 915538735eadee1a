/*
 * Registers the Marketing module with the host and supplies its metadata, form, relation grids,
 * item detail layouts and item-copy rules. It also answers named requests that arrive with a
 * Hashtable of parameters. GetSupportForFunctionality returns data: it copies a campaign's member
 * list, reads member contact data, and counts the campaigns related to a record.
 * ExecuteFunctionality runs actions: a Word mail merge, opening campaign statistics, and
 * refreshing statistics. Showing statistics follows one chain: check that the email campaign
 * account is active, read the campaign hash from the Marketing item, resolve it through the API
 * connector to a statistics URL, and open that URL in a dialog.
 */
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Data.BusinessObjects;
using jalsaRen.Core.GUI.Modules;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using jalsaRen.Core;
using jalsaRen.Core.Data;
using jalsaRen.Core.jalsaRenWS;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Modules.Interfaces;
using jalsaRen.Core.WebService;
using jalsaRen.Core.Xml.Base;
using jalsaRen.Core.Xml.TableDefinition;
using Emailkampanecz = EFMarketing.Emailkampanecz;
using jalsaRen.Core.GUI.Grid;
using EFMarketing.Controls.Grids;
using jalsaRen.Core.Api.Emailkampanecz;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Api.Emailkampanecz.Models;
using jalsaRen.Core.GUI.Dialogs;
using System.Net;
using System.Reflection;
using jalsaRen.Core.Resources;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.Extensions;
using EFMarketing.Layout;
using ItemDetailContainerBase = jalsaRen.Core.GUI.Base.ItemDetailContainerBase;
using EFMarketing.Helpers;
using RelationItem = jalsaRen.Core.Xml.Base.RelationItem;
using Design = jalsaRen.Core.GUI.Common.Design;

namespace EFMarketing
{
	public class EFMarketingModule : FormModuleBase, IFormModule, IModule
	{
		/// <summary>
		/// The module reads its table layout from Marketing.xml and declares MarketingList, the
		/// table of campaign members, as its related module.
		/// </summary>
		protected override ModuleInformation CreateModuleInformation()
		{
			ModuleInformation result = new ModuleInformation();
			result.Folder = "Marketing";
			result.Name = "EFMarketing";
			result.TableDefinitionFileName = "Marketing.xml";
			result.RelatedModules = new string[]
			{
				"MarketingList"
			};
			result.HelpUrlShortCode = "9UtG8";
			return result;
		}

		/// <summary>
		/// Returns null for any name it does not handle. For GetRelatedRecordsCount the parameters
		/// must hold a ParentOutlookForm that implements IRelationGridParent and a TableView.
		/// </summary>
		public object GetSupportForFunctionality(string name, Hashtable parameters)
		{
			switch (name)
			{
				case "ItemCopy":
					return ItemCopy(parameters);
				case "GetContactInformation":
					return GetContactInformation(parameters);
				case "GetRelatedRecordsCount":
					// The count covers Marketing items tied to the parent record either as a
					// MarketingList participant or through the Relations table.
					IRelationGridParent parentForm = parameters["ParentOutlookForm"] as IRelationGridParent;
					TableView tableView = parameters["TableView"] as TableView;
					MarketingGridDataProvider dataProvider = new MarketingGridDataProvider(parentForm.ItemStore, tableView);
					return dataProvider.GetCountMarketingRelatedItems(new ItemIdentificator(parentForm.ItemGuid, parentForm.FolderName));
			}
			return null;
		}

		/// <summary>
		/// Returns false only for an unknown name, so the caller can tell that the request was not
		/// handled.
		/// </summary>
		public bool ExecuteFunctionality(string name, Hashtable parameters)
		{
			switch (name)
			{
				case "MergeMails":
					{
						string databasePath = parameters["DatabasePath"] as string;
						string tableName = parameters["TableName"] as string;

						return WordMailMergeHelper.MergeEmails(databasePath, tableName);
					}
				case "ShowEmailCampaignStatistics":
					{
						var itemIdentificators = parameters["SelectedItemsIdentifiers"] as ItemIdentificator[];

						// Both the selected identifiers and the item store are required. The
						// result of each ShowCampaignStatistics call is ignored, so this case
						// returns true even when some statistics could not be shown.
						if (itemIdentificators == null || (parameters["ItemStore"] as IUserLicenseLocalItemStore) is null)
							throw new InvalidOperationException("Functionality ShowEmailCampaignStatistics requires parameters which was not provided.");

						var itemStore = parameters["ItemStore"] as IUserLicenseLocalItemStore;
						foreach (ItemIdentificator itemIdentificator in itemIdentificators)
						{
							ShowCampaignStatistics(itemStore, itemIdentificator);
						}
						return true;
					}
				case "RefreshStatistics":
					{
						Guid[] marketingGuids = parameters["ItemGuids"] as Guid[];

						// Missing parameters are treated as nothing to refresh, not as an error.
						if (marketingGuids == null || (parameters["ItemStore"] as IUserLicenseLocalItemStore) is null)
							return true;
						IUserLicenseLocalItemStore itemStore = parameters["ItemStore"] as IUserLicenseLocalItemStore;					
						// Only campaigns that already carry an EmailCampaignHash come back from
						// this call, so the refresher gets only campaigns that have been sent to
						// the service.
						IEnumerable<OutlookItem> loadedMarketingItems = LoadEmailCampaignMarketingItems(itemStore, marketingGuids);
						if (loadedMarketingItems.IsEmpty())
							return true;
						new Emailkampanecz.EmailCampaignStatisticsRefresher(itemStore, loadedMarketingItems.ToArray()).Refresh();
						return true;
					}
			}
			return false;
		}
		
		/// <summary>
		/// This is an iterator, so each Marketing item is loaded from the database only when the
		/// sequence is enumerated. Items with an empty hash are skipped.
		/// </summary>
		private IEnumerable<OutlookItem> LoadEmailCampaignMarketingItems(IUserLicenseLocalItemStore itemStore, Guid[] marketingGuids)
		{
			foreach (Guid marketingGuid in marketingGuids)
			{		
				MarketingBusinessObject marketingItem = new MarketingBusinessObject(marketingGuid, itemStore);
				marketingItem.LoadFromDatabaseAndInitialize();
				
				if (string.IsNullOrEmpty(marketingItem.GetString("EmailCampaignHash"))) continue;				
				yield return marketingItem;
			}
		}

		public OutlookForm CreateForm(IUserLicenseLocalItemStore itemStore, IFormManager formManager, Hashtable parameters = null, Guid? itemGuid = null, bool isPrintOnly = false)
		{
			return new EFMarketingForm(itemStore, formManager, parameters, itemGuid, isPrintOnly);
		}

		/// <summary>
		/// When the parent is a Companies, Contacts or Leads record, the module uses a grid that
		/// knows the parent's folder, so it can match that record in the right participant column.
		/// Other parents get the default grid.
		/// </summary>
		protected override jalsaRenRelationDataGrid CreateRelationGridInternal(IDataItemDetailForm parentForm, RelationItem relationItem, TableView tableView)
		{
			switch (parentForm.FolderName)
			{
				case "Companies":
				case "Contacts":
				case "Leads":
					return new MarketingRelationDataGrid(parentForm.FolderName);
				default:
					return base.CreateRelationGridInternal(parentForm, relationItem, tableView);
			}
		}

		protected override string CopyItemRulesResourceName
		{
			get
			{
				return "EFMarketing.CopyItemRules.xml";
			}
		}

		protected override ItemDetailContainerBase ClassicItemDetailLayoutLayer
		{
			get
			{
				return new ClassicItemDetailContainer();
			}
		}

		protected override ItemDetailContainerBase ModernItemDetailLayoutLayer
		{
			get
			{
				return new ModernItemDetailContainer();
			}
		}

		/// <summary>
		/// Returns false when the account check fails or the account is inactive, when the item has
		/// no hash, or when the API call fails. Returns true only after the dialog is shown. The
		/// identifier may be a loaded data item or just an identifier, and GetEmailCampaignHash
		/// handles both. The check passes false for tryCreateNewAccount, so no account is ever
		/// created on this path.
		/// </summary>
		internal static bool ShowCampaignStatistics(IUserLicenseLocalItemStore itemStore, IItemIdentificator campaignDataItemOrItemIdentificator, GlobalSettingsManager globalSettingsManager = null, IWin32Window parent = null)
		{
			globalSettingsManager ??= new GlobalSettingsManager(itemStore);

			string emailCampaignAccount = globalSettingsManager.EmailCampaignAccount;
			string emailCampaignHash = globalSettingsManager.ApiEmailCampaignHash;

			// When the check itself fails, the user has already been shown a message inside it. An
			// inactive account simply ends the call.
			if (!TryCheckIfEmailCampaignAccountIsActive(itemStore, false, out bool active, parent) || !active)
				return false;

			EmailCampaignConnector campaignConnector = new(emailCampaignAccount, emailCampaignHash, ApiServer.Production);
			string campaignHash = GetEmailCampaignHash(itemStore, campaignDataItemOrItemIdentificator);

			if (string.IsNullOrEmpty(campaignHash))
			{
				Logger.LogError(string.Format("Campaign statistics could not be shown. EmailCampaignHash is missing on Marketing with ItemGUID = '{0}'", campaignDataItemOrItemIdentificator.ItemGuid));
				return false;
			}

			string url;

			try
			{
				// The stored hash is turned into the campaign's numeric Id, and that Id is what
				// the statistics URL is built from.
				Campaign campaign = campaignConnector.GetCampaignInfo(campaignHash);
				url = campaignConnector.GetEmailCampaignStatisticsUrl(campaign.Id);
			}
			catch (EmailCampaignApiException e)
			{
				Logger.LogError("Error occurred during obtaining of campaign statistics.", e);
				Messages.Warn("MarketingHashProblem");
				return false;
			}

			// The dialog is shown non-modally, so this method returns while the dialog stays open.
			EmailCampaignWizardDialog.CreateDialog(itemStore, url).Show();
			return true;
		}

		/// <summary>
		/// A loaded data item is read directly. A bare identifier costs a one-column query on
		/// Marketing by ItemID.
		/// </summary>
		private static string GetEmailCampaignHash(IUserLicenseLocalItemStore itemStore, IItemIdentificator campaignDataItemOrItemIdentificator)
		{
			if (campaignDataItemOrItemIdentificator is IIndexableDataItem campaignDataItem)
				return campaignDataItem.GetString("EmailCampaignHash");

			DataSet dataSet = itemStore.SearchItemsIntoDataSet("ItemID = @ItemGUID", "Marketing",
				new DbQueryParameter[] { new DbQueryParameter("@ItemGUID", campaignDataItemOrItemIdentificator.ItemGuid) },
				null, new string[] { "EmailCampaignHash" });

			// Yields null when there is no data set, no row, or a value that is not a string, such
			// as a database null.
			return dataSet?.GetFirstRow()?[0] as string;
		}

		/// <summary>
		/// The return value says whether the check completed, and the out value says whether the
		/// account is active. For example, if tryCreateNewAccount is true and no account name is
		/// stored, account creation runs behind a wait panel, and the method returns true with the
		/// out value set to the creation result.
		/// </summary>
		internal static bool TryCheckIfEmailCampaignAccountIsActive(ILocalItemStore itemStore, bool tryCreateNewAccount, out bool isEmailCampaignAccountActive, IWin32Window parent = null)
		{
			try
			{
				isEmailCampaignAccountActive = IsEmailCampaignAccountActive(itemStore);

				if (isEmailCampaignAccountActive)
					return true;

				GlobalSettingsManager globalSettingsManager = new(itemStore);
				// An account that is stored but inactive is never replaced. The same result,
				// false, is returned when creation was not requested.
				if (!tryCreateNewAccount || !string.IsNullOrEmpty(globalSettingsManager.EmailCampaignAccount))
					return false;

				bool creationResult = false;
				// The lambda writes the captured local variable, so the creation result can be
				// read after the wait panel closes.
				Design.DisplayWaitPanel(
					() => { creationResult = CreateEmailCampaignAccount(itemStore, parent); },
					description: StaticCachedResourceStringManager.GetResourceString(Assembly.GetExecutingAssembly(), "PreparingForFirstUse")
				);
				isEmailCampaignAccountActive = creationResult;
				return true;
			}
			catch (WebException ex)
			{
				Logger.LogWarning("Unable to check if email campaign account is active", ex);
				Messages.Warn(parent, "NotEstablishedConnectionError");
				isEmailCampaignAccountActive = false;
				return false;
			}
			catch (Exception ex)
			{
				Logger.LogError("Unable to check if email campaign account is active", ex);
				Messages.Error(parent, "EmailCampaignError");
				isEmailCampaignAccountActive = false;
				return false;
			}
		}

		/// <summary>
		/// Logs each failure and rethrows it, so the caller decides which message the user sees.
		/// </summary>
		private static bool IsEmailCampaignAccountActive(ILocalItemStore itemStore)
		{
			EmailCampaignAccountProcessor processor = new(itemStore);
			try
			{
				return processor.IsCurrentAccountActive();
			}
			catch (WebException ex)
			{
				Logger.LogError("Connection to Emailkampane.cz not established", ex);
				throw;
			}
			catch (Exception ex)
			{
				Logger.LogError("Checking account on Emailkampane.cz failed", ex);
				throw;
			}
		}
		
		/// <summary>
		/// Asks the web service to create an account for the current user's email address and
		/// region. On success it stores the returned account and hash locally. A failed return code
		/// only logs and returns false. Exceptions show an error and also return false.
		/// </summary>
		private static bool CreateEmailCampaignAccount(ILocalItemStore itemStore, IWin32Window parent = null)
		{
			try
			{
				return AuthorizeDialogHelper.DoWithNewWebServiceConnection(connection =>
				{
					OutlookItem userItem = itemStore.LoadItem(itemStore.UserGuid, "Users");
					var response = connection.WebService.CreateEmailCampaignAccount(connection.SID, UsersHelper.GetMailFromUser(userItem), new RegionalSettings().RegionTwoLetterISO);

					if (response.ReturnCode != enReturnCode.rcSuccess)
					{
						Logger.LogError("Unable to create emailkampane.cz account: " + response.Description);
						return false;
					}

					itemStore.ExecuteProcedure("jalsaRenSPLocal_UpdateEmailCampaignAccount", response.Account, response.Hash);
					GlobalSettingsManager.ResetGlobalSettingsLastUpdate();

					return true;
				});
			}
			catch (Exception ex)
			{
				Logger.LogError("Unable to create new email campaign account", ex);
				Messages.Error(parent, "EmailCampaignAccountCreationFailed");
				return false;
			}
		}

		/// <summary>
		/// The four parameters are checked before use, and the method returns true on every path
		/// that does not throw. It copies the source campaign's MarketingList rows to the new
		/// campaign and then recounts the new campaign's TargetGroup.
		/// </summary>
		private bool ItemCopy(Hashtable parameters)
		{
			if (parameters == null)
				throw new ArgumentNullException("parameters");

			if (!parameters.Contains("ItemStore"))
				throw new ArgumentException("ItemStore not specified", "parameters");

			if (!parameters.Contains("OriginalItemId"))
				throw new ArgumentException("OriginalItemId not specified", "parameters");

			if (!parameters.Contains("NewItemId"))
				throw new ArgumentException("NewItemId not specified", "parameters");

			IUserLicenseLocalItemStore itemStore = parameters["ItemStore"] as IUserLicenseLocalItemStore;
			Guid sourceGuid = (Guid)parameters["OriginalItemId"];
			DbQueryParameter[] queryParameters = new DbQueryParameter("@MarketingGUID", sourceGuid).ConvertToArray();
			// Rows marked as removed are not copied.
			OutlookItem[] items = itemStore.SearchItems(String.Format("MarketingGUID = @MarketingGUID AND ItemState <> {0}", (int)ItemState.isRemoved), "MarketingList", queryParameters);

			// When there are no members, the user is not asked and nothing is copied.
			if (items.IsEmpty()) return true;

			if (Messages.Ask("ASK_MAKE_MARKETING_LIST_COPY") == DialogResult.No) return true;

			// target guid
			Guid destinationGuid = (Guid)parameters["NewItemId"];

			PermissionsManager permissionsManager = PermissionsManager.Create(itemStore);

			// Each copy is a new item in the same folder that points at the destination campaign,
			// stamped as created and changed by the current user.
			foreach (OutlookItem oi in items)
			{
				OutlookItem newContact = new OutlookItem(oi.FolderName);
				oi.CopyTo(newContact);
				newContact.SetGuid("MarketingGUID", destinationGuid);
				ItemManager.SetCreatedItemCompulsoryFields(newContact, permissionsManager.UserGuid, null);
				ItemManager.SetChangedItemCompulsoryFields(newContact, permissionsManager.UserGuid, null);
				itemStore.SaveItem(newContact);
			}

			// The destination campaign is reloaded so that its TargetGroup can be compared with
			// the copied rows.
			OutlookItem MarketingItem = itemStore.LoadItem(destinationGuid, "Marketing");

			RecalculateTargetGroup(itemStore, MarketingItem);

			return true;
		}

		/// <summary>
		/// Returns a DataSet of the campaign's members in address-block columns. Columns the table
		/// lacks are filled with empty strings. A null FirstName or LastName falls back to a part
		/// of the Contact value taken through dbo.GetContactName.
		/// </summary>
		private object GetContactInformation(Hashtable parameters)
		{
			ILocalItemStore itemStore = (ILocalItemStore)parameters["ItemStore"];
			Guid itemGuid = (Guid)parameters["ItemId"];

			//Kompenzace pro CONTACTS

			string sSQL = @"SELECT ItemID, '' AS Prefix, ISNULL(FirstName, dbo.GetContactName(Contact, 0)) AS FirstName, '' AS MiddleName, 
                    ISNULL(LastName, dbo.GetContactName(Contact, 1)) AS LastName, '' AS Suffix, Company AS CompanyName, 
                    AddressStreet, AddressPostalCode, AddressCity, '' AS AddressCountry
                FROM MarketingList
                WHERE MarketingGUID = @ItemGUID";
			return itemStore.SearchItemsIntoDataSet(sSQL, new DbQueryParameter("@ItemGUID", itemGuid).ConvertToArray());
		}

		/// <summary>
		/// A missing TargetGroup counts as 0, and the item is saved only when the number changes.
		/// For example, with a stored value of 5 and a count of 7, TargetGroup becomes 7 and the
		/// item is saved.
		/// </summary>
		private void RecalculateTargetGroup(ILocalItemStore itemStore, OutlookItem marketingItem)
		{
			int targetGroupCount = MarketingHelper.GetTargetGroupCount(marketingItem.ItemGuid, itemStore);
			int currentTargetGroup = marketingItem.GetInteger("TargetGroup", 0).Value;

			// Update current items only when differ
			if (targetGroupCount == currentTargetGroup) return;

			marketingItem.SetInteger("TargetGroup", targetGroupCount);
			itemStore.SaveItem(marketingItem);
		}
	}
}
