/*
 * Lets the user pick a company for a contact and keeps the choice consistent with a linked child
 * contact box. Each time the popup opens, the grid's first column is filtered to the companies
 * related to the contact in that child box. SetRelatedCompany fills the box with the one company
 * related to a given contact and raises the changing and changed events around it. When a new
 * related item is created, the box fills itself from the parent item's company and marks that
 * value as unchanged. Company lookups go through RelationsManager over the control's ItemStore.
 */
using System;
using DevExpress.XtraGrid.Views.Base;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.FormsCommon.Helpers;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Filtering;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.FormsCommon.Controls
{
    /// <summary>
    /// Represents a control that allows user to select a parent type contact.
    /// </summary>
    public class ParentContactsTextBox : jalsaRenSingleRelationTextBox
    {
        #region Fields

        /// <summary>
        /// Linked child contact box, assigned once through ChildRelationTextBox; its current value
        /// and text drive the popup filter.
        /// </summary>
        private ChildContactsTextBox childRelationTextBox;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ParentContactsTextBox"/> class.
        /// </summary>
        public ParentContactsTextBox()
        {
            // The filter is rebuilt on every popup so it follows whatever the child box holds at
            // that moment.
            Popup += (sender, e) =>
            {
                SetRelatedItemsFilter();
            };
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets related child contact control.
        /// </summary>
        public ChildContactsTextBox ChildRelationTextBox
        {
            get { return childRelationTextBox; }
            set
            {
                // Once a box is stored, any further assignment throws, even assigning null;
                // assigning null while nothing is stored is ignored.
                if (childRelationTextBox != null)
                {
                    throw new InvalidOperationException("The control was already set");
                }

                if (value != null)
                {
                    childRelationTextBox = value;
                }
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Sets related company.
        /// </summary>
        /// <param name="contactGuid">The contact identifier.</param>
        public void SetRelatedCompany(Guid contactGuid)
        {
            // Null means no single related company was found; the control then stays as it is and
            // no events are raised.
            var relatedCompany = GetRelatedCompany(contactGuid);
            if (!relatedCompany.HasValue)
            {
                return;
            }

            object oldValue = EditValue;

            // Handlers see the old EditValue and the nullable company Guid as the proposed value,
            // and any of them may cancel.
            var editValueChangingEventArgs = new DevExpress.XtraEditors.Controls.ChangingEventArgs(oldValue, relatedCompany);
            this.InvokeEditValueChangingByUser(editValueChangingEventArgs);
            if (editValueChangingEventArgs.Cancel)
            {
                return;
            } 
            
            // The relation is applied only when no handler cancelled, and the changed event then
            // reports the value from before the change.
            base.SetCurrentRelationInfo(relatedCompany.Value);
            InvokeEditValueChangedByUser(new ChangedEventArgs(oldValue));
        }

        #endregion

        #region Protected methods

        /// <summary>
        /// Occurs after the new related item was created.
        /// </summary>
        /// <param name="args">The <see cref="LinkEventArgs"/> instance containing the event data.</param>
        protected override void OnNewRelatedItemCreated(LinkEventArgs args)
        {
            base.OnNewRelatedItemCreated(args);

            // Fills only an empty, editable box, so an existing choice or a read-only box is never
            // overwritten.
            if (IsFilled || !IsEditable)
            {
                return;
            }

            var companyGuid = RelationControlsHelper.GetCompanyItemIdentifier(args.ParentItemDataProvider);
            if (!companyGuid.HasValue)
            {
                return;
            }

            // Marked as not changed so this automatic fill is not counted as an edit.
            SetControlValue(companyGuid);
            ((IIsChanged)this).MakeNotChanged();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Sets the related items filter.
        /// </summary>
        private void SetRelatedItemsFilter()
        {
            // With no columns there is nothing to filter, and the code below writes to Columns[0].
            if (Properties.PopupView.Columns.IsEmpty())
            {
                return;
            }

            // Clearing first means an empty child box, or a contact with no companies, leaves the
            // popup unfiltered rather than keeping the previous filter.
            base.ClearPopupFilter();

            if (childRelationTextBox.EditValue == null)
            {
                return;
            }

            Guid childGuid = childRelationTextBox.SelectedItemGuid.Value;
            string childString = childRelationTextBox.Text;

            Guid[] companies = GetRelatedCompanies(childGuid);
            if (companies.IsEmpty())
            {
                return;
            }

            // The filter, built from the child's display text and the company Guids, goes on the
            // first popup column.
            var columnFilter = new ItemIdentifierFilterBuilder().BuildCompaniesOfContactFilter(childString, companies);
            Properties.PopupView.Columns[0].FilterInfo = columnFilter;
        }

        private Guid? GetRelatedCompany(Guid contactGuid)
        {
            // Single item related through relation type "COMPANY" in folder "Companies", or null
            // when there is none.
            return new jalsaRen.Core.Data.RelationsManager(ItemStore).GetSingleRelatedItemGuid(
                contactGuid,
                "COMPANY",
                "Companies");
        }

        private Guid[] GetRelatedCompanies(Guid contactGuid)
        {
            // All identifiers related in "Companies"; the relation type argument is null.
            return new jalsaRen.Core.Data.RelationsManager(ItemStore).GetAnyRelatedItemIdentifiers(
                contactGuid,
                "Companies",
                null);
        }

        #endregion
    }
}
