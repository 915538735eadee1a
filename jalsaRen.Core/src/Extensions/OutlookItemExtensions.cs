/*
 * Helpers for saving Outlook items and for keeping phone fields paired with their normalized
 * copies.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Extensions
{
    public static class OutlookItemExtensions
    {
        public static OutlookItem Save(this OutlookItem item, IItemStore itemStore)
        {
            var saveResult = itemStore.SaveItem(item);
            // A failed save returns null instead of the item, so callers can go on only after
            // success.
            return saveResult ? item : null;
        }

        public static void SetPhoneNumber(this OutlookItem item, string phoneNumberFieldName, string phoneNumber)
        {
            // The raw number goes into the named field and its normalized form into a companion
            // column derived from that field name; writing both here keeps the two columns in
            // step.
            item.SetString(phoneNumberFieldName, phoneNumber);

            var normalizedPhoneNumber = PhoneNumberHelper.GetNormalizedPhoneNumber(phoneNumber);
            var normalizedPhoneNumberColumnName = PhoneNumberHelper.GetNormalizedPhoneNumberColumnName(phoneNumberFieldName);
            item.SetString(normalizedPhoneNumberColumnName, normalizedPhoneNumber);
        }
    }
}
