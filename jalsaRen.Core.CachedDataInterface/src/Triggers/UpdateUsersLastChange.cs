/*
 * Stamps the users' last-update setting with the current local time in ticks whenever the trigger
 * runs. No argument is read.
 */
namespace jalsaRen.Core.CachedDataInterface.Triggers
{
  using System;

  using jalsaRen.Core.Data;
  using jalsaRen.Core.Interfaces;
  using jalsaRen.Core.OutlookAccess.Interfaces;
  using jalsaRen.Core.Triggers.Configuration;

  public class UpdateUsersLastChange : TriggerActionBase
  {
    public UpdateUsersLastChange(TriggerDefinition triggerDefinition) 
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
      // Ticks come from local time, so each later change writes a larger value than the one
      // before.
      ApplicationSettings.UsersLastUpdate = DateTime.Now.Ticks;
    }
  }
}
