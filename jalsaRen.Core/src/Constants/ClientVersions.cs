/*
 * Client identification strings, one per integration, import path or background component. Every
 * value matches its field name exactly: the literal entries spell it out and the nameof entries
 * derive it.
 */
namespace jalsaRen.Core.Constants
{
    public class ClientVersions
    {
        public const string WebService = "WebService";
        public const string Timer = "Timer";
        public const string Gate = "Gate";
        public const string SynchronizationWithPohoda = "SynchronizationWithPohoda";
        public const string SynchronizationWithMoneyS3 = "SynchronizationWithMoneyS3";
        public const string SynchronizationWithAbra = "SynchronizationWithAbra";
        public const string SynchronizationWithOutlook = "SynchronizationWithOutlook";
        public const string ImportFromOutlook = "ImportFromOutlook";
        public const string ImportFromExcel = "ImportFromExcel";
        public const string ImportFromWord = "ImportFromWord";
        public const string ImportFromOffice365 = "ImportFromOffice365";

        /// <summary>
        /// Renaming one of these nameof fields changes its string value too. Renaming a literal
        /// entry above leaves its value unchanged.
        /// </summary>
        public const string ItemConflict = nameof(ItemConflict);
        public const string ExchangeClient = nameof(ExchangeClient);
        public const string TeamViewerConnector = nameof(TeamViewerConnector);
        public const string MaintananceTasks = nameof(MaintananceTasks);
        public const string PhoneListTasksTrigger = nameof(PhoneListTasksTrigger);
        public const string UnitTests = nameof(UnitTests);
        public const string Unknown = nameof(Unknown);
    }
}
