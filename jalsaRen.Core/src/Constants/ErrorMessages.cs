namespace jalsaRen.Core.Constants
{
    /// <summary>
    /// Contains all error messages used in the error handling. 
    /// </summary>
    public static class ErrorMessages
    {
        /// <summary>
        /// Message shown when a feature needs a higher licence.
        /// </summary>
        public const string LicenceUpgradeRequired = "License upgrade is required.";
    }
}
