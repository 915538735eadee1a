namespace jalsaRen.Core.Api.Pohoda.Models
{
    /// <summary>
    /// Individual price or discount row as read by IndividualPricesExportProcessor.
    /// </summary>
    public static class IndividualDiscount
    {
        public static class ColumnsNames
        {
            /// <summary>
            /// Company (address book record) the discount belongs to.
            /// </summary>
            public const string RefAg = "RefAg";
            public const string GoodsId = "Zbozi.ID";
            public const string PriceListGroupId = "CenovaSkupina.ID";
        }
    }
}
