/*
 * Stamps the reports' last-update setting with the current local time in ticks and clears the
 * reports cache. No argument is read.
 */
namespace jalsaRen.Core.CachedDataInterface.Triggers
{
  using System;

  using jalsaRen.Core.Data;
  using jalsaRen.Core.Interfaces;
  using jalsaRen.Core.OutlookAccess.Interfaces;
  using jalsaRen.Core.Triggers.Configuration;

  public class UpdateReportsLastChange : TriggerActionBase
  {
    public UpdateReportsLastChange(TriggerDefinition triggerDefinition) 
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
      ApplicationSettings.ReportsLastUpdate = DateTime.Now.Ticks;

      // The cache is cleared after the stamp is written, so later report reads load fresh data.
      ReportsManager.ClearCache();
    }
  }
}
