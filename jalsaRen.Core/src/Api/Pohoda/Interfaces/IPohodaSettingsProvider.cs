/*
 * Read-only settings for running Pohoda: folder paths for synchronization, input, output and
 * archive, executable and data paths, user and database credentials, an execution timeout, decimal
 * places, company identification number, configuration and manual-mode flags, and the three VAT
 * rates as integers.
 */
namespace jalsaRen.Core.Api.Pohoda.Interfaces
{
    public interface IPohodaSettingsProvider
    {
        string SynchronizationFolderPath { get; }
        string PohodaExecutablePath { get; }
        string PohodaDataPath { get; }
        string PohodaUserName { get; }
        string PohodaUserPassword { get; }
        string PohodaDatabaseName { get; }
        string PohodaDatabaseLocation { get; }
        string PohodaDatabaseLoginName { get; }
        string PohodaDatabasePassword { get; }
        int ExecutionTimeout { get; }
        string ArchiveFolderPath { get; }
        string InputFolderPath { get;  }
        string OutputFolderPath { get; }
        string CompanyIdentificationNumber { get; }
        int NumberOfDecimalPlaces { get; }
        bool IsInitialConfigurationCompleted { get; }
        bool IsManualSynchronization { get; }
        int PohodaHighVAT { get; }
        int PohodaLowVAT { get; }
        int PohodaThirdVAT { get; }
    }
}
