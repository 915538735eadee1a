/*
 * Removes a cart's superior-item relations while keeping track of the project or lead the cart was
 * attached to, so that price totals there can be recalculated. Before the base removal runs, it
 * searches each related data table for a parent-to-child relation and captures the other item's
 * GUID and table. After removal, it queues a stored-procedure job that gets that GUID as either
 * the lead or the project parameter. SelectedItemFileAs gives the selected row's FileAs text, or
 * an empty string when no row is selected.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.FormsCommon.Controls;
using System;
using System.Linq;

namespace ZalteVel.Controls
{
    /// <summary>
    /// Implements Superior item multi-object lookup control for Cart superior item - Cart can relate only to one Project(Generic/Cart) or Lead.
    /// </summary>
    public class CartSuperiorItemMultiObjectLookup : jalsaRen.Core.FormsCommon.Controls.SuperiorItemMultiObjectLookup
    {
        public string SelectedItemFileAs => SelectedRow?.FileAs ?? string.Empty;

        public override void RemoveAllRelations(OutlookItem item, out Relation relationsToBeCreatedInOrderToKeepOriginalRelation)
        {
            var relationsManager = new RelationsManager(this.ItemStore);
            ItemIdentificator superiorItemIdentifierToSearchByRelationDirection = null;
            foreach (var relatedDataTable in this.DataTables)
            {
                var superiorItems = relationsManager.GetRelationItems(
                    item.ItemGuid,
                    (int)ObjectTypeItem.ObjectTypeId(ItemStore, relatedDataTable),
                    RelationType,
                    true);
                if (superiorItems.IsEmpty()) continue;
                // Only relations whose Direction is ParentToChild count; among several matches the
                // first wins.
                var cartToProjectRelation = superiorItems.FirstOrDefault(x => x.GetInteger("Direction").Value == (int)jalsaRen.Core.Enums.RelationDirection.ParentToChild);
                if (cartToProjectRelation != null)
                {
                    // ItemGUID2 is the far end of the relation; the table name stored here later
                    // decides between the "Leads" and "Projects" parameter.
                    superiorItemIdentifierToSearchByRelationDirection = new ItemIdentificator(cartToProjectRelation.GetGuid("ItemGUID2").Value, relatedDataTable);
                    // Stops at the first table with a match, so later tables are not searched.
                    break;
                }
            }

            // Runs only after the search because the relations it deletes are the ones the search
            // reads.
            base.RemoveAllRelations(item, out relationsToBeCreatedInOrderToKeepOriginalRelation);

            // With no captured item nothing is queued; for a table other than Leads or Projects
            // both GUID parameters would be null.
            if (superiorItemIdentifierToSearchByRelationDirection is null) return;
            //QJ 4086: Wrong cart price
            ItemStore.InsertIntoQueuedJobs("jalsaRenSPLocal_SumarizeCartsPricesOnProjectsAndLeads", new[] {
                    new DbQueryParameter("@LeadGUID", superiorItemIdentifierToSearchByRelationDirection.FolderName == "Leads" ? (Guid?)superiorItemIdentifierToSearchByRelationDirection.ItemGuid : null),
                    new DbQueryParameter("@ProjectGUID", superiorItemIdentifierToSearchByRelationDirection.FolderName == "Projects" ? (Guid?)superiorItemIdentifierToSearchByRelationDirection.ItemGuid : null),
                    new DbQueryParameter("@ItemChanged", DateTime.Now) });
        }
    }
}
