/*
 * Builds the export XML for a cart under a "Proposal" root element, stored in the "Carts" folder.
 * The constructor resolves the superior item, customer and contact once through relation lookups.
 * After the base item body, WriteItemData appends the cart goods, the goods sets with their
 * children, those three related items, and a VAT-by-rate summary from a stored procedure. Goods
 * come from GetGoodsInCart, which queries the GoodsInCart relation again on each call with an
 * optional filter and sort. The same three related items are also exposed to templates as system
 * variables.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Xml;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Transformations.Wml
{
    public class CartXmlGenerator : BasicXmlGenerator
    {
        /// <summary>
        /// Set in the constructor from the relations "CART", "CUSTOMER" and "CONTACTPERSON", in
        /// that order, and read by both WriteItemData and GetSystemVariables.
        /// </summary>
        private readonly OutlookItem _superiorItem;
        private readonly OutlookItem _customer;
        private readonly OutlookItem _contact;

        private const string ROOT_ELEMENT_NAME = "Proposal";

        #region Constructors

        public CartXmlGenerator(IUserLicenseLocalItemStore itemStore, string transformation, OutlookItem cartItem)
            : base(itemStore, transformation, ROOT_ELEMENT_NAME, cartItem, "Carts")
        {
            var relationsManager = new Core.Data.RelationsManager(itemStore);
            _superiorItem = relationsManager.GetSingleRelatedItem(cartItem.ItemGuid, "CART");
            _customer = relationsManager.GetSingleRelatedItem(cartItem.ItemGuid, "CUSTOMER");
            _contact = relationsManager.GetSingleRelatedItem(cartItem.ItemGuid, "CONTACTPERSON");
        }

        #endregion

        #region C'tor overrides

        protected override void WriteItemData(XmlWriter writer, string namespacePrefix)
        {
            base.WriteItemData(writer, namespacePrefix);

            // Output order follows these calls: the flat goods list, then the sets, then the
            // related items and the VAT summary. WriteGoodsInCart and WriteGoodsSets each write
            // nothing when no matching goods exist.
            WriteGoodsInCart(writer, namespacePrefix);
            WriteGoodsSets(writer, namespacePrefix);
            WriteItem(writer, namespacePrefix, _customer, "Customer");
            WriteItem(writer, namespacePrefix, _contact, "ContactPerson");
            WriteItem(writer, namespacePrefix, _superiorItem, "SuperiorItem");
            WriteVatByRatesSummary(writer, namespacePrefix);
        }

        /// <summary>
        /// These names match the element names WriteItemData uses for the related items and are
        /// handed to the base as fields to ignore on the root element.
        /// </summary>
        protected override IEnumerable<string> GetRootElementIgnoredFields()
        {
            return new[] {"Customer", "ContactPerson", "SuperiorItem"};
        }

        protected override string GetExportToWordFileNameSetting()
        {
            return GlobalSettingsManager.CartsExportToWordFileName;
        }

        /// <summary>
        /// Adds the related items by indexer, so a key the base dictionary already holds is
        /// replaced instead of raising the exception Add would.
        /// </summary>
        protected override Dictionary<string, OutlookItem> GetSystemVariables()
        {
            var systemVariables = base.GetSystemVariables();

            systemVariables["SUPERIORITEM"] = _superiorItem;
            systemVariables["CONTACTPERSON"] = _contact;
            systemVariables["CUSTOMER"] = _customer;

            return systemVariables;
        }
        #endregion

        /// <summary>
        /// Runs a new relation query on every call, with no caching; filter and order go through as
        /// query fragments such as "Rank ASC".
        /// </summary>
        private OutlookItem[] GetGoodsInCart(string filter = null, string order = null)
        {
            var relationsManager = new Core.Data.RelationsManager(ItemStore);
            return relationsManager.GetRelatedItemsAsOutlookItems(ItemGuid, "GoodsInCart", "GOODSINCART", filter, order);
        }

        /// <summary>
        /// A set is a goods row whose HierarchyInSet equals its own Code. Its children are rows
        /// whose HierarchyInSet starts with that code and a slash. For a set with Code "A1", the
        /// child filter becomes HierarchyInSet LIKE 'A1/%', which matches "A1/1" but not "A1" or
        /// "A10/1". Both queries sort by Rank.
        /// </summary>
        private void WriteGoodsSets(XmlWriter writer, string namespacePrefix)
        {
            //Select all goods sets
            OutlookItem[] goodsSets = GetGoodsInCart("HierarchyInSet = Code", "Rank ASC");

            // With no sets, no GoodsSets element is written at all, not even an empty one.
            if (goodsSets.IsEmpty())
            {
                return;
            }

            writer.WriteStartElement("GoodsSets");
            foreach (var set in goodsSets)
            {
                writer.WriteStartElement("Item");

                // The set's own fields are written inside its Item element, and the child Goods
                // element follows them within that same Item.
                WriteItem(writer, namespacePrefix, set, "GoodsSets/" + namespacePrefix + ":Item", false);

                //Write goods set children
                var setElements = GetGoodsInCart("HierarchyInSet LIKE '" + Utility.EscapeStringForSQLQuery(set.GetString("Code")) + "/%'", "Rank ASC");

                // The set's Code is escaped before it goes inside the quoted LIKE pattern. A set
                // without children gets no Goods element.
                if (!setElements.IsEmpty())
                {
                    writer.WriteStartElement("Goods");
                    foreach (var item in setElements)
                    {
                        // With prefix "w" the path is "GoodsSets/w:Item/w:Goods/w:Item"; it is
                        // rebuilt for each child but does not depend on the child.
                        string nodePath = "GoodsSets/" + namespacePrefix + ":Item/" + namespacePrefix + ":Goods/" + namespacePrefix + ":Item";
                        WriteItem(writer, namespacePrefix, item, nodePath);
                    }
                    writer.WriteEndElement();
                }

                // Closes the set's Item element, which was opened before its fields and children.
                writer.WriteEndElement();
            }
            writer.WriteEndElement();
        }

        private void WriteGoodsInCart(XmlWriter writer, string namespacePrefix)
        {
            OutlookItem[] goodsInCart = GetGoodsInCart(null, "Rank ASC");
            // An empty cart writes no Goods element even when parent node paths exist.
            if (goodsInCart.IsEmpty())
            {
                return;
            }

            // Writes one Goods element per parent node path, each holding the full rank-ordered
            // list fetched once above. With two paths, the whole list appears twice, each time
            // written with its own path.
            foreach (string nodePath in GetGoodsParentNodes(namespacePrefix))
            {
                writer.WriteStartElement("Goods");

                foreach (OutlookItem item in goodsInCart)
                {
                    WriteItem(writer, namespacePrefix, item, nodePath);
                }

                writer.WriteEndElement();
            }

        }

        private void WriteVatByRatesSummary(XmlWriter writer, string namespacePrefix)
        {
            // The procedure is called with the cart's guid, and its rows are read through
            // GetDataTable below.
            DataSet ds = ItemStore.ExecuteProcedure("jalsaRenSPLocal_GetCartVatByRates", Item.ItemGuid);
           
            // When the procedure returns no data, no PriceSummaryByVatRates element is written.
            if (!ds.DataSetHasData())
            {
               return;
            }

            writer.WriteStartElement("PriceSummaryByVatRates");

            foreach (DataRow row in ds.GetDataTable().Rows)
            {
                // The getter captures the current row and returns null for a field name that is
                // not a column of the result instead of looking it up; a null column value also
                // stays null through the ?. call.
                Func<string, string> getValue = (fieldName) =>
                {
                    if (!row.Table.Columns.Contains(fieldName))
                    {
                        return null;
                    }

                    return row.GetColumnValueNormalized(fieldName)?.ToString();
                };

                // Each row is written through WriteElement under the PriceSummaryByVatRates item
                // path, with field values taken from the getter.
                WriteElement(writer, false, getValue, namespacePrefix, "PriceSummaryByVatRates/" + namespacePrefix + ":Item", true);
            }

            writer.WriteEndElement();
        }
    }
}
