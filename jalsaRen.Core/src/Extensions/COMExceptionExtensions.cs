using System;
using System.Runtime.InteropServices;

namespace jalsaRen.Core.Extensions
{
    /// <summary>
    /// Extension methods for COMException class.
    /// </summary>
    public static class COMExceptionExtensions
    {
        /// <summary>
        /// Checks if the specified exception is
        /// message has been changed exception
        /// thrown by Microsoft Outlook.
        /// </summary>
        /// <param name="ex">The exception that will be verified.</param>
        /// <returns>
        /// True if the specified exception is message has been changed exception;
        /// otherwise false.
        /// </returns>
        public static bool IsMessageHasBeenChangedException(this COMException ex)
        {
            // COMException.ErrorCode holds the HRESULT as a signed 32-bit int, so every code in
            // this class is written as a negative decimal.
            return ex.ErrorCode == -2147221239;
        }

        /// <summary>
        /// Checks if the specified exception is
        /// modal window is displayed by Microsoft Outlook.
        /// </summary>
        /// <param name="ex">The exception that will be verified.</param>
        /// <returns>
        /// True if the specified exception is 
        /// modal window is displayed by Microsoft Outlook;
        /// otherwise false.
        /// </returns>
        public static bool IsModalWindowDisplayedException(this COMException ex)
        {
            return ex.ErrorCode == -2147467259;
        }

        /// <summary>
        /// Checks if the specified exception is
        /// opening an email from Exchange server in IMAP
        /// exception thrown by Microsoft Outlook.
        /// </summary>
        /// <param name="ex">The exception that will be verified.</param>
        /// <returns>
        /// True if the specified exception is opening an email from Exchange server in IMAP;
        /// otherwise false.
        /// </returns>
        public static bool IsOpeningEmailFromExchangeInImapException(this COMException ex)
        {
            // Same code as IsMessagingInterfacesUnknownError, so both checks are true for the same
            // exception.
            return ex.ErrorCode == -2147220991;
        }

        /// <summary>
        /// Checks if the specified exception is
        /// address book requires upgrade exception
        /// thrown by Microsoft Outlook.
        /// </summary>
        /// <param name="ex">The exception that will be verified.</param>
        /// <returns>
        /// True if the specified exception is address book requires upgrade exception;
        /// otherwise false.
        /// </returns>
        public static bool IsAddressBookRequiresUpgradeException(this COMException ex)
        {
            return ex.ErrorCode == -2147221232;
        }

        /// <summary>
        /// Checks if the specified exception is
        /// operation failed exception
        /// thrown by Microsoft Outlook.
        /// </summary>
        /// <param name="ex">The exception that will be verified.</param>
        /// <returns>
        /// True if the specified exception is operation failed exception;
        /// otherwise false.
        /// </returns>
        public static bool IsOperationFailedException(this COMException ex)
        {
            return ex.ErrorCode == -2147221233;
        }

        /// <summary>
        /// Checks if the specified exception is
        /// unknown error exception
        /// thrown by Microsoft Outlook.
        /// </summary>
        /// <param name="ex">The exception that will be verified.</param>
        /// <returns>
        /// True if the specified exception is unknown error exception;
        /// otherwise false.
        /// </returns>
        public static bool IsMessagingInterfacesUnknownError(this COMException ex)
        {
            // Same value as IsOpeningEmailFromExchangeInImapException, so these two checks cannot
            // tell their cases apart.
            return ex.ErrorCode == -2147220991;
        }

        /// <summary>
        /// Checks if the specified exception is
        /// object has been deleted error exception
        /// thrown by Microsoft Outlook.
        /// </summary>
        /// <param name="ex">The exception that will be verified.</param>
        /// <returns>
        /// True if the specified exception is object has been deleted error exception;
        /// otherwise false.
        /// </returns>
        public static bool IsObjectHasBeenDeletedError(this COMException ex)
        {
            return ex.ErrorCode == -2147221238;
        }

        /// <summary>
        /// Checks if the specified exception is
        /// Operation unavailable error exception.
        /// </summary>
        /// <param name="ex">The exception that will be verified.</param>
        /// <returns>
        /// True if the specified exception is operation unavailable error exception;
        /// otherwise false.
        /// </returns>
        public static bool IsOperationUnavailable(this COMException ex)
        {
            return ex.ErrorCode == -2147221021;
        }

        /// <summary>
        /// Checks if the specified exception is
        /// invalid class string exception
        /// thrown by the system.
        /// </summary>
        /// <param name="ex">The exception that will be verified.</param>
        /// <returns>True if the specified excception is an invalid class string exception; otherwise false.</returns>
        public static bool IsInvalidClassString(this COMException ex)
        {
            // Reads the HRESULT through the reflection helper instead of ErrorCode, unlike the
            // other checks here.
            return ex.GetErrorCode() == -2147221005;
        }

        /// <summary>
        /// Checks if the specified exception is
        /// class not registered exception
        /// thrown by the system.
        /// </summary>
        /// <param name="ex">The exception that will be verified.</param>
        /// <returns>True if the specified excception is an class not registered exception; otherwise false.</returns>
        public static bool IsClassNotRegistered(this COMException ex)
        {
            // The message must also contain the REGDB_E_CLASSNOTREG text, so a matching code with
            // a different message returns false.
            return ex.ErrorCode == -2147221164 && ex.Message.Contains("REGDB_E_CLASSNOTREG");
        }

        /// <summary>
        /// Checks if the specified exception is
        /// operation aborted error exception
        /// thrown by the system.
        /// </summary>
        /// <param name="ex">The exception that will be verified.</param>
        /// <returns>True if the specified excception is an aborted class exception; otherwise false.</returns>
        public static bool IsOperationAbortedError(this COMException ex)
        {
            return ex.ErrorCode == -2147467260;
        }
    }
}
