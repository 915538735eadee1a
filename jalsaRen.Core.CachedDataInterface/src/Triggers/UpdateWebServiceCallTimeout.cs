/*
 * Copies the Value field of the changed item into the per-user WebServiceCallTimeout registry
 * setting under the key given below.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.OutlookAccess.Interfaces;
using jalsaRen.Core.Triggers.Configuration;

namespace jalsaRen.Core.CachedDataInterface.Triggers
{
    public class UpdateWebServiceCallTimeout : TriggerActionBase
    {
        public UpdateWebServiceCallTimeout(TriggerDefinition triggerDefinition) 
            : base(triggerDefinition)
        {
        }

        public override void Execute(CachedItemStore itemStore, IRemoteItemStore remoteStore, OutlookItem item, IOutlookApplication outlookApplication, bool? serverItem, OutlookItem oldItem)
        {
            string value = item.GetString("Value", null);
            // A null Value is passed on as null; otherwise the string goes through the
            // ToNullableInt extension before saving.
            RegistrySettings.SaveUserSetting("WebServiceCallTimeout", value?.ToNullableInt(), "Software\\Memos\\jalsaRen Outlook Client\\jalsaRenSettings");
        }
    }
}
