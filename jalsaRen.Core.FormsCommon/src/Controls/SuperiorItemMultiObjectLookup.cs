/*
 * Lookup for choosing a superior item that, when the user changes it, prefills linked contact and
 * company boxes with the items related to that superior item. Projects, leads and carts use the
 * "CONTACTPERSON" and "CUSTOMER" relations, while tasks use "CONTACT" and "COMPANY". It remembers
 * the Guids it last prefilled, so it replaces only values it set itself and never a different
 * value the user chose. When created as a new related item, it fills itself from the parent's data
 * provider and replaces a converted lead with its project.
 */
using System;
using System.ComponentModel;
using System.Linq;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.FormsCommon.Controls
{
    /// <summary>
    /// Represents a multi object lookup control dedicated to superior items.
    /// </summary>
    public class SuperiorItemMultiObjectLookup : jalsaRenMultiObjectLookup
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SuperiorItemMultiObjectLookup"/> class.
        /// </summary>
        public SuperiorItemMultiObjectLookup()
        {
            // Prefilling runs only on changes the base class reports as made by the user.
            EditValueChangedByUser += new EventHandler<ChangedEventArgs>(OnSuperiorItemEditValueChangedByUser);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the company box.
        /// </summary>
        /// <value>
        /// The company box.
        /// </value>
        [DefaultValue(null)]
        public jalsaRenSingleRelationTextBox CompanyBox { get; set; }

        /// <summary>
        /// Gets or sets the contact box.
        /// </summary>
        /// <value>
        /// The contact box.
        /// </value>
        [DefaultValue(null)]
        public jalsaRenSingleRelationTextBox ContactBox { get; set; }

        #endregion

        #region Protected methods

        /// <summary>
        /// Occurs after a new relation was created.
        /// </summary>
        /// <param name="args">The <see cref="LinkEventArgs"/> instance containing the event data.</param>
        protected override void OnNewRelatedItemCreated(LinkEventArgs args)
        {
            base.OnNewRelatedItemCreated(args);

            // A value that is already present is kept.
            if (IsFilled)
            {
                return;
            }

            if (String.IsNullOrEmpty(args.ParentTableName) || String.IsNullOrEmpty(args.ChildTableName))
            {
                return;
            }

            // An empty relation type means this parent table has no superior-item relation, so
            // nothing is prefilled.
            string superiorItemRelationType = Relation.GetSuperiorItemRelationType(
                args.ParentTableName);
            if (String.IsNullOrEmpty(superiorItemRelationType))
            {
                return;
            }

            // The permission key is the key used to read the superior item from the parent's data
            // provider.
            string permissionKey = jalsaRen.Core.Data.RelationTypeToPermissionKeyMappings.GetPermissionKey(
                args.ParentTableName,
                superiorItemRelationType);
            if (String.IsNullOrEmpty(permissionKey))
            {
                return;
            }

            // A missing entry or one of another type ends the prefill.
            ItemIdentificator itemIdentificator = args.ParentItemDataProvider[permissionKey] as ItemIdentificator;
            if (itemIdentificator == null)
            {
                return;
            }

            // A lead that has been converted is swapped for its project in "Projects"; an
            // unconverted lead stays as the lead.
            if (itemIdentificator.FolderName == "Leads")
            {
                LeadsHelper helper = new LeadsHelper(ItemStore);
                Guid? projectGuid = helper.GetConvertedProject(itemIdentificator.ItemGuid);
                if (projectGuid != null)
                {
                    itemIdentificator = new ItemIdentificator(projectGuid.GetValueOrDefault(), "Projects");
                }
            }

            // Only folders listed in this lookup's DataTables are accepted; for example, a
            // "Projects" identifier is dropped when DataTables lacks "Projects".
            if (!DataTables.Contains(itemIdentificator.FolderName))
            {
                return;
            }
            SetValue(itemIdentificator);
            // Reset so the prefilled value counts as the initial value and not as an edit.
            IsChanged = false;
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Called when the value is changed by the user..
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void OnSuperiorItemEditValueChangedByUser(object sender, EventArgs e)
        {
            // Nothing is cleared when the lookup lacks either a folder or an item.
            if (String.IsNullOrEmpty(SelectedItemFolderName) || !SelectedItemGuid.HasValue)
            {
                return;
            }

            // Both boxes are refreshed from the newly selected superior item, contact first.
            SetContactBox();
            SetCompanyBox();
        }

        /// <summary>
        /// Sets the company.
        /// </summary>
        public void SetCompanyBox()
        {
            if (CompanyBox == null)
            {
                return;
            }

            // A box holding a value other than the one last prefilled is left alone. Example: this
            // lookup prefilled company A and the user then picked B, so B differs from A and B
            // stays. If the box is empty, or still holds A, it is replaced.
            if (CompanyBox.IsFilled &&
                lastPrefilledCompanyGuid != CompanyBox.SelectedItemGuid)
            {
                return;
            }

            string relationType = null;
            // Any folder not listed leaves relationType null, and the company box is not touched.
            switch (SelectedItemFolderName)
            {
                case "Projects":
                case "Leads":
                case "Carts":
                    relationType = "CUSTOMER";
                    break;
                case "Tasks":
                    relationType = "COMPANY";
                    break;
            }

            if (String.IsNullOrEmpty(relationType))
            {
                return;
            }

            SetControl(CompanyBox, "Companies", relationType);
            // Records whatever the box now holds, including null after it was cleared, for the
            // overwrite check above.
            lastPrefilledCompanyGuid = CompanyBox.SelectedItemGuid;
        }

        /// <summary>
        /// Sets the contact.
        /// </summary>
        public void SetContactBox()
        {
            if (ContactBox == null)
            {
                return;
            }

            // Same rule as for the company box: only empty boxes or this lookup's own last prefill
            // are replaced.
            if (ContactBox.IsFilled &&
                lastPrefilledContactGuid != ContactBox.SelectedItemGuid)
            {
                return;
            }

            string relationType = null;
            // Any folder not listed leaves relationType null, and the contact box is not touched.
            switch (SelectedItemFolderName)
            {
                case "Projects":
                case "Leads":
                case "Carts":
                    relationType = "CONTACTPERSON";
                    break;
                case "Tasks":
                    relationType = "CONTACT";
                    break;
            }

            if (String.IsNullOrEmpty(relationType))
            {
                return;
            }

            SetControl(ContactBox, "Contacts", relationType);
            lastPrefilledContactGuid = ContactBox.SelectedItemGuid;
        }

        private void SetControl(jalsaRenSingleRelationTextBox control, string folderName, string relationType)
        {
            // Read-only boxes are neither filled nor cleared.
            if (control.ReadOnly)
            {
                return;
            }
            var relatedItemGuid = GetRelatedItemGuidOnSuperiorItem(folderName, relationType);
            // A related Guid is used only if that item exists in the target folder; otherwise the
            // box is cleared, so a value from the previous superior item does not stay.
            if (relatedItemGuid.HasValue &&
                control.ItemStore.ItemExists(relatedItemGuid.Value, folderName))
            {
                control.SetCurrentRelationInfo(relatedItemGuid.Value);
            }
            else
            {
                control.EditValue = null;
            }
        }

        private Guid? GetRelatedItemGuidOnSuperiorItem(string folderName, string relationType)
        {
            // Single item linked to the selected superior item through the given relation type
            // within the folder, or null.
            return new jalsaRen.Core.Data.RelationsManager(ItemStore).GetSingleRelatedItemGuid(
                SelectedItemGuid.Value,
                relationType,
                folderName);
        }

        #endregion

        #region Fields

        /// <summary>
        /// Last Guids this lookup wrote into the company and contact boxes; they start as null.
        /// </summary>
        Guid? lastPrefilledCompanyGuid;
        Guid? lastPrefilledContactGuid;

        #endregion
    }
}
