/*
 * Maps items of the "GoodsInSet" folder, each linking a parent goods record to a child one. Both
 * GUID fields are resolved against Goods by Server_PohodaId and throw when no match exists. A
 * missing currency enumeration value is created instead. The constructors pass only the folder
 * name to the base, and the extra field rules reach it through AdditionalSynchronizationFields.
 */
using System;
using System.Collections.Generic;
using System.Data;
using jalsaRen.Core.Api.Pohoda.Data.OutlookItems.SynchronizationFields;
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Api.Pohoda.Data.OutlookItems
{
    /// <summary>
    /// Product-set item linking a parent product to a child product, both looked up in Goods by
    /// Server_PohodaId.
    /// </summary>
    internal class GoodsInSetOutlookItem : SynchronizationOulookItemBase
    {
        /// <summary>
        /// An instance field, so every item owns its own field objects; each key repeats the name
        /// given to its field.
        /// </summary>
        private readonly Dictionary<string, ISynchronizationField> synchronizationFields = new Dictionary<string, ISynchronizationField>
        {
            {"CurrencyEn", new EnumerationField("CurrencyEn", "Currency", EnumerationMappingType.ByValue, ReferencedValueMissingHandlingType.CreateNewValue) },
            {"ParentGUID", new ForeignKeyField("ParentGUID", "Goods", "Server_PohodaId", ReferencedValueMissingHandlingType.ThrowException) },
            {"ChildGUID", new ForeignKeyField("ChildGUID", "Goods", "Server_PohodaId", ReferencedValueMissingHandlingType.ThrowException) }
        };

        public GoodsInSetOutlookItem(IClientVersionAwareItemStore itemStore, EnumerationsManager enumerationsManager, Guid itemGuid, PohodaLocalization pohodaLocalization, DataRow sourceData)
            : base(itemStore, enumerationsManager, itemGuid, "GoodsInSet", pohodaLocalization, sourceData)
        {
        }

        /// <summary>
        /// Unlike the overload above, no item GUID is supplied.
        /// </summary>
        public GoodsInSetOutlookItem(IClientVersionAwareItemStore itemStore, EnumerationsManager enumerationsManager, PohodaLocalization pohodaLocalization, DataRow sourceData)
            : base(itemStore, enumerationsManager, "GoodsInSet", pohodaLocalization, sourceData)
        {
        }

        /// <summary>
        /// Takes no enumerations manager, localization or source row.
        /// </summary>
        public GoodsInSetOutlookItem(IClientVersionAwareItemStore itemStore)
            : base(itemStore, "GoodsInSet")
        {
        }

        public override Dictionary<string, ISynchronizationField> AdditionalSynchronizationFields
        {
            // Returns the same dictionary on each call, so caller changes persist for this item.
            get { return synchronizationFields; }
        }

        /// <summary>
        /// Price change dates are stamped with the local time of synchronization.
        /// </summary>
        protected override DateTime? GetPriceChangedDate(string fieldName)
        {
            // Ignores fieldName and uses local time, not UTC.
            return DateTime.Now;
        }
    }
}
