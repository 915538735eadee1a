namespace jalsaRen.Core.OutlookAccess
{
    /// <summary>
    /// Names of user properties the add-in keeps on Outlook items besides those of OutlookItemUserProperties.
    /// </summary>
    public static class KnownUserPropertyNames
    {
        /// <summary>
        /// Marks a mail to be saved into the CRM.
        /// </summary>
        public const string SaveItem = OutlookItemUserProperties.SaveItem;

        /// <summary>
        /// Marks an item created in Outlook by the user, as opposed to one written from the CRM.
        /// </summary>
        public const string ItemLocallyOriginated = "ItemLocallyOriginated";
    }
}
