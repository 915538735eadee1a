/*
 * Stamps the features' last-update setting with the current local time in ticks whenever the
 * trigger runs. No argument is read.
 */
namespace jalsaRen.Core.CachedDataInterface.Triggers
{
  using System;

  using jalsaRen.Core.Data;
  using jalsaRen.Core.Interfaces;
  using jalsaRen.Core.OutlookAccess.Interfaces;
  using jalsaRen.Core.Triggers.Configuration;

  public class UpdateFeaturesLastChange : TriggerActionBase
  {
    public UpdateFeaturesLastChange(TriggerDefinition triggerDefinition)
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
      // DateTime.Now.Ticks counts 100-nanosecond intervals of local time, so a later change always
      // gives a larger value.
      ApplicationSettings.FeaturesLastUpdate = DateTime.Now.Ticks;
    }
  }
}
