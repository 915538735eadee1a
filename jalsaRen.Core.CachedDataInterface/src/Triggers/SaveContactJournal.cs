/*
 * Adapts the generic journal-note updater to Outlook contacts by supplying, through overrides of
 * JournalNoteUpdaterBase, the Contacts folder name and the ApplicationSettings switches for full
 * automatic synchronization and contacts synchronization on start.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.OutlookAccess;

using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Xml.SynchronizationSettings;
using jalsaRen.Core.Triggers.Configuration;
using jalsaRen.Core.OutlookAccess.Interfaces;

namespace jalsaRen.Core.CachedDataInterface.Triggers
{
	public class SaveContactJournal : JournalNoteUpdaterBase<ContactItem>
	{
		public SaveContactJournal(TriggerDefinition triggerDefinition)
			: base(triggerDefinition)
		{ }

		protected override string FolderName
		{
			get { return "Contacts"; }
		}

		protected override bool IsAutomaticSynchronizationEnabled
		{
			get { return ApplicationSettings.IsFullAutomaticSynchronizationAllowed; }
		}

		protected override bool IsSynchronizeOnStartEnabled
		{
			get { return ApplicationSettings.SynchronizeContactsOnStart; }
		}
	}
}
