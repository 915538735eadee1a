/*
 * Relation grid for the items of a marketing list, working through an
 * IMarketingItemDetailContainer that exposes the parent detail form and target-group
 * recalculation. Adding an item first offers to save unsaved changes in the parent form, then
 * opens a modal VelreTraForm. Deleting repeats that save check when the parent is a changed
 * "Marketing" detail form, then removes the item with its relations and flags the parent's email
 * campaign contact list as changed. After a batch delete the parent form is refreshed and the
 * target group recalculated before the base handling runs. Copying a record is switched off
 * because no menu item is returned.
 */
using System;
using System.Collections.Generic;
using DevExpress.Utils.Menu;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.FormsCommon;
using jalsaRen.Core.FormsCommon.Interfaces;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Grid;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Resources.Base;

namespace VelreTra.Controls
{
    class MarketingListRelationGrid : jalsaRenRelationDataGrid
    {
        readonly IMarketingItemDetailContainer marketingItemDetailContainer;

        public MarketingListRelationGrid(IMarketingItemDetailContainer marketingItemDetailContainer)
        {
            this.marketingItemDetailContainer = marketingItemDetailContainer;
        }

        /// <summary>
        /// These are resource keys for the base class's delete prompts. Both "remaining items"
        /// messages share the key DELETE_REMAINING_ITEMS.
        /// </summary>
        protected override string CanNotDeleteItemInModuleMessageKey { get { return "CANNOT_DELETE_ITEM_IN_MODULE"; } }
        protected override string CanNotDeleteItemInModulesMessageKey { get { return "CANNOT_DELETE_ITEM_IN_MODULES"; } }
        protected override string DeleteRemainingItemsInModuleMessageKey { get { return "DELETE_REMAINING_ITEMS"; } }
        protected override string DeleteRemainingItemsInModulesMessageKey { get { return "DELETE_REMAINING_ITEMS"; } }
        protected override string SingleItemRemoveMessageKey { get { return "SINGLE_ITEM_REMOVE"; } }
        protected override string MoreItemsRemoveMessageKey { get { return "MORE_ITEMS_REMOVE"; } }
        protected override string DeletingMessageKey { get { return "DELETING_ITEMS_TEXT"; } }
        protected virtual string ProgressDeletingMessageKey { get { return "PROGRESS_DELETING_ITEMS"; } }

        public override DXMenuItem CreateCopyRecordMenuItem()
        {
            return null;
        }

        protected override void NewMenuItemClick(object sender, EventArgs e)
        {
            // Any answer other than Yes cancels the new item. With Yes, the parent form is saved
            // before the new form opens.
            if (marketingItemDetailContainer.ParentItemDetailForm.IsChanged())
            {
                var result = MessageBoxHelper.Ask(RelationGridParent, GetFormsCommonResourceString("QUESTION_EDITMARKETINGLISTSAVE"), System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                if (result != System.Windows.Forms.DialogResult.Yes)
                    return;

                marketingItemDetailContainer.ParentItemDetailForm.SaveItem(false, true, true);
            }

            // The form is shown modally and disposed as soon as the dialog closes.
            using (var form = new VelreTraForm(RelationGridParent.FormManager, ItemStore, marketingItemDetailContainer))
            {
                form.ShowDialog();
            }
        }

        protected override bool DeleteItem(ILocalItemStore itemStore, string tableName, Guid itemGuid, ref List<Action> actionsOnAfterDeleteItem)
        {
            // Without a parent form, nothing is deleted and false is returned.
            if (RelationGridParent == null)
                return false;

            var dataItemDetailForm = RelationGridParent as IDataItemDetailForm;
            // The prompt appears only for a changed parent in the "Marketing" folder. Declining
            // returns false, so this item stays and is not deleted.
            if (dataItemDetailForm != null && dataItemDetailForm.FolderName == "Marketing" && dataItemDetailForm.IsChanged())
            {
                var result = MessageBoxHelper.Ask(RelationGridParent, GetFormsCommonResourceString("QUESTION_EDITMARKETINGLISTSAVE"), System.Windows.Forms.MessageBoxIcon.Question, System.Windows.Forms.MessageBoxDefaultButton.Button1);
                if (result != System.Windows.Forms.DialogResult.Yes)
                    return false;
                
                dataItemDetailForm.SaveItem(false, true, true);
            }

            // Deletes the item together with its relations. The parent item's campaign contact
            // list is then flagged as changed in the same store.
            itemStore.DeleteItemWithRelations(itemGuid, "MarketingList");
            MarketingHelper.SetEmailCampaignContactListChanged(RelationGridParent.ItemGuid, true, itemStore);
            return true;
        }

        protected override void OnAfterDeleteSelectedItems(List<Action> actionsOnAfterDeleteItem)
        {
            // The parent form is refreshed and the target group recalculated before the base class
            // processes the collected after-delete actions.
            marketingItemDetailContainer.ParentItemDetailForm.RefreshForm(false, false, false);
            marketingItemDetailContainer.RecalculateTargetGroup();

            base.OnAfterDeleteSelectedItems(actionsOnAfterDeleteItem);
        }

        protected override string GetItemFriendlyName(jalsaRen.Core.Data.ItemIdentificator removingItemIdentificator)
        {
            var item = ItemStore.LoadItem(removingItemIdentificator);
            // An item that cannot be loaded yields a null friendly name.
            if (item == null)
                return null;

            // Builds the name from the Contact field, passing the Company field as GetString's
            // second argument.
            return item.GetString("Contact", item.GetString("Company"));
        }

        /// <summary>
        /// Looks the key up in the shared cached resource manager instance.
        /// </summary>
        static string GetFormsCommonResourceString(string resourceKey)
        {
            return CachedResourceManager.Instance.GetResourceString(resourceKey);
        }
    }
}
