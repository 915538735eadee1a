namespace SoldaTia
{
    /// <summary>
    /// Персональная индивидуальная скидка
    /// </summary>
    public class IndividualDiscount
    {
        /// <summary>
        /// Item item
        /// </summary>
        public System.Guid? ItemGuid { get; private set; }

        /// <summary>
        /// Компания
        /// </summary>
        public System.Guid CompanyGuid { get; private set; }

        /// <summary>
        /// Номенклатура
        /// </summary>
        public System.Guid GoodsItemGuid { get; private set; }

        /// <summary>
        /// Индивидуальная скидка
        /// </summary>
        public IndividualDiscount(System.Guid companyGuid, System.Guid goodsItemGuid, System.Guid? itemGuid = null)
        {
            // Values are set only here; the private setters mean no other class can change them,
            // so an instance stays as built.
            CompanyGuid = companyGuid;
            GoodsItemGuid = goodsItemGuid;
            // Left null when the discount is not tied to a discount record.
            ItemGuid = itemGuid;
        }
    }
}
