/*
 * Stamps the layouts' last-update setting with the current local time in ticks and clears the
 * layouts cache. No argument is read.
 */
using System;
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess.Interfaces;
using jalsaRen.Core.Triggers.Configuration;

namespace jalsaRen.Core.CachedDataInterface.Triggers
{
  internal class UpdateLayoutsLastChange : TriggerActionBase
  {
    public UpdateLayoutsLastChange(TriggerDefinition triggerDefinition) 
      : base(triggerDefinition)
    {
    }

    public override void Execute(CachedItemStore itemStore, IRemoteItemStore remoteStore, OutlookItem item,
      IOutlookApplication outlookApplication, bool? serverItem, OutlookItem oldItem)
    {
      ApplicationSettings.LayoutsLastUpdate = DateTime.Now.Ticks;
      // Clearing the cache makes later layout reads load current data instead of the old copy.
      LayoutsManager.ClearLayoutsCache();
    }
  }
}
