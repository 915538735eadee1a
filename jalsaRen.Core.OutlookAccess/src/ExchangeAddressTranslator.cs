/*
 * Resolves Redemption address entries and recipients to AddressItem values holding the address,
 * the SMTP address and a name. The entry's own SMTP address is tried first. For Exchange entries,
 * the fallback is a dictionary of Global Address List entries keyed by upper-cased address, built
 * on first need. For recipients, a last fallback reads the recipient's own MAPI fields. The
 * dictionary is built at most once per instance and only on managed thread 1. It is treated as
 * already built when the Office major version is below 14.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.OutlookAccess.Extensions;
using jalsaRen.Core.OutlookAccess.Helpers;
using Microsoft.Office.Interop.Outlook;
using Redemption;

namespace jalsaRen.Core.OutlookAccess
{
    /// <summary>
    /// Translates Exchange address entries to SMTP addresses.
    /// </summary>
    public class ExchangeAddressTranslator
    {
        /// <summary>
        /// Source of the address lists read by CacheAddresses.
        /// </summary>
        private readonly Microsoft.Office.Interop.Outlook.NameSpace session;
        /// <summary>
        /// Global Address List entries keyed by address upper-cased with the invariant culture, so
        /// lookups ignore case. For a repeated key, the first entry seen is kept.
        /// </summary>
        private readonly Dictionary<string, AddressItem> addresses = new Dictionary<string, AddressItem>();
        /// <summary>
        /// Starts true when the Office major version is below 14. In that case nothing is ever
        /// cached and only direct lookups apply.
        /// </summary>
        private bool cached = OfficeUtils.OfficeMajorVersion < 14;

        /// <exception cref="ArgumentNullException"><paramref name="session"/> is <see langword="null" />.</exception>
        public ExchangeAddressTranslator(Microsoft.Office.Interop.Outlook.NameSpace session)
        {
            if (session == null)
            {
                throw new ArgumentNullException(nameof(session));
            }

            this.session = session;
        }

        /// <exception cref="ArgumentNullException"><paramref name="addressEntry"/> is <see langword="null" />.</exception>
        public string GetSmtpAddress(RDOAddressEntry addressEntry)
        {
            if (addressEntry == null)
            {
                throw new ArgumentNullException(nameof(addressEntry));
            }

            if (!TryGetAddressItem(addressEntry, out AddressItem addressItem))
            {
                return null;
            }

            return addressItem.SmtpAddress;
        }

        /// <exception cref="ArgumentNullException"><paramref name="addressEntry"/> is <see langword="null" />.</exception>
        public bool TryGetAddressItem(RDOAddressEntry addressEntry, out AddressItem addressItem)
        {
            if (addressEntry == null)
            {
                throw new ArgumentNullException(nameof(addressEntry));
            }

            // The entry's own address and SMTP address are used first, without touching the cache.
            if (TryGetAddressItemFromAddressEntry(addressEntry, out addressItem))
            {
                return true;
            }

            // Only Exchange entries fall through to the Global Address List cache.
            if (!addressEntry.IsExchangeEntry())
            {
                return false;
            }

            if (!cached)
            {
                // CacheAddresses returns without building when called off managed thread 1. A
                // later call can then try again.
                CacheAddresses();
            }

            if (this.addresses.Count == 0)
            {
                return false;
            }

            // Example: an address "ab" is looked up under the key "AB".
            var address = addressEntry.GetAddress()?.ToUpperInvariant();
            if (string.IsNullOrEmpty(address))
            {
                return false;
            }

            if (addresses.TryGetValue(address, out addressItem))
            {
                return true;
            }

            return false;
        }

        public bool TryGetAddressItem(RDORecipient recipient, out AddressItem addressItem)
        {
            addressItem = null;

            // The recipient's address entry is tried first. If it is missing or cannot be
            // translated, the recipient's own MAPI fields are read instead.
            var addressEntry = recipient.GetAddressEntry();
            if (addressEntry == null ||
                !TryGetAddressItem(addressEntry, out addressItem))
            {
                var emailAddress = (string)recipient.Fields["http://schemas.microsoft.com/mapi/proptag/0x3003001F"];
                var smtp = (string)recipient.Fields["http://schemas.microsoft.com/mapi/proptag/0x39FE001F"];
                var displayName = (string)recipient.Fields["http://schemas.microsoft.com/mapi/proptag/0x3001001F"];
                // Both the address and the SMTP value must be present; the display name may be
                // null or empty.
                if (string.IsNullOrEmpty(emailAddress) || string.IsNullOrEmpty(smtp))
                {
                    return false;
                }

                addressItem = new AddressItem(emailAddress, smtp, displayName);
                return true;
            }

            return true;
        }

        private bool TryGetAddressItemFromAddressEntry(RDOAddressEntry addressEntry, out AddressItem addressItem)
        {
            addressItem = null;
            var address = addressEntry.GetAddress();
            var smtpAddress = addressEntry.GetSmtpAddress();

            // Succeeds only when the entry reports both an address and an SMTP address. The name
            // is taken from the entry as is.
            if (string.IsNullOrEmpty(address) || string.IsNullOrEmpty(smtpAddress))
            {
                return false;
            }

            addressItem = new AddressItem(address, smtpAddress, addressEntry.Name);
            return true;
        }

        /// <summary>
        /// Fills addresses from every Global Address List. cached becomes true in the finally
        /// block, so a failure part-way is not retried, and the entries added before it are kept.
        /// </summary>
        private void CacheAddresses()
        {
            // On any managed thread other than 1, nothing is read and cached stays false.
            if (Thread.CurrentThread.ManagedThreadId != 1)
            {
                return;
            }

            var addressLists = session.AddressLists;
            try
            {
                foreach (Microsoft.Office.Interop.Outlook.AddressList oAddressList in addressLists)
                {
                    Microsoft.Office.Interop.Outlook.AddressEntries oAddressEntries = null;
                    try
                    {
                        var lAddressListType = -1;
                        // AddressListType is read by reflection; a list whose type cannot be read
                        // is skipped.
                        if (!ReflectionHelper.GetPublicPropertyValue<int>(oAddressList, typeof(Microsoft.Office.Interop.Outlook.AddressList), "AddressListType", out lAddressListType))
                        {
                            continue;
                        }

                        if (lAddressListType != (int)OlAddressListType.olExchangeGlobalAddressList)
                        {
                            continue;
                        }

                        foreach (Microsoft.Office.Interop.Outlook.AddressEntry oAddressEntry in oAddressList.AddressEntries)
                        {
                            object oExchangeUser = null;
                            try
                            {
                                var sAddress = oAddressEntry.Address;
                                string sAddressKey = sAddress.ToUpperInvariant();
                                // An address already present is skipped, so duplicates across
                                // lists keep the first item.
                                if (this.addresses.ContainsKey(sAddressKey))
                                {
                                    continue;
                                }

                                // An entry counts only when it resolves to an Exchange user or,
                                // failing that, an Exchange distribution list. Both are called by
                                // reflection, and an entry resolving to neither is skipped.
                                oExchangeUser = ReflectionHelper.CallPublicMethod(oAddressEntry, typeof(Microsoft.Office.Interop.Outlook.AddressEntry), "GetExchangeUser", null)
                                    ?? ReflectionHelper.CallPublicMethod(oAddressEntry, typeof(Microsoft.Office.Interop.Outlook.AddressEntry), "GetExchangeDistributionList", null);
                                if (oExchangeUser == null)
                                {
                                    continue;
                                }

                                string sSmtpAddress = null;
                                // PrimarySmtpAddress is read by reflection from whichever object
                                // was returned.
                                if (!ReflectionHelper.GetPublicPropertyValue<string>(oExchangeUser, "PrimarySmtpAddress", out sSmtpAddress))
                                {
                                    continue;
                                }

                                string sName = oAddressEntry.Name;
                                // Entries lacking an SMTP address or a name are left out.
                                if (string.IsNullOrEmpty(sSmtpAddress) || string.IsNullOrEmpty(sName))
                                {
                                    continue;
                                }

                                var addressItem = new AddressItem(sAddress, sSmtpAddress, sName);
                                this.addresses.Add(sAddressKey, addressItem);
                            }
                            finally
                            {
                                // Each entry and its Exchange object are released on every path,
                                // including continue.
                                InteropUtils.ReleaseComObject(oExchangeUser);
                                InteropUtils.ReleaseComObject(oAddressEntry);
                            }
                        }
                    }
                    finally
                    {
                        InteropUtils.ReleaseComObject(oAddressEntries);
                        InteropUtils.ReleaseComObject(oAddressList);
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Any failure ends caching for the remaining lists and is logged.
                Logger.LogError("Could not cache addresses form address lists", ex);
            }
            finally
            {
                InteropUtils.ReleaseComObject(addressLists);

                cached = true;
            }
        }
    }
}
