/*
 * Company picker paired with the contact picker. When the popup opens, it narrows the list to the
 * companies related to the selected contact. The contact control calls SetRelatedCompany to fill
 * in a picked contact's company, raising the same changing and changed events as a user edit. A
 * newly created related item can also prefill it from the parent item. ChildRelationTextBox must
 * be assigned before the popup opens, because the filter reads the contact control's selection.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.FormsCommon.Helpers;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Filtering;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using System;
using EventArgs = System.EventArgs;

namespace EFLead.Controls
{
   public class EditableParentContactsTextBox : jalsaRenEditableSingleRelationTextBox
   {
      private EditableChildContactsTextBox childRelationTextBox;

      public EditableParentContactsTextBox()
      {
         Popup += (sender, e) => SetRelatedItemsFilter();
      }

      protected override void OnNewRelatedItemCreated(LinkEventArgs args)
      {
         base.OnNewRelatedItemCreated(args);

         // Leaves an existing value or a read-only control untouched.
         if (IsFilled
          || !IsEditable)
            return;

         // Takes the company identifier from the parent item, or else returns related text through
         // relatedText.
         var companyIdentificator = RelationControlsHelper.GetCompanyItemIdentifierOrRelatedTextValue(args.ParentItemDataProvider, out var relatedText);
         var relatedCompanyGuid = companyIdentificator;
         if (relatedCompanyGuid != null)
         {
            // Marks the control as unchanged so the prefilled company does not count as a user
            // edit.
            SetControlValue(relatedCompanyGuid);
            ((IIsChanged)this).MakeNotChanged();
         }
         else if (!string.IsNullOrEmpty(relatedText))
         {
            SetControlValueFromString(relatedText);
         }
      }

      public EditableChildContactsTextBox ChildRelationTextBox
      {
         get => childRelationTextBox;
         set
         {
            // Once a control is stored, any further assignment throws; a null assignment before
            // that leaves the field empty.
            if (childRelationTextBox != null)
               throw new InvalidOperationException("The control was already set");

            if (value != null)
               childRelationTextBox = value;
         }
      }

      public void SetRelatedCompany(Guid contactGuid)
      {
         // Acts only when the contact has a single related company; with none, the current value
         // stays.
         var relatedCompanyGuid = GetRelatedCompany(contactGuid);
         if (!relatedCompanyGuid.HasValue)
            return;

         var prevValue = EditValue;

         // Raising the changing event first lets its handlers cancel before the value is replaced.
         var args = new DevExpress.XtraEditors.Controls.ChangingEventArgs(prevValue, relatedCompanyGuid);
         InvokeEditValueChangingByUser(args);
         if (args.Cancel)
            return;

         SetCurrentRelationInfo(relatedCompanyGuid.Value);

         // The changed event carries the value held before the update.
         InvokeEditValueChangedByUser(new ChangedEventArgs(prevValue));
      }

      private void SetRelatedItemsFilter()
      {
         // With no popup columns there is nothing to filter, and any existing filter is also left
         // in place.
         if (Properties.PopupView.Columns.IsEmpty())
            return;

         ClearPopupFilter();

         // With no stored contact chosen, the list stays unfiltered.
         if (childRelationTextBox.EditValue == null
          || childRelationTextBox.SelectedItemGuid == null)
            return;

         var contactGuid = (Guid)childRelationTextBox.SelectedItemGuid;
         var contactText = childRelationTextBox.Text;

         // If there are no related companies it will load all companies, so skip if empty
         var intendedCompanies = GetRelatedCompanies(contactGuid);
         // An empty list would let every company show, so the filter is skipped.
         if (intendedCompanies.IsEmpty())
            return;

         var filter = new ItemIdentifierFilterBuilder()
           .BuildCompaniesOfContactFilter(contactText, intendedCompanies);
         Properties.PopupView.Columns[0].FilterInfo = filter;
      }

      private Guid? GetRelatedCompany(Guid contactGuid)
      {
         var relationManager = new RelationsManager(ItemStore);
         // Returns null unless the relation lookup yields one company, which SetRelatedCompany
         // treats as nothing to fill.
         return relationManager.GetSingleRelatedItemGuid(contactGuid, "COMPANY", "Companies");
      }

      private Guid[] GetRelatedCompanies(Guid contactGuid)
      {
         var relationManager = new RelationsManager(ItemStore);
         return relationManager.GetAnyRelatedItemIdentifiers(contactGuid, "Companies", null);
      }
   }
}
