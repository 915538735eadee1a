/*
 * Picks the item manager for an Outlook item type. Task items get a TaskItemManager, the other
 * listed Outlook types get null, and any unlisted value throws ArgumentOutOfRangeException.
 */
using System;
using Microsoft.Office.Interop.Outlook;
using System.Runtime.InteropServices;
using Application = jalsaRen.Core.OutlookAccess.Application;

namespace dorveTra.ItemManagers
{
    [ComVisible(false)]
	public class ItemManagerFactory
	{
		public static ItemManagerBase CreateItemManager(Microsoft.Office.Interop.Outlook.OlItemType itemType, Application outlookApplication, OutlookWindowsManager windowManager)
		{
			switch (itemType)
			{
				case OlItemType.olTaskItem: return new TaskItemManager(outlookApplication, windowManager);
				case OlItemType.olMailItem:
				case OlItemType.olAppointmentItem:
				case OlItemType.olContactItem:
				case OlItemType.olJournalItem:
				case OlItemType.olNoteItem:
				case OlItemType.olPostItem:
				case OlItemType.olDistributionListItem:
					// Callers must handle a null result for these types.
					return null;
				default:
					throw new System.ArgumentOutOfRangeException("itemType");
			}
		}
	}


}
