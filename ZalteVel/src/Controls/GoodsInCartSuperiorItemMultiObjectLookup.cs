/*
 * Lookup for a goods-in-cart item's superior item, bound to the field "Project", with relations
 * kept in an in-memory item store. Loading searches the configured data tables in order for a
 * related item; saving writes the displayed text into the field before the base save, and relation
 * saving and removal go through the in-memory store.
 */
using System;
using System.Windows.Forms;
using DevExpress.Data;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Xml.Base;
using jalsaRen.Core.GUI;


namespace ZalteVel.Controls
{
    internal class GoodsInCartSuperiorItemMultiObjectLookup : jalsaRenMultiObjectLookup
    {
        /// <summary>
        /// Public so other controls, such as the customer box, can find this control on the form by
        /// field name.
        /// </summary>
        public const string FIELD_NAME = "Project";

        public override string Field
        {
            get { return FIELD_NAME; }
        }

        private InMemoryItemStore InMemoryItemStore
        {
            get
            {
                var myItemStore = ItemStore as InMemoryItemStore;
                if (myItemStore == null)
                    throw new InvalidOperationException("This control can be used only with InMemoryItemStore.");

                return myItemStore;
            }
        }

        /// <summary>
        /// Tables are tried in DataTables order and the first match wins; returns null when no
        /// table holds a related item.
        /// </summary>
        protected override ItemIdentificator LoadRelatedItemIdentificator(OutlookItem diItem)
        {
            ItemIdentificator linkedSuperiorItem = null;

            var manager = new InMemoryRelationsManager(InMemoryItemStore);
            foreach (string dataTableName in DataTables)
            {
                linkedSuperiorItem = manager.GetSingleRelatedItemIdentificator(diItem.ItemGuid, RelationType, dataTableName);
                if (linkedSuperiorItem != null)
                    break;
            }

            return linkedSuperiorItem;
        }

        /// <summary>
        /// A chosen value stores its display text under the field; clearing it removes the field so
        /// no stale text remains.
        /// </summary>
        public override bool SaveIntoItem(OutlookItem diItem)
        {
            if (EditValue != null)
            {
                diItem.SetString(Field, Text);
            }
            else if (diItem.ContainsField(Field))
            {
                diItem.RemoveField(Field);
            }

            return base.SaveIntoItem(diItem);
        }

        protected override void SaveRelations(OutlookItem item)
        {
            InMemoryItemStore.SaveItemRelations(this, item, RelationType);
        }

        /// <summary>
        /// The out value is always null, so no replacement relations are requested after removal.
        /// </summary>
        public override void RemoveAllRelations(OutlookItem item, out Relation relationsToBeCreatedInOrderToKeepOriginalRelation)
        {
            relationsToBeCreatedInOrderToKeepOriginalRelation = null;

            InMemoryItemStore.RemoveRelations(this, item);
        }
    }
}
