/*
 * Reads a recipient's address entry and turns any COMException into null. The Exchange-in-IMAP
 * case returns silently, while any other COM failure is first logged as a warning.
 */
using System;
using System.Runtime.InteropServices;
using jalsaRen.Core.Extensions;
using Redemption;

namespace jalsaRen.Core.OutlookAccess.Extensions
{
    public static class RDORecipientExtensions
    {
        public static RDOAddressEntry GetAddressEntry(this RDORecipient recipient)
        {
            if (recipient == null)
                throw new ArgumentNullException("addressEntry");
            try
            {
                // Exceptions other than COMException are not caught and reach the caller.
                return recipient.AddressEntry;
            }
            catch (COMException comEx)
            {
                if (comEx.IsOpeningEmailFromExchangeInImapException())
                {
                    return null;
                }
                Logger.LogWarning("Unable to get RDOAddressEntry", comEx);
                return null;
            }
        }
    }
}
