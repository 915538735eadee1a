/*
 * Keeps a marketing item's workflow state and sent date in step with the campaign status reported
 * by the service. SetEmailCampaignStatus maps the service status to the guid of a named value in
 * the "EmailCampaignWorkflowStatus" enumeration and compares it with the item's current StateEn.
 * On a difference it reports the transition to the workflow manager. The item is saved only when
 * the state or the EmailCampaignEmailSent date differs, and the return value says whether a save
 * happened. Subclasses can replace how changes are written by overriding
 * SaveChangesIntoOutlookItem.
 */
using System;
using jalsaRen.Core.Api.Emailkampanecz.Models;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Workflow;

namespace jalsaRen.Core.Api.Emailkampanecz
{
	public class EmailCampaignWorkflowStatusSaverBase
	{
		protected readonly OutlookItem marketingItem;
		protected readonly ILocalItemStore itemStore;
		private readonly PermissionsManager permissionsManager;

		/// <summary>
		/// Only permissionsManager is null-checked; the item and store are used as given.
		/// </summary>
		public EmailCampaignWorkflowStatusSaverBase(OutlookItem marketingItem, ILocalItemStore itemStore, PermissionsManager permissionsManager)
		{
			this.marketingItem = marketingItem;
			this.itemStore = itemStore;
			this.permissionsManager =
				permissionsManager ?? throw new ArgumentNullException(nameof(permissionsManager));
		}

		public bool SetEmailCampaignStatus(Campaign campaignInfo, CampaignStatusInfo campaignStatusInfo)
		{
			// Throws NotImplementedException for a status without a mapping.
			var campaignStatusGuid = GetEmailCampaignWorkflowStatusEnumValueGuid(campaignStatusInfo.CampaignStatus);

			var currentState = marketingItem.GetGuid("StateEn");
			// Autoresponder campaigns have no single send date, so null is stored for them; other
			// campaigns use the service's CampaignSent.
			var scheduledDate = campaignStatusInfo.AutoResponder ? null : campaignInfo.CampaignSent;

			var needToSaveChanges = false;

			if (currentState != campaignStatusGuid)
			{
				// The transition is reported with both old and new state and the current user
				// guid, before anything is saved.
				BasicWorkflowManager.WorkflowStatusChanged(
					itemStore,
					marketingItem,
					permissionsManager.UserGuid,
					currentState,
					campaignStatusGuid);
				needToSaveChanges = true;
			}

			// A changed send date alone is enough to save, even when the state is the same.
			if (marketingItem.GetDateTime("EmailCampaignEmailSent") != scheduledDate)
			{
				needToSaveChanges = true;
			}

			if (needToSaveChanges)
			{
				SaveChangesIntoOutlookItem(campaignInfo, scheduledDate, campaignStatusGuid);
				return true;
			}

			return false;
		}

		protected virtual void SaveChangesIntoOutlookItem(
			Campaign campaignInfo,
			DateTime? emailCampaignEmailSent,
			Guid campaignStatusGuid)
		{
			// The date is written on every save, including null for autoresponders.
			marketingItem.SetDateTime("EmailCampaignEmailSent", emailCampaignEmailSent);

			// The raw value is read so a missing state passes as null into PrevStateEn.
			var oldEmailCampaignStatus = (Guid?)marketingItem["StateEn"];
			if (oldEmailCampaignStatus != campaignStatusGuid)
			{
				marketingItem.SetGuid("PrevStateEn", oldEmailCampaignStatus);
				marketingItem.SetGuid("StateEn", campaignStatusGuid);
			}

			itemStore.SaveItem(marketingItem);
		}

		protected Guid GetEmailCampaignWorkflowStatusEnumValueGuid(CampaignStatus campaignStatus)
		{
			// Values are looked up by display name, so these strings must match the stored names
			// exactly; for example WaitingForSent maps to "Waiting for send".
			var em = new EnumerationsManager(itemStore, true, null);
			EnumValueItem item;

			switch (campaignStatus)
			{
				case CampaignStatus.Canceled:
					item = em.GetEnumValueItemByName("Canceled", "EmailCampaignWorkflowStatus");
					break;
				case CampaignStatus.Created:
					item = em.GetEnumValueItemByName("Created", "EmailCampaignWorkflowStatus");
					break;
				case CampaignStatus.NotEnoughCredits:
					item = em.GetEnumValueItemByName("Not enough credits", "EmailCampaignWorkflowStatus");
					break;
				case CampaignStatus.Sending:
					item = em.GetEnumValueItemByName("Sending", "EmailCampaignWorkflowStatus");
					break;
				case CampaignStatus.Sent:
					item = em.GetEnumValueItemByName("Sent", "EmailCampaignWorkflowStatus");
					break;
				case CampaignStatus.WaitingForSent:
					item = em.GetEnumValueItemByName("Waiting for send", "EmailCampaignWorkflowStatus");
					break;
				default:
					throw new NotImplementedException("Unknown CampaignStatus");
			}

			return item.ItemGuid;
		}
	}
}
