/*
 * Keeps a contact picker in step with the parent picker it is given through ParentRelationTextBox,
 * in both directions. When the user picks a value here, the parent is prefilled through
 * SetRelatedCompany. The parent's resulting selection is remembered, so a later pick only
 * overwrites the parent while it still holds that prefilled value. Each time the popup opens, its
 * list is narrowed to items related to the parent's selection. ParentRelationTextBox must be
 * assigned before the user edits or opens the popup, because both handlers dereference it without
 * a null check.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.FormsCommon.Helpers;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Filtering;

namespace jalsaRen.Core.FormsCommon.Controls
{
    public class ChildContactsTextBox : jalsaRenSingleRelationTextBox
    {
        private ParentContactsTextBox parentRelationTextBox;
        /// <summary>
        /// The parent's selection as read back right after the last prefill; it stays null until
        /// the first prefill.
        /// </summary>
        private Guid? lastPrefilledCompanyGuid = null;

        public ChildContactsTextBox()
        {
            // The filter is rebuilt on every open, so it follows whatever the parent holds at that
            // moment.
            this.Popup += (sender, e) => { SetRelatedItemsFilter(); };
            this.EditValueChangedByUser += OnEditValueChangedByUser;
        }

        public ParentContactsTextBox ParentRelationTextBox
        {
            get { return parentRelationTextBox; }
            set
            {
                // The setter works only once: any later assignment throws, even of null. Assigning
                // null while nothing is set is ignored.
                if (this.parentRelationTextBox != null)
                {
                    throw new InvalidOperationException("The control was already set");
                }
                if (value != null)
                {
                    this.parentRelationTextBox = value;
                }
            }
        }

        protected override void OnNewRelatedItemCreated(LinkEventArgs args)
        {
            base.OnNewRelatedItemCreated(args);

            // Only an empty, editable box is filled, so a value already chosen is never replaced.
            if (IsFilled || !this.IsEditable)
            {
                return;
            }

            Guid? contactItemIdentifier = RelationControlsHelper.GetContactItemIdentifier(args.ParentItemDataProvider);
            if (!contactItemIdentifier.HasValue)
            {
                return;
            }

            // The value is set by code, then marked as not changed, so the automatic fill is not
            // reported as an edit.
            this.SetControlValue(contactItemIdentifier);
            ((jalsaRen.Core.GUI.Interfaces.IIsChanged)this).MakeNotChanged();
        }

        private void OnEditValueChangedByUser(object sender, ChangedEventArgs e)
        {
            if (this.EditValue == null)
            {
                return;
            }

            // If the parent holds a value the user chose (for example G1 while the recorded value
            // is null or G2), it is left alone. If the parent is empty, or still holds what was
            // prefilled, it is overwritten.
            if (parentRelationTextBox.IsFilled &&
                this.lastPrefilledCompanyGuid != parentRelationTextBox.SelectedItemGuid)
            {
                return;
            }

            this.parentRelationTextBox.SetRelatedCompany((Guid)this.EditValue);
            // The parent's value is read back after the call, instead of this box's value, so the
            // comparison above uses what the parent actually holds.
            this.lastPrefilledCompanyGuid = parentRelationTextBox.SelectedItemGuid;
        }

        private void SetRelatedItemsFilter()
        {
            // Clearing first means an empty parent or an empty relation list leaves the popup
            // unfiltered.
            this.ClearPopupFilter();

            if (!this.parentRelationTextBox.SelectedItemGuid.HasValue)
            {
                return;
            }

            Guid[] relatedContactIds = GetRelatedContacts();
            if (relatedContactIds.IsEmpty())
            {
                return;
            }

            var relatedGuidSet = new HashSet<Guid>();
            relatedGuidSet.UnionWith(relatedContactIds);

            // The current selection is kept visible even when it is unrelated: related {A, B} with
            // C selected gives {A, B, C}.
            if (this.SelectedItemGuid.HasValue)
            {
                Guid currentSelectedGuid = this.SelectedItemGuid.Value;
                if (!relatedGuidSet.Contains(currentSelectedGuid))
                {
                    relatedGuidSet.Add(currentSelectedGuid);
                }
            }

            // The filter is built from the parent's text and the id set, and placed on the popup
            // view's first column.
            ColumnFilterInfo FilterInfo = new ItemIdentifierFilterBuilder().BuildContactsOfCompanyFilter(parentRelationTextBox.Text, relatedGuidSet.ToArray());
            (this.Properties.PopupView as ColumnView).Columns[0].FilterInfo = FilterInfo;
        }

        private Guid[] GetRelatedContacts()
        {
            // Asks for items related to the parent's selected id under "Contacts"; the caller has
            // already checked HasValue.
            return new jalsaRen.Core.Data.RelationsManager(ItemStore).GetAnyRelatedItemIdentifiers(this.parentRelationTextBox.SelectedItemGuid.Value, "Contacts");
        }
    }
}
