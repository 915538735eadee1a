/*
 * Adapts the base actions executor to an open detail form. System variables for actions are built
 * from the current on-screen values of the container and its parent form. Relation variables come
 * from the form's relation controls. Lock and set-value actions reach the form's controls as well
 * as going through the base class. The container is captured once in the constructor, and its
 * parent form is read again on each use.
 */
using System;
using System.Collections.Generic;

using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Data.BusinessObjects;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Workflow;
using ActionEventType = jalsaRen.Core.Enums.ActionEventType;

namespace jalsaRen.Core.GUI.Workflow
{
    public class OutlookFormActionsExecutor : ActionsExecutor
    {
        protected readonly IOutlookItemContainer outlookItemContainer;

        public OutlookFormActionsExecutor(IOutlookItemContainer outlookItemContainer, BusinessObject businessObject)
            : base(outlookItemContainer.ItemStore, businessObject)
        {
            this.outlookItemContainer = outlookItemContainer;
        }

        private IDataItemDetailForm ParentForm => outlookItemContainer.ParentItemDetailForm;

        #region System fields reading/writing support

        protected override Dictionary<string, OutlookItem> GetReplaceSystemVariables()
        {
            var result = base.GetReplaceSystemVariables();

            // Dictionary.Add throws if the base already defines CURRENT_CONTAINER_ITEM. The
            // indexer on the next line instead overwrites any CURRENT_ITEM the base supplied, so
            // the form-based snapshot replaces it.
            result.Add("CURRENT_CONTAINER_ITEM", GetCurrentContainerItem());
            result["CURRENT_ITEM"] = this.GetCurrentItem();

            return result;
        }

        protected override IEnumerable<RelationFieldSystemVariableDescriptor> GetRelationFieldsSystemVariables()
        {
            foreach (var relationControl in DataItemContainerHelper.GetRelationControls<IRelationControl>(this.ParentForm))
            {
                // Yields one descriptor per relation control, named after the control's field plus
                // "_RELATION_ITEM". If nothing is selected, or loading the selected item returns
                // null, a fake item for the selected folder is created, so every control still
                // yields a variable.
                yield return new RelationFieldSystemVariableDescriptor(
                    relationControl.Field + "_RELATION_ITEM",
                    relationControl.RelationType,
                    (relationControl.SelectedItemGuid.HasValue
                        ? this.itemStore.LoadItem(relationControl.SelectedItemGuid.Value, relationControl.SelectedItemFolderName)
                        : null) ??
                    OutlookItem.CreateFakeItem(relationControl.SelectedItemFolderName, default));
            }
        }

        #region System fields support for 'LOCK' action

        protected override void LockForm()
        {
            base.LockForm();
            this.ParentForm.LockForm();
        }

        protected override void LockField(string fieldName)
        {
            base.LockField(fieldName);
            this.ParentForm.LockControl(fieldName);
        }
        #endregion

        #region System fields support for 'SetFieldValue' action
        protected override void SetFieldValue(ActionEventType eventType, string fieldName, object value)
        {
            // Values are only pushed into controls while the form is loading; for any other event
            // the call does nothing.
            if (eventType != ActionEventType.OnLoading)
            {
                return;
            }

            var fieldControls = this.outlookItemContainer.Controls.GetFieldControls(fieldName);
            if (fieldControls.IsEmpty())
            {
                // For a cart, a field with no control in the main container is looked up in the
                // goods-in-cart container, which requires the container to implement
                // ICartDataItemContainer.
                if (this.outlookItemContainer.FolderName == "Carts")
                {
                    if (!(this.outlookItemContainer is ICartDataItemContainer cartDataItemContainer))
                    {
                        throw new InvalidOperationException($"Cart item container should implement '{nameof(ICartDataItemContainer)}' interface");
                    }
                    fieldControls = cartDataItemContainer.GoodsInCartContainer.Controls.GetFieldControls(fieldName);
                }

                // Throws when neither container has a control for the field, rather than silently
                // skipping the value.
                if (fieldControls.IsEmpty())
                {
                    throw new InvalidOperationException($"Could not set field value because editor control could not be found by '{fieldName}' field name");
                }
            }

            // A field can map to several controls, and each receives the same value.
            foreach (var onControl in fieldControls)
            {
                OutlookItemContainerHelper.SetControlValue(onControl, value);
            }
        }
        #endregion
        #endregion

        #region Private methods

        private OutlookItem GetCurrentContainerItem()
        {
            // Builds a snapshot by copying the stored data item into a new OutlookItem and then
            // overlaying the container's current control values, so actions see edits that are not
            // yet saved.
            var result = new OutlookItem(this.outlookItemContainer.DataItem.ItemGuid,
                this.outlookItemContainer.DataItem.FolderName, 0);
            this.outlookItemContainer.DataItem.CopyTo(result);
            OutlookItemContainerHelper.SaveIntoOutlookItem(this.outlookItemContainer, result);
            return result;
        }

        private OutlookItem GetCurrentItem()
        {
            // Same snapshot technique as GetCurrentContainerItem, but it starts from the
            // executor's own data item and reads values from the whole parent form instead of the
            // container.
            var result = new OutlookItem(this.dataItem.ItemGuid, dataItem.FolderName, 0);
            dataItem.CopyTo(result);
            OutlookItemContainerHelper.SaveIntoOutlookItem(this.ParentForm, result);
            return result;
        }
        #endregion
    }
}
