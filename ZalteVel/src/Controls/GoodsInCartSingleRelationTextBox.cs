/*
 * Single-relation text box for goods in a cart that reads its linked item through
 * InMemoryRelationsManager and saves or removes the relation through the in-memory item store.
 */
using System;
using System.Windows.Forms;
using DevExpress.Data.Filtering;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Registrator;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Grid;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Xml.Base;
using jalsaRen.Core.Xml.TableDefinition;

namespace ZalteVel.Controls
{
    internal class GoodsInCartSingleRelationTextBox : jalsaRen.Core.GUI.jalsaRenSingleRelationTextBox
    {
        /// <summary>
        /// Returns null rather than throwing when the store is of another type.
        /// </summary>
        private InMemoryItemStore InMemoryItemStore
        {
            get { return this.ItemStore as InMemoryItemStore; }
        }

        /// <summary>
        /// Returns null when no related item is found for the given item, relation type and table.
        /// </summary>
        protected override Guid? GetRelatedItemGuid(Guid itemGuid)
        {
            var manager = new InMemoryRelationsManager(InMemoryItemStore);

            ItemIdentificator linkedItemIdentificator = manager.GetSingleRelatedItemIdentificator(itemGuid, RelationType, TableName);

            return linkedItemIdentificator != null
                ? linkedItemIdentificator.ItemGuid
                : (Guid?) null;
        }

        protected override void SaveItemRelations(OutlookItem diItem)
        {
            // SelectedItemGuid.Value throws if nothing is selected.
            InMemoryItemStore.SaveItemRelations(this, SelectedItemGuid.Value, diItem);
        }

        protected override void RemoveRelation(OutlookItem diItem)
        {
            InMemoryItemStore.RemoveRelation(this, diItem);
        }
    }
}
