/*
 * Base for triggers that save items of one folder, chosen by FolderName in a subclass, back to
 * Outlook. This happens when such an item changes, when one of its relations changes, or when a
 * journal entry related to it changes. Execute resolves the affected item guids by folder, and
 * both UpdateItem overloads end in SaveToOutlook. The save happens only when a subclass enables
 * automatic sync or sync on start. Any other folder makes Execute throw.
 */
namespace jalsaRen.Core.CachedDataInterface.Triggers
{
  using System;

  using jalsaRen.Core.Data;
  using jalsaRen.Core.Extensions;
  using jalsaRen.Core.Interfaces;
  using jalsaRen.Core.OutlookAccess;
  using jalsaRen.Core.OutlookAccess.Interfaces;
  using jalsaRen.Core.Triggers.Configuration;


  public abstract partial class JournalNoteUpdaterBase<T> : TriggerActionBase
    where T : ItemBase
  {
    /// <summary>
    /// The folder whose items are saved to Outlook, for example "Tasks".
    /// </summary>
    protected abstract string FolderName { get; }

    /// <summary>
    /// Together with IsSynchronizeOnStartEnabled, this decides whether UpdateItem saves at all;
    /// either flag being true is enough.
    /// </summary>
    protected abstract bool IsAutomaticSynchronizationEnabled { get; }

    protected abstract bool IsSynchronizeOnStartEnabled { get; }

    public JournalNoteUpdaterBase(TriggerDefinition triggerDefinition) 
      : base(triggerDefinition)
    {
    }

    public override void Execute(
      CachedItemStore itemStore, 
      IRemoteItemStore remoteStore, 
      OutlookItem item, 
      IOutlookApplication outlookApplication, 
      bool? serverItem,
      OutlookItem oldItem)
    {
      // An item from the target folder itself is saved directly, with no lookup.
      if (item.FolderName == this.FolderName)
      {
        this.UpdateItem(itemStore, outlookApplication, item, serverItem);
        return;
      }

      Guid[] journalItems;
      switch (item.FolderName)
      {
        case "Relations":
          // For a relation, the ItemGUID1 item is loaded from the target folder. If nothing is
          // found, the load-by-guid overload skips it.
          this.UpdateItem(itemStore, outlookApplication, (Guid) item["ItemGUID1"], serverItem);
          return;
        case "Journal":
          // Collects every target-folder item related to the journal entry in any direction.
          journalItems = new jalsaRen.Core.Data.RelationsManager(itemStore).GetAnyRelatedItemIdentifiers(item.ItemGuid, this.FolderName, null);
          // A journal entry with no related items in the target folder has nothing to refresh.
          if (journalItems.IsEmpty<Guid>())
          {
            return;
          }

          break;
        default:
          // Only the target folder, Relations and Journal are expected; anything else throws.
          throw new InvalidOperationException();
      }

      // Each related item is saved separately, so a journal linked to three tasks causes three
      // saves.
      journalItems.ForEach(itemIdentifier => this.UpdateItem(itemStore, outlookApplication, itemIdentifier, serverItem));
    }

    private void UpdateItem(
      IUserLicenseLocalItemStore itemStore,
      IOutlookApplication outlookApplication,
      Guid itemGuid,
      bool? serverItem)
    {
      // A guid with no item in the target folder is skipped silently.
      var item = itemStore.LoadItem(itemGuid, this.FolderName);
      if (item == null)
      {
        return;
      }

      this.UpdateItem(itemStore, outlookApplication, item, serverItem);
    }

    // The item is saved to Outlook again, which rewrites its note with the related journals.
    private void UpdateItem(IUserLicenseLocalItemStore itemStore, IOutlookApplication outlookApplication, OutlookItem item, bool? serverItem)
    {
      // The cast holds for calls from Execute, which always passes a CachedItemStore.
      if (this.IsAutomaticSynchronizationEnabled || this.IsSynchronizeOnStartEnabled)
        ((CachedItemStore) itemStore).SaveToOutlook(item, outlookApplication, serverItem, null);
    }
  }
}
