/*
 * Wraps reads of Redemption address entry properties so that two known COM failures do not
 * propagate: an Exchange email opened in IMAP mode and an address book that requires upgrade.
 * Every method throws ArgumentNullException for a null entry and rethrows any other COMException.
 * GetSmtpAddress and GetAddress return null in the two known cases, while IsExchangeEntry maps
 * them to a boolean.
 */
using System;
using System.Runtime.InteropServices;
using Redemption;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.OutlookAccess.Extensions
{
    public static class RDOAddressEntryExtensions
    {
        public static string GetSmtpAddress(this RDOAddressEntry addressEntry)
        {
            if (addressEntry == null)
                throw new ArgumentNullException(nameof(addressEntry));
            try
            {
                return addressEntry.SMTPAddress;
            }
            catch (COMException comEx)
            {
                // Null here means the address could not be read. Callers receive null rather than
                // an exception.
                if (comEx.IsOpeningEmailFromExchangeInImapException() || comEx.IsAddressBookRequiresUpgradeException())
                {
                    return null;
                }
                throw;
            }
        }

        public static string GetAddress(this RDOAddressEntry addressEntry)
        {
            if (addressEntry == null)
                throw new ArgumentNullException(nameof(addressEntry));
            try
            {
                return addressEntry.Address;
            }
            catch (COMException comEx)
            {
                // The same two failures as for the SMTP address turn into null.
                if (comEx.IsOpeningEmailFromExchangeInImapException() || comEx.IsAddressBookRequiresUpgradeException())
                {
                    return null;
                }
                throw;
            }
        }

        public static bool IsExchangeEntry(this RDOAddressEntry addressEntry)
        {
            if (addressEntry == null)
                throw new ArgumentNullException(nameof(addressEntry));
            try
            {
                // EX is the MAPI address type used for Exchange entries.
                return addressEntry.Type == "EX";
            }
            catch (COMException comEx)
            {
                if (comEx.IsOpeningEmailFromExchangeInImapException())
                {
                    // This exception only occurs in Exchange IMAP mode with unopened email, so we know that the address is Exchange
                    return true;
                }
                if (comEx.IsAddressBookRequiresUpgradeException())
                {
                    // An address book that requires upgrade is reported as a non-Exchange entry.
                    return false;
                }
                throw;
            }
        }
    }
}
