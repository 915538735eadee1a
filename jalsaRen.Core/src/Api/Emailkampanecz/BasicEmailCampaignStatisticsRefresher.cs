/*
 * Refreshes e-mail campaign statistics for a list of marketing items. For each item it fetches
 * campaign info and status from the service and writes that status onto the item through an
 * overridable workflow status saver. It then checks whether the service reports activity newer
 * than the item's last download. If the status allows it, it downloads per-contact and campaign
 * statistics, writes them as responses and marketing statistics (inside a transaction by default),
 * and updates the item's download counter and time. Refresh returns true when any item produced
 * new records. Overridable handlers decide the result when an exception stops the loop.
 */
using System;
using System.Collections.Generic;
using System.Net;
using jalsaRen.Core.Api.Emailkampanecz.Models;
using jalsaRen.Core.Data;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Workflow;

namespace jalsaRen.Core.Api.Emailkampanecz
{
	public class BasicEmailCampaignStatisticsRefresher
	{
		/// <summary>
		/// Items are processed in list order by Refresh; both constructors fill it and nothing else
		/// adds to it.
		/// </summary>
		protected readonly List<OutlookItem> marketingItems = new List<OutlookItem>();

		private PermissionsManager permissionsManager;

		/// <summary>
		/// Rejects null for all three arguments and copies the array into the list, so later
		/// changes to the caller's array are not seen here.
		/// </summary>
		public BasicEmailCampaignStatisticsRefresher(ILocalItemStore itemStore, PermissionsManager permissionsManager, OutlookItem[] marketingItems)
		{
			if (itemStore == null)
			{
				throw new ArgumentNullException("itemStore");
			}
			if (permissionsManager == null)
			{
				throw new ArgumentNullException("permissionsManager");
			}
			if (marketingItems == null)
			{
				throw new ArgumentNullException("marketingItems");
			}
			ItemStore = itemStore;
			this.permissionsManager = permissionsManager;
			this.marketingItems.AddRange(marketingItems);
		}

		/// <summary>
		/// Leaves permissionsManager null, so the PermissionsManager property creates it on first
		/// use from this IUserLicenseLocalItemStore.
		/// </summary>
		public BasicEmailCampaignStatisticsRefresher(IUserLicenseLocalItemStore itemStore, OutlookItem marketingItem)
		{
			if (itemStore == null)
			{
				throw new ArgumentNullException("itemStore");
			}
			if (marketingItem == null)
			{
				throw new ArgumentNullException("marketingItem");
			}
			// The hash is required up front because every later service call is keyed by it.
			if (marketingItem["EmailCampaignHash"] == null)
			{
				throw new NullReferenceException("Not specified EmailCampaignHash for marketing");
			}
			ItemStore = itemStore;
			marketingItems.Add(marketingItem);
		}

		protected ILocalItemStore ItemStore { get; }

		/// <summary>
		/// Subclasses return false to write statistics without wrapping them in a
		/// TransactionRepeater.
		/// </summary>
		protected virtual bool RunInTransaction => true;

		/// <summary>
		/// Lazily created and cached. The cast can only run when the field is null, which happens
		/// only with the second constructor, whose store already has this type.
		/// </summary>
		protected PermissionsManager PermissionsManager => permissionsManager ?? (permissionsManager = PermissionsManager.Create((IUserLicenseLocalItemStore)ItemStore));

		/// <summary>
		/// Subclasses return true to log each item whose statistics are downloaded.
		/// </summary>
		protected virtual bool WriteLogOnMarketingCampaignRefresh => false;

		/// <summary>
		/// Получает статус email рассылки
		/// </summary>
		/// <param name="campaignHash">Хэш-сумма email рассылки</param>
		/// <param name="campaign">Информация о кампании</param>
		/// <param name="campaignStatusInfo">Статус email рассылки</param>
		private void GetEmailCampaignInfo(string campaignHash, out Campaign campaign, out CampaignStatusInfo campaignStatusInfo)
		{
			Logger.LogDebug($"Getting e-mail campaign '{campaignHash}' info");
			// Settings and connector are rebuilt on every call, so account and API hash changes
			// take effect on the next item. Both requests go to the production server.
			var globalSettingsManager = new GlobalSettingsManager(ItemStore, null);

			var campaconn = new EmailCampaignConnector(
				globalSettingsManager.EmailCampaignAccount,
				globalSettingsManager.ApiEmailCampaignHash,
				ApiServer.Production);

			campaign = campaconn.GetCampaignInfo(campaignHash);
			campaignStatusInfo = campaconn.GetEmailCampaignStatus(campaignHash);
		}

		/// <summary>
		/// Обновление статистики по разосланным кампаниям
		/// (просматривание писем, кликание по прилагаемым ссылкам и т.д.)
		/// </summary>
		public virtual bool Refresh()
		{
			try
			{
				var hasRefreshed = false;
				foreach (var marketingItem in marketingItems)
				{
					bool isChanged;
					Campaign campaignInfo;
					// Returns null when the service rejects the item's hash; such items are
					// skipped.
					var campaignStatusInfo = CheckCampaignStatus(marketingItem, out isChanged, out campaignInfo);
					if (campaignStatusInfo != null)
					{
						if (isChanged)
						{
							// Created, Canceled and NotEnoughCredits never download statistics.
							// Sending downloads only once the scheduled start time has passed:
							// with start 12:00 and now 11:30 the item is skipped. WaitingForSent
							// downloads only for autoresponder campaigns. Sent and any other
							// status fall through to the download.
							switch (campaignStatusInfo.CampaignStatus)
							{
								case CampaignStatus.Created:
								case CampaignStatus.Canceled:
								case CampaignStatus.NotEnoughCredits:
									continue;

								case CampaignStatus.Sending:
									if (campaignInfo.CampaignIqDateTimeFrom == null)
										continue; //такого вообще никогда не должно быть, но пусть проверка будет
									if (campaignInfo.CampaignIqDateTimeFrom.Value > DateTime.Now)
										continue; //время начала еще не наступило
									break;

								case CampaignStatus.WaitingForSent:
									if (!campaignStatusInfo.AutoResponder)
										continue;
									break;
							}

							bool refrreshResult;
							RefreshMarketingCampaign(marketingItem.ItemGuid, marketingItem.GetString("EmailCampaignHash"), out refrreshResult);
							// OR-ing keeps the result true once any item has created a record.
							hasRefreshed |= refrreshResult;
						}
					}
				}

				return hasRefreshed;
			}
			catch (WebException ex)
			{
				return OnWebException(ex);
			}
			catch (Exception ex)
			{
				return OnException(ex);
			}
		}

		/// <summary>
		/// Проверка статуса email рассылки
		/// </summary>
		/// <param name="marketingItem">Marketing-объект</param>
		/// <param name="isChanged">true, если кампания была обновлена в Email кампаниях</param>
		/// <param name="campaignInfo">Информация о кампании</param>
		/// <returns>Статус email рассылки</returns>
		private CampaignStatusInfo CheckCampaignStatus(OutlookItem marketingItem, out bool isChanged, out Campaign campaignInfo)
		{
			isChanged = false;
			campaignInfo = null;
			var emailCampaignHash = marketingItem.GetString("EmailCampaignHash");
			CampaignStatusInfo campaignStatus;
			try
			{
				// Two service calls are made: campaign info first, then status.
				GetEmailCampaignInfo(emailCampaignHash, out campaignInfo, out campaignStatus);
			}
			catch (EmailCampaignBadHashException)
			{
				// Subclasses react to a rejected hash here; the caller sees null and skips the
				// item.
				OnMarketingHashProblem(marketingItem);
				return null;
			}

			// The workflow status is written even when no new activity is found, so the item's
			// state follows the service on every refresh.
			OnCreateNewWorkflowStatusSaver(marketingItem).SetEmailCampaignStatus(campaignInfo, campaignStatus);

			// A missing LastActionDate counts as changed. Otherwise the stored download time
			// (MinValue if never set) is compared: last download 10:00 with last action 10:05
			// gives true, and with last action 9:50 gives false.
			isChanged =	!campaignStatus.LastActionDate.HasValue ||
				 marketingItem.GetDateTime("LastResponsesDownloadTime", DateTime.MinValue) < campaignStatus.LastActionDate;

			return
				campaignStatus;
		}

		/// <summary>
		/// Создает response-ответ
		/// </summary>
		/// <param name="emailCampaignHash">Хэш-сумма email рассылки</param>
		/// <param name="marketingGuid">Идентификатор marketing-объекта</param>
		protected virtual void CreateEmailCampaignStatisticsWorkItem(string emailCampaignHash, Guid marketingGuid, out bool isChanged)
		{
			bool isCampaignStatisticsChanged;

			// A statistics manager is created for each marketing item, bound to its guid.
			var statisticsManager = new BasicEmailCampaignStatisticsManager(ItemStore, PermissionsManager, marketingGuid);

			// Both downloads happen before the transaction starts, so no network I/O runs inside
			// it.
			var contacts = statisticsManager.GetContactsFromEmailCampaignStatistics(emailCampaignHash);
			var statistics = statisticsManager.GetEmailCampaignStatistics(emailCampaignHash);

			isChanged = false;
			// With no contacts, neither responses nor marketing statistics are written and
			// isChanged stays false.
			if (contacts.IsEmpty())
			{
				return;
			}

			if (RunInTransaction)
			{
				isCampaignStatisticsChanged = false;

				// An out parameter cannot be assigned inside a lambda, so a local captures the
				// result and is copied to isChanged afterwards.
				new TransactionRepeater(ItemStore)
					.RunInTransaction(() =>
					{
						CreateEmailCampaignStatisticsWorkItem(statisticsManager, contacts, statistics, out isCampaignStatisticsChanged);
						return true;
					}, false);

				isChanged = isCampaignStatisticsChanged;
				return;
			}

			CreateEmailCampaignStatisticsWorkItem(statisticsManager, contacts, statistics, out isChanged);
		}

		/// <summary>
		/// Creates one set of responses per contact, then the campaign-level statistics; the result
		/// is true if any of these calls reported a creation.
		/// </summary>
		private void CreateEmailCampaignStatisticsWorkItem(BasicEmailCampaignStatisticsManager statisticsManager, ContactStatistics[] contacts, EmailCampaignStatistics statistics, out bool isChanged)
		{
			isChanged = false;

			foreach (var contact in contacts)
			{
				bool icreated;
				statisticsManager.CreateContactEmailCampaignResponses(contact, out icreated);
				isChanged |= icreated;
			}

			bool created;

			statisticsManager.CreateMarketingStatistics(statistics, out created);
			isChanged |= created;
		}

		/// <summary>
		/// Subclasses can supply a saver with different persistence; the base saver needs
		/// PermissionsManager, which may trigger its lazy creation.
		/// </summary>
		protected virtual EmailCampaignWorkflowStatusSaverBase OnCreateNewWorkflowStatusSaver(OutlookItem marketingItem)
		{
			return new EmailCampaignWorkflowStatusSaverBase(marketingItem, ItemStore, PermissionsManager);
		}

		private void RefreshMarketingCampaign(Guid marketingItemGuid, string emailHash, out bool isChanged)
		{
			if (WriteLogOnMarketingCampaignRefresh)
			{
				Logger.LogDebug(
					$"Downloading campaign statistics for marketing item ItemGuid = '{marketingItemGuid}'.");
			}

			CreateEmailCampaignStatisticsWorkItem(emailHash, marketingItemGuid, out isChanged);

			// Runs after the statistics step, whether or not anything was created, so every
			// downloaded item advances its last download time.
			StoreLastDownloadTime(marketingItemGuid);
		}

		private void StoreLastDownloadTime(Guid marketingGuid)
		{
			// The item is reloaded from the store by guid rather than taken from marketingItems,
			// so the instance in the list keeps its old download time.
			var marketing = ItemStore.LoadItem(marketingGuid, "Marketing");
			// Missing count starts at 0, so the first download stores 1.
			marketing.SetInteger("ResponsesDownloadCount", marketing.GetInteger("ResponsesDownloadCount", 0) + 1);
			marketing.SetDateTime("LastResponsesDownloadTime", DateTime.Now);
			ItemStore.SaveItem(marketing);
		}

		/// <summary>
		/// The returned value becomes Refresh's result; the base version logs and reports false.
		/// </summary>
		protected virtual bool OnWebException(WebException ex)
		{
			Logger.LogError("Connection to Emailkampane.cz not established", ex);
			return false;
		}

		/// <summary>
		/// Handles any exception other than WebException, including NotImplementedException from an
		/// unmapped campaign status.
		/// </summary>
		protected virtual bool OnException(Exception ex)
		{
			Logger.LogError("Creating of responses failed", ex);
			return false;
		}

		/// <summary>
		/// Срабатывает при проблемах с hash-суммой email рассылки.
		/// </summary>
		protected virtual void OnMarketingHashProblem(OutlookItem marketingItem)
		{
		}
	}
}
