namespace jalsaRen.Core.Api.Pohoda.Models
{
    /// <summary>
    /// Contact item as synchronized with the address book.
    /// </summary>
    public static class Contact
    {
        public static class ColumnsNames
        {
            public const string Company = "Company";
        }
    }
}
