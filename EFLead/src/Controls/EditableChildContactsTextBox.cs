/*
 * Keeps a contact picker in step with a paired company picker. When the popup opens, it limits the
 * list to contacts related to the chosen company. When the user picks a contact, it asks the
 * company control to fill in that contact's company. When a new related item is created, it
 * prefills itself from the parent item. The company control must be assigned through
 * ParentRelationTextBox before any of these paths run, since each of them reads it.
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
using System.Collections.Generic;
using System.Linq;

namespace EFLead.Controls
{
   public class EditableChildContactsTextBox : jalsaRenEditableSingleRelationTextBox
   {
      /// <summary>
      /// The paired company control, stored once through ParentRelationTextBox and read by the
      /// popup filter and the user-change handler.
      /// </summary>
      private EditableParentContactsTextBox parentRelationTextBox;

      public EditableChildContactsTextBox()
      {
         // The filter is rebuilt every time the popup opens, so it reflects whichever company is
         // selected at that moment.
         Popup += (sender, e) => SetRelatedItemsFilter();
         EditValueChangedByUser += OnEditValueChangedByUser;
      }

      public EditableParentContactsTextBox ParentRelationTextBox
      {
         get => parentRelationTextBox;
         // Once a control is stored, any further assignment throws, even a null one; a null
         // assignment before that leaves the field empty.
         set
         {
            if (parentRelationTextBox != null)
               throw new InvalidOperationException("The control was already set");

            if (value != null)
               parentRelationTextBox = value;
         }
      }

      /// <summary>
      /// Always reports null and accepts only a null or empty value, because the list is narrowed
      /// by relation filters instead.
      /// </summary>
      public override string LookUpDataSource
      {
         get => null;
         set
         {
            if (!string.IsNullOrEmpty(value))
               throw new NotImplementedException("This property is not supported for this control");
         }
      }

      private Guid? SelectedCompanyGuid => ParentCompanyIsSelected
         ? (Guid?)parentRelationTextBox.EditValue
         : null;

      /// <summary>
      /// True when the company value is non-null and has non-empty text; an unbound company entry
      /// also passes, so callers check ParentUnboundCompanyIsSelected as well.
      /// </summary>
      private bool ParentCompanyIsSelected
      {
         get
         {
            var val = parentRelationTextBox.EditValue;
            return val != null
               && !string.IsNullOrEmpty(val.ToString());
         }
      }

      private bool ParentUnboundCompanyIsSelected => parentRelationTextBox.IsUnboundItemSelected;

      private Guid? SelectedContactGuid => ContactIsSelected
         ? (Guid?)EditValue
         : null;

      private bool ContactIsSelected
      {
         get
         {
            var val = EditValue;
            return val != null
               && !string.IsNullOrEmpty(val.ToString());
         }
      }


      /// <summary>
      /// The company guid the parent held right after this control last prefilled it, used to tell
      /// an auto-filled company from one the user picked.
      /// </summary>
      private Guid? lastPrefilledCompanyGuid;

      protected override void OnNewRelatedItemCreated(LinkEventArgs args)
      {
         base.OnNewRelatedItemCreated(args);

         // Skips prefilling when a value is already present or the control is read-only, so an
         // existing choice is kept.
         if (IsFilled
          || !IsEditable)
            return;

         // Set contact value after it is created and if contact relations contain reference to the created item
         var contactIdentificator = RelationControlsHelper.GetContactItemIdentificatorOrRelatedTextValue(args.ParentItemDataProvider, out var relatedText);
         var relatedContactGuid = contactIdentificator?.ItemGuid;
         if (relatedContactGuid != null)
         {
            // Marks the control as unchanged so the prefilled contact does not count as a user
            // edit.
            SetControlValue(relatedContactGuid);
            ((IIsChanged)this).MakeNotChanged();
         }
         else if (!string.IsNullOrEmpty(relatedText))
         {
            // Fallback when no contact guid was found but the parent item supplied related text.
            SetControlValueFromString(relatedText);
         }
      }

      private void OnEditValueChangedByUser(object sender, ChangedEventArgs e)
      {
         // Only a guid value, meaning a stored contact, drives company prefill; typed text or an
         // empty value is ignored.
         if (!(EditValue is Guid))
            return;

         // If another related company is already set, we do not modify the value
         if (parentRelationTextBox.IsFilled && lastPrefilledCompanyGuid != parentRelationTextBox.SelectedItemGuid)
            return;

         // Else set company into parent relation
         parentRelationTextBox.SetRelatedCompany((Guid)EditValue);
         // Recorded even when no single company was found and the parent kept its old value.
         lastPrefilledCompanyGuid = parentRelationTextBox.SelectedItemGuid;
      }

      private void SetRelatedItemsFilter()
      {
         // Cleared first so that when the early returns below apply, no stale filter is left and
         // the full list shows.
         ClearPopupFilter();

         if (!ParentCompanyIsSelected || ParentUnboundCompanyIsSelected)
            return;

         var intendedContacts = new HashSet<Guid>();
         // A null result from the relation lookup is treated as an empty set.
         intendedContacts.UnionWith(GetRelatedContacts() ?? new Guid[0]);

         // If there are no set contacts it will load all contacs, so skip if empty
         if (intendedContacts.IsEmpty())
            return;

         // Adds the current stored contact so it stays visible in the list even when it is not
         // related to the company.
         if (ContactIsSelected && !IsUnboundItemSelected)
         {
            var currentContact = SelectedContactGuid.Value;
            if (!intendedContacts.Contains(currentContact))
               intendedContacts.Add(currentContact);
         }

         var filter = new ItemIdentifierFilterBuilder()
           .BuildContactsOfCompanyFilter(parentRelationTextBox.Text, intendedContacts.ToArray());
         // The filter is applied to the first popup column.
         Properties.PopupView.Columns[0].FilterInfo = filter;
      }

      private Guid[] GetRelatedContacts()
      {
         var relationManager = new RelationsManager(ItemStore);
         // Reached only after the caller has confirmed that a bound company is selected, so the
         // guid cast has a value.
         return relationManager.GetAnyRelatedItemIdentifiers((Guid)parentRelationTextBox.SelectedItemGuid, "Contacts", null);
      }
   }
}
