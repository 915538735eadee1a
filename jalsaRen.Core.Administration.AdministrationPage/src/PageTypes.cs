namespace jalsaRen.Core.Administration.AdministrationPage
{
    /// <summary>
    /// Page types
    /// </summary>
    public enum PageTypes
    {
        /// <summary>
        /// Activity history tracking
        /// </summary>
        ActivityHistoryTracking = 0,

        /// <summary>
        /// Column permissions
        /// </summary>
        ColumnPermissions,

        /// <summary>
        /// Commercial offer
        /// </summary>
        CommercialOffer,

        /// <summary>
        /// Custom fields
        /// </summary>
        CustomFields,

        /// <summary>
        /// Enumerations
        /// </summary>
        Enumerations,

        /// <summary>
        /// Features
        /// </summary>
        Features,

        /// <summary>
        /// Global settings
        /// </summary>
        GlobalSettings,

        /// <summary>
        /// Logs
        /// </summary>
        Logs,

        /// <summary>
        /// Marketing list sources
        /// </summary>
        MarketingListSources,

        /// <summary>
        /// Module permissions
        /// </summary>
        ModulePermissions,

        /// <summary>
        /// Groups
        /// </summary>
        Groups,

        /// <summary>
        /// Reports
        /// </summary>
        Reports,

        /// <summary>
        /// Synchronization with Pohoda
        /// </summary>
        SynchronizationWithPohoda,

        /// <summary>
        /// Synchronization with Money S3
        /// </summary>
        SynchronizationWithMoneyS3,

        /// <summary>
        /// Updates
        /// </summary>
        Updates,

        /// <summary>
        /// Users
        /// </summary>
        Users,

        /// <summary>
        /// Workflow diagrams
        /// </summary>
        WorkflowDiagrams
    }
}
