namespace jalsaRen.Core.GUI
{
    /// <summary>
    /// Names of the item fields (database columns) that the GUI reads and writes by name.
    /// </summary>
    internal static class Fields
    {
        public const string Company = nameof(Company);
        public const string ItemID = nameof(ItemID);
        public const string Private = nameof(Private);
    }

    /// <summary>
    /// Names of the fields of the memo items that the grids treat apart.
    /// </summary>
    internal static class Memo
    {
        public const string Categories = nameof(Categories);
    }
}

namespace jalsaRen.Core.GUI.Data.BusinessObjects
{
    /// <summary>
    /// Names of the fields of the folders' items that the business objects use.
    /// </summary>
    internal static class Task
    {
        public static class Fields
        {
            public const string Complete = nameof(Complete);
            public const string CompletedDate = nameof(CompletedDate);
            public const string Importance = nameof(Importance);
            public const string PercentComplete = nameof(PercentComplete);
            public const string PercentCompleteDecimal = nameof(PercentCompleteDecimal);
        }
    }

    internal static class Journal
    {
        public static class Fields
        {
            public const string EventStart = nameof(EventStart);
        }
    }

    internal static class Marketing
    {
        public static class Fields
        {
            public const string TypeEn = nameof(TypeEn);
        }
    }

    internal static class Lead
    {
        public static class Fields
        {
            public const string Probability = nameof(Probability);
        }
    }

    internal static class Good
    {
        public static class Fields
        {
            public const string VATRate = nameof(VATRate);
        }
    }

    /// <summary>
    /// Names of the workflows of the item kinds whose folder is named otherwise.
    /// </summary>
    internal static class OutlookItemName
    {
        public const string Absence = nameof(Absence);
        public const string Bonus = nameof(Bonus);
    }

    internal static class GoodInCart
    {
        public static class Fields
        {
            public const string VATRate = nameof(VATRate);
        }
    }
}

namespace jalsaRen.Core.GUI.Telephony
{
    /// <summary>
    /// Names of the company and contact fields shown in the call details.
    /// </summary>
    internal static class FieldNames
    {
        public static class Company
        {
            public const string Address1City = nameof(Address1City);
            public const string Address1CountryEn = nameof(Address1CountryEn);
            public const string Address1Street = nameof(Address1Street);
            public const string CompanyName = nameof(CompanyName);
            public const string Department = nameof(Department);
        }

        public static class Contact
        {
            public const string BusinessAddressCity = nameof(BusinessAddressCity);
            public const string BusinessAddressCountryEn = nameof(BusinessAddressCountryEn);
            public const string BusinessAddressStreet = nameof(BusinessAddressStreet);
            public const string Department = nameof(Department);
        }
    }
}
