/*
 * Turns calendar appointments into journal entries or work reports. Callers enter through
 * ConvertAppointmentsTo, with items read from the calendar, or through ConvertAppointments, with
 * stored items whose superior item is found through their task-parent relations. Both reach
 * ConvertAppointment, which dispatches on the target folder name. Each converter checks the start
 * date against a lower bound, clamps a multi-day appointment to its start day, builds a parameter
 * table with optional superior-item links and sends it as a CreateNewObject remote command. Only
 * WorkReports and Journal are handled; other folder names throw.
 */
using System;
using System.Windows.Forms;

using System.Collections;
using System.Collections.Generic;

using jalsaRen.Core;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Data;
using jalsaRen.Core.Constants;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Remoting;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.OutlookAccess.Interfaces;
using jalsaRen.Core.OutlookAccess.Extensions;

namespace jalsaRen.Core.OutlookStub.Helpers
{
	public class ConvertAppointmentHelper
	{
		/// <summary>
		/// Shared by every conversion and never null after construction; the code below casts it to
		/// ILocalItemStore or IItemStore as each helper requires.
		/// </summary>
		readonly IUserLicenseLocalItemStore itemStore = null;

		public ConvertAppointmentHelper(IUserLicenseLocalItemStore itemStore)
		{
			if (itemStore == null)
			{
				throw new ArgumentNullException("itemStore");
			}

			this.itemStore = itemStore;
		}

		/// <summary>
		/// Returns false without converting anything when the duplicate check finds an appointment
		/// already converted into folderName for the user; the check is skipped entirely when
		/// enableForNotImportedCalendarItems is true. Otherwise the result of
		/// ConvertOutlookAppointments is returned.
		/// </summary>
		public bool ConvertAppointmentsTo(string folderName, IEnumerable<IItemBase> appointments, bool enableForNotImportedCalendarItems)
		{
			if (!enableForNotImportedCalendarItems)
			{
				foreach (var appointment in appointments)
				{
					// Items without an ItemGuid are passed over by this check and go straight to
					// conversion.
					if (appointment.ItemGuid.HasValue)
					{
						// A new CalendarHelper and PermissionsManager are built for each
						// appointment, and the user guid scopes the lookup to that user's
						// converted items.
						if (new CalendarHelper(this.itemStore as ILocalItemStore).ExistsConvertedItem(folderName, appointment.ItemGuid.Value, PermissionsManager.Create(this.itemStore).UserGuid))
						{
							// One hit aborts the whole batch after the message, so appointments
							// that passed the check earlier are not converted either.
							MessageBoxHelper.Inform(this.GetUnableToConvertAppointmentsMessage(folderName), MessageBoxButtons.OK);
							return false;
						}
					}
				}
			}

			return ConvertOutlookAppointments(this.itemStore, folderName, appointments);
		}

		/// <summary>
		/// Only WorkReports and Journal have a message; any other folder name throws, so a new
		/// conversion target needs a resource key here as well as a case in ConvertAppointment.
		/// </summary>
		string GetUnableToConvertAppointmentsMessage(string folderName)
		{
			switch (folderName)
			{
				case LocalItemFolderNames.WorkReports: return CachedResourceManager.Instance.GetResourceString("WORKREPORT_FOR_CURRENT_CALENDAR_ALREADY_CREATED");
				case LocalItemFolderNames.Journal: return CachedResourceManager.Instance.GetResourceString("JOURNAL_FOR_CURRENT_CALENDAR_ALREADY_CREATED");
				default: throw new NotImplementedException("Not implemented message for " + folderName + " conversion.");
			}
		}

		/// <summary>
		/// Returns false if any item is not an IAppointmentItem, yet still converts the remaining
		/// appointments. The result does not show whether a conversion was skipped later for its
		/// date. objectType is the target folder name.
		/// </summary>
		bool ConvertOutlookAppointments(ILocalItemStore itemStore, string objectType, IEnumerable<IItemBase> appointments)
		{
			var appointmentsConverted = true;

			foreach (var item in appointments)
			{
				var outlookAppointment = item as IAppointmentItem;

				if (outlookAppointment == null)
				{
					appointmentsConverted = false;
					continue;
				}

				// Reuses the stored guid when there is one, which later lets Calendar_ORIGIN point
				// at the stored calendar item; otherwise a fresh Calendar OutlookItem is filled
				// from the appointment data.
				var appointment = item.ItemGuid.HasValue ? new OutlookItem(item.ItemGuid.Value, "Calendar") : new OutlookItem("Calendar");
				item.CopyDataIntoOutlookItem(appointment, itemStore);

				OutlookItem superiorItem = null;
				var superiorItemGuid = outlookAppointment.SuperiorItemGuid;
				var superiorFolderName = outlookAppointment.SuperiorFolderName;
				// Passed on as CalendarEntryID so the new object records which calendar entry it
				// came from.
				var calendarEntryId = item.EntryID;

				if (superiorItemGuid.HasValue)
				{
					superiorItem = new OutlookItem(superiorItemGuid.Value, superiorFolderName);
				}

				ConvertAppointment(appointment, objectType, superiorItem, calendarEntryId);
			}
			return appointmentsConverted;
		}

		/// <summary>
		/// Used for stored items; no entry ID is passed, so CalendarEntryID is null in each created
		/// object.
		/// </summary>
		public void ConvertAppointments(string objectType, OutlookItem[] appointments)
		{
			foreach (OutlookItem item in appointments)
			{
				OutlookItem superiorItem = null;

				OutlookItem[] relatedItems = new jalsaRen.Core.Data.RelationsManager(this.itemStore as IItemStore).GetRelationItems(item.ItemGuid, RelationTypes.TaskParent);

				// A superior item is taken only when exactly two TaskParent relations exist; with
				// any other count the item converts without one. The first entry is used unless
				// its ObjectTypeID2 names Calendar, in which case the second is used. For example,
				// [Calendar, Projects] gives index 1 and folder Projects.
				if (relatedItems.Length == 2)
				{
					int index = ObjectTypeItem.ObjectTypeName(this.itemStore as IItemStore, Convert.ToByte(relatedItems[0]["ObjectTypeID2"])) == "Calendar" ? 1 : 0;
					string folderName = ObjectTypeItem.ObjectTypeName(this.itemStore as IItemStore, Convert.ToByte(relatedItems[index]["ObjectTypeID2"]));
					superiorItem = new OutlookItem((Guid)relatedItems[index]["ItemGUID2"], folderName);
				}

				ConvertAppointment(item, objectType, superiorItem);
			}
		}

		/// <summary>
		/// The defaults let ConvertAppointments omit the entry ID and ConvertOutlookAppointments
		/// pass a null superior item.
		/// </summary>
		void ConvertAppointment(OutlookItem appointment, string folderName, OutlookItem superiorItem = null, string calendarEntryId = null)
		{
			switch (folderName)
			{
				case LocalItemFolderNames.WorkReports:
					this.ConvertCalendarToWorkReport(appointment, superiorItem, calendarEntryId);
					break;
				case LocalItemFolderNames.Journal:
					this.ConvertCalendarToJournal(appointment, superiorItem, calendarEntryId);
					break;
				default:
					throw new NotSupportedException($"Conversion from Calendar to {folderName} is not supported.");
			}
		}

		void ConvertCalendarToJournal(OutlookItem appointment, OutlookItem superiorItem = null, string calendarEntryId = null)
		{
			DateTime startDate = (DateTime)appointment["StartDate"];
			DateTime endDate = (DateTime)appointment["EndDate"];

			// An appointment starting before the journal's first acceptable date produces only a
			// warning. The method returns without creating anything, and the caller is not told.
			if (startDate < new JournalHelper(this.itemStore as IItemStore).GetFirstAcceptableDate())
			{
				MessageBoxHelper.Warn(CachedResourceManager.Instance.GetResourceString("CANNOT_CREATE_JOURNAL_FROM_OLD_CALENDAR"));
				return;
			}

			// Comparing Year as well as DayOfYear catches spans where the day numbers match in
			// different years. A multi-day appointment keeps its start but ends at 23:59 of the
			// start day, so 22:00 on one day to 01:00 the next becomes 22:00 to 23:59.
			if (startDate.DayOfYear != endDate.DayOfYear || startDate.Year != endDate.Year)
			{
				var newEndDate = new DateTime(startDate.Year, startDate.Month, startDate.Day);
				newEndDate = newEndDate.AddDays(1);
				endDate = newEndDate.AddMinutes(-1);
			}

			// The capacity matches these eight entries; Relations and Calendar_ORIGIN may be added
			// only when a superior item is present.
			Hashtable parameters = new Hashtable(8)
			{
				{ Strings.ItemId        , Guid.NewGuid().ToString() },
				{ Strings.FolderName    , LocalItemFolderNames.Journal },
				{ Strings.EventStart    , startDate },
				{ Strings.EventEnd      , endDate },
				{ Strings.FileAs        , appointment["FileAs"] },
				{ Strings.Note          , Library.GetNoteWithoutInternalText(appointment.GetString("Note")) },
				{ Strings.CalendarEntryID, calendarEntryId },
				{ Strings.Private       , Utility.GetIsPrivateBySensitivity(appointment) }
			};

			if (superiorItem != null)
			{
				// Adds the Relations key; Hashtable.Add throws on a duplicate key, so this must
				// run only once per table.
				this.CopyInformationsFromSuperiorItem(superiorItem.ItemGuid, superiorItem.FolderName, parameters);

				// Calendar_ORIGIN is set only for appointments stored under Calendar, and, because
				// of the nesting, only when there is a superior item.
				if ((this.itemStore as IItemStore).ItemExists(appointment.ItemGuid, "Calendar"))
				{
					parameters.Add("Calendar_ORIGIN", appointment.ItemGuid);
				}
			}

			RemoteObjectCaller.ExecuteCommand(RemoteCommands.CreateNewObject, parameters);
		}

		/// <summary>
		/// Derives the company and contact to link from the superior item's folder. A company links
		/// itself, a contact links itself plus its single related company, and projects and leads
		/// link their customer and contact person; other folders yield neither. A Relations array
		/// is always added, and it is empty when nothing applies.
		/// </summary>
		void CopyInformationsFromSuperiorItem(Guid superiorItemGuid, string superiorItemFolder, Hashtable parameters)
		{
			Guid? companyGuid = null, contactGuid = null;

			switch (superiorItemFolder)
			{
				case LocalItemFolderNames.Companies:
					companyGuid = superiorItemGuid;
					break;
				case LocalItemFolderNames.Contacts:
					contactGuid = superiorItemGuid;
					companyGuid = new jalsaRen.Core.Data.RelationsManager(this.itemStore as IItemStore).GetSingleRelatedItemGuid(superiorItemGuid, RelationTypes.Company, LocalItemFolderNames.Companies);
					break;
				case LocalItemFolderNames.Projects:
					var projectsHelper = new ProjectsHelper(this.itemStore as IItemStore);
					companyGuid = projectsHelper.GetCustomerGuid(superiorItemGuid);
					contactGuid = projectsHelper.GetContactPersonGuid(superiorItemGuid);
					break;
				case LocalItemFolderNames.Leads:
					var leadsHelper = new LeadsHelper(this.itemStore as IItemStore);
					companyGuid = leadsHelper.GetCustomerGuid(superiorItemGuid);
					contactGuid = leadsHelper.GetContactPersonGuid(superiorItemGuid);
					break;
			}

			var relations = new List<CopyItemRelationInfo>();

			// The superior item itself is linked only for folders that JournalHelper accepts as
			// superior folders, whatever the company and contact links are.
			if (new JournalHelper(this.itemStore as IItemStore).IsSuperiorItemFolder(superiorItemFolder))
			{
				relations.Add(new CopyItemRelationInfo(superiorItemGuid, superiorItemFolder, RelationTypes.SuperiorItem, false));
			}

			if (companyGuid.HasValue)
			{
				relations.Add(new CopyItemRelationInfo(companyGuid.Value, LocalItemFolderNames.Companies, RelationTypes.Company, false));
			}

			if (contactGuid.HasValue)
			{
				relations.Add(new CopyItemRelationInfo(contactGuid.Value, LocalItemFolderNames.Contacts, RelationTypes.Contact, false));
			}

			parameters.Add(Strings.Relations, relations.ToArray());
		}

		void ConvertCalendarToWorkReport(OutlookItem appointment, OutlookItem superiorItem = null, string calendarEntryId = null)
		{
			DateTime startDate = (DateTime)appointment["StartDate"];
			DateTime endDate = (DateTime)appointment["EndDate"];

			// Same early exit as the journal path, but using the work-report minimum start date.
			if (startDate < new WorkReportsHelper(this.itemStore).GetMinimumStartDate())
			{
				MessageBoxHelper.Warn(CachedResourceManager.Instance.GetResourceString("CANNOT_CREATE_WORKREPORT_FROM_OLD_CALENDAR"));
				return;
			}

			if (startDate.DayOfYear != endDate.DayOfYear || startDate.Year != endDate.Year)
			{
				var newEndDate = new DateTime(startDate.Year, startDate.Month, startDate.Day);
				newEndDate = newEndDate.AddDays(1);
				endDate = newEndDate.AddMinutes(-1);
			}

			// Unlike the journal table, ItemId holds a Guid here rather than a string, and Date
			// carries the start day at midnight alongside FromTime and ToTime.
			Hashtable parameters = new Hashtable(9)
			{
				{ Strings.ItemId        ,  Guid.NewGuid() },
				{ Strings.FolderName    , LocalItemFolderNames.WorkReports },
				{ Strings.Date          , startDate.Date },
				{ Strings.FromTime      , startDate },
				{ Strings.ToTime        , endDate },
				{ Strings.Subject       , appointment["FileAs"] },
				{ Strings.Note          , Library.GetNoteWithoutInternalText(appointment.GetString("Note")) },
				{ Strings.CalendarEntryID, calendarEntryId },
				{ Strings.Private       , Utility.GetIsPrivateBySensitivity(appointment) }
			};

			if (superiorItem != null)
			{
				string superiorFolder = superiorItem.FolderName;
				var workReportsHelper = new WorkReportsHelper(itemStore);

				// Companies and contacts resolve a project or lead through the
				// jalsaRenSPLocal_GetActiveProject procedure, and a null or DBNull result leaves
				// vw_ProjectLead unset. Folders that the helper accepts as superior folders supply
				// their own guid, and other folders set nothing.
				if (superiorFolder == LocalItemFolderNames.Companies || superiorFolder == LocalItemFolderNames.Contacts)
				{
					var lead = (this.itemStore as IItemStore).ExecuteScalar("jalsaRenSPLocal_GetActiveProject", superiorItem.ItemGuid);

					if (lead != DBNull.Value && lead != null)
					{
						parameters.Add("vw_ProjectLead", lead);
					}
				}
				else if (workReportsHelper.IsSuperiorItemFolder(superiorFolder))
				{
					parameters.Add("vw_ProjectLead", superiorItem.ItemGuid);
				}

				if ((this.itemStore as IItemStore).ItemExists(appointment.ItemGuid, "Calendar"))
				{
					parameters.Add("Calendar_ORIGIN", appointment.ItemGuid);
				}
			}

			RemoteObjectCaller.ExecuteCommand(RemoteCommands.CreateNewObject, parameters);
		}
	}
}
