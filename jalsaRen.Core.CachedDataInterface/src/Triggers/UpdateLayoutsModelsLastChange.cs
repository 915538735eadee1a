/*
 * Whatever item fired it, stores the current local time in ticks as the last change of layout
 * models and then empties the layout models cache.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess.Interfaces;
using jalsaRen.Core.Triggers.Configuration;
using System;

namespace jalsaRen.Core.CachedDataInterface.Triggers
{
    internal class UpdateLayoutsModelsLastChange : TriggerActionBase
    {
        public UpdateLayoutsModelsLastChange(TriggerDefinition triggerDefinition) 
            : base(triggerDefinition)
        {
        }

        public override void Execute(CachedItemStore itemStore, IRemoteItemStore remoteStore, OutlookItem item, IOutlookApplication outlookApplication, bool? serverItem, OutlookItem oldItem)
        {
            ApplicationSettings.LayoutsModelsLastUpdate = DateTime.Now.Ticks;
            LayoutsManager.ClearLayoutsModelsCache();
        }
    }
}
