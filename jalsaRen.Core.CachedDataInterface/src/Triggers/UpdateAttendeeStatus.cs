/*
 * Copies a meeting response stored as a relation onto the matching recipient of the Outlook
 * appointment. Execute accepts only relation types listed in ResponseStatuses. It loads the
 * Calendar item named by ItemGUID1 and continues only when the current user created it.
 * UpdateStatus then loads the Users item from ItemGUID2 and opens the appointment. Every recipient
 * whose e-mail belongs to that user and whose status differs gets the mapped status, and the
 * appointment is saved only if something changed.
 */
using System;
using System.Collections.Generic;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess.Interfaces;

using jalsaRen.Core.Triggers.Interfaces;
using jalsaRen.Core.Triggers.Configuration;
using Microsoft.Office.Interop.Outlook;

namespace jalsaRen.Core.CachedDataInterface.Triggers
{
	/// <summary>
	/// Updates FSM Calendar recipients statuses when FSM Relations items have been modified.
	/// </summary>
	class UpdateAttendeeStatus: TriggerActionBase
	{
		/// <summary>
		/// Keys are matched case-sensitively, so a differently cased relation type is reported as
		/// unknown.
		/// </summary>
		static readonly Dictionary<string, OlResponseStatus> ResponseStatuses = 
			new Dictionary<string, OlResponseStatus>
			{
				{ "MEETING_ACCEPTED", OlResponseStatus.olResponseAccepted },
				{ "MEETING_DECLINED", OlResponseStatus.olResponseDeclined },
				{ "MEETING_TENTATIVE", OlResponseStatus.olResponseTentative },
				{ "MEETING_NONE", OlResponseStatus.olResponseNone },
			};

		public UpdateAttendeeStatus(TriggerDefinition triggerDefinition)
			: base(triggerDefinition)
		{}

		public override void Execute(CachedItemStore itemStore, IRemoteItemStore remoteStore, OutlookItem item, IOutlookApplication outlookApplication, Boolean? serverItem, OutlookItem oldItem)
		{
			var relationType = (string) item["RelationType"];

			// Non-meeting relations are ignored silently, while meeting types missing from the map
			// produce a warning.
			if (!relationType.StartsWith("MEETING_"))
				return;

			
			if (!ResponseStatuses.ContainsKey(relationType))
			{
				Logger.LogWarning(@"Cannot get response status for relation type '" + relationType + "'");
				return;
			}

			var meetingId = (Guid) item["ItemGUID1"];

			var meetingItem = itemStore.LoadItem(meetingId, "Calendar");
			if (meetingItem == null)
				return;

			// Only the meeting creator's client writes attendee statuses; for any other user the
			// trigger stops here.
			if ((Guid) meetingItem["CreatedByGUID"] != PermissionsManager.Create(itemStore).UserGuid)
				return;

			var userItemId = (Guid) item["ItemGUID2"];

			UpdateStatus(itemStore, outlookApplication, meetingId, userItemId, relationType, ResponseStatuses[(string) item["RelationType"]]);
		}

		void UpdateStatus(CachedItemStore itemStore, IOutlookApplication outlookApplication, Guid meetingGuid, Guid userGuid, string oldStatusRelationType, OlResponseStatus newStatus)
		{
			var userItem = itemStore.LoadItem(userGuid, "Users");
			// A missing user throws, unlike a missing appointment below, which simply returns.
			if (userItem == null)
				throw new InvalidOperationException(String.Format("User with ItemId {0} has not been found in database", userGuid));

			using (var outlookAppointmentItem = outlookApplication.GetItemByDescription(OutlookAccess.OutlookItemDescriptor.Create(meetingGuid, "Calendar")) as OutlookAccess.AppointmentItem)
			{
				if (outlookAppointmentItem == null)
					return;

				foreach (var recipient in outlookAppointmentItem.Recipients)
				{
					if (jalsaRen.Core.GUI.Grid.Helpers.TaskItemHelper.IsUserEmail(userItem, recipient.Email, out _) && recipient.ResponseStatus != newStatus)
						outlookAppointmentItem.UpdateRecipientStatus(recipient.Email, newStatus);
				}
				
				if (outlookAppointmentItem.IsChanged)
					outlookAppointmentItem.Save();
			}
		}
	}
}
