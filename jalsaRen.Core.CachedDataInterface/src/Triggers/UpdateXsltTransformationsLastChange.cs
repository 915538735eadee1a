namespace jalsaRen.Core.CachedDataInterface.Triggers
{
    using jalsaRen.Core.Data;
    using jalsaRen.Core.OutlookAccess.Interfaces;
    using jalsaRen.Core.Triggers.Configuration;

    /// <summary>
    /// Trigger action for transformation records: any change marks the transformations as changed
    /// by storing the current time in ticks, with no check on the item or its source, so consumers
    /// comparing stamps reload them.
    /// </summary>
    public class UpdateXsltTransformationsLastChange : TriggerActionBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UpdateXsltTransformationsLastChange" /> class.
        /// </summary>
        public UpdateXsltTransformationsLastChange(TriggerDefinition triggerDefinition)
            : base(triggerDefinition)
        {
        }
        
        /// <summary>
        /// Executes the specified item store.
        /// </summary>
        /// <param name="itemStore">The item store.</param>
        /// <param name="remoteStore">The remote store.</param>
        /// <param name="item">The item.</param>
        /// <param name="outlookApplication">The outlook application.</param>
        /// <param name="serverItem">if set to <c>true</c> [server item].</param>
        /// <param name="oldItem">The old item.</param>
        public override void Execute(CachedItemStore itemStore, jalsaRen.Core.Interfaces.IRemoteItemStore remoteStore, OutlookItem item, IOutlookApplication outlookApplication, bool? serverItem, OutlookItem oldItem)
        {
            ApplicationSettings.XsltTransformationsLastUpdate = System.DateTime.Now.Ticks;
        }
    }
}
