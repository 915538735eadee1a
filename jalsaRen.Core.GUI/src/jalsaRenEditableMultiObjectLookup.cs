namespace jalsaRen.Core.GUI
{
    using DevExpress.XtraEditors;
    using DevExpress.Xpo;
    using DevExpress.Xpo.Metadata;
    using jalsaRen.Core.Data;
    using jalsaRen.Core.Extensions;
    using jalsaRen.Core.GUI.Data.DatabaseObjectDescriptors;
    using jalsaRen.Core.Interfaces;
    using System;
    using System.ComponentModel;
    using System.Reflection;

    /// <summary>
    /// LookUpEdit for list of 1:1 relationships. With possibility of having unbound value. 
    /// </summary>
    public class jalsaRenEditableMultiObjectLookup : jalsaRenMultiObjectLookup
    {
        #region Properties

        /// <summary>
        /// The text lives on the unbound descriptor found in the data source, so reading or writing
        /// it throws when that row is missing.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public string UnboundItemText { get { return GetUnboundItem().FileAs; } set { GetUnboundItem().FileAs = value; } }

        /// <summary>
        /// Name of field, which will be saved in the OutlookItem with custom text.
        /// </summary>
        [Category("jalsaRen"), Description("Column name for custom value."), Browsable(true)]
        public string CustomTextColumn { get; set; }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public XPServerCollectionSource DataSource { get { return Properties.DataSource as XPServerCollectionSource; } }

        /// <summary>
        /// Always true: this control accepts a free-text value besides real relations.
        /// </summary>
        public override bool AllowAddNonRelationValue
        {
            get { return true; }
        }

        #endregion // Properties

        #region Constructor

        public jalsaRenEditableMultiObjectLookup()
            : base(Assembly.GetCallingAssembly())
        {
            this.Properties.ShowAddAsText = true;
        }

        private jalsaRen.Core.GUI.Data.DatabaseObjectDescriptors.IDatabaseObjectDescriptor GetUnboundItem()
        {
            // The unbound entry is looked up by the fixed UNBOUND_ITEM_GUID rather than cached, so
            // it reflects the current data source contents.
            var descriptor = GetDatabaseObjectDescriptor(ApplicationSettings.UNBOUND_ITEM_GUID);
            if (descriptor == null)
                throw new InvalidOperationException("Unable to find unbound item in the data source");

            return descriptor;
        }
        #endregion // Constructor

        /// <summary>
        /// A real relation wins over the custom text; the text column is read only when no related
        /// item is found.
        /// </summary>
        public override void LoadItem(OutlookItem diItem, bool isUpdating)
        {
            string folderName;
            var item = GetRelatedItem(diItem, out folderName);
            if (item != null)
            {
                SetValue(item.Value, folderName);
            }
            else
            {
                UnboundItemText = diItem.GetString(CustomTextColumn);
                SetValue(ApplicationSettings.UNBOUND_ITEM_GUID);
            }

            // Loading sets the value programmatically, so the change flag is cleared to keep a
            // fresh load from counting as an edit.
            IsChanged = false;
        }

        protected override object CreateDataSource()
        {
            var classInfo = Session.GetClassInfo(DatabaseObjectDescriptor);
            return new XPServerCollectionSource(Session, classInfo) {AllowEdit = true};
        }

        protected override void ReloadData()
        {
            // The unbound text exists only in memory, so it is kept across the reload and written
            // back, otherwise the reload would lose it.
            var unboundItemText = UnboundItemText;

            // Session data cache is dropped, so we must reset the datasource property to reload data
            Session.DropIdentityMap();
            DataSource.Reload();

            UnboundItemText = unboundItemText;
        }

        /// <summary>
        /// Find the item which is 1:1 related to specified item and exists in the sessions data tables.
        /// </summary>
        /// <param name="item">Register to find related item to</param>
        /// <param name="folderName">Output name of datatable in which related item was found or null if not found</param>
        /// <returns>Registers identificator of 1:1 related item or null if 1:1 relation does not exist.</returns>
        private Guid? GetRelatedItem(OutlookItem item, out string folderName)
        {
            // Stays null when no table holds a relation, matching the null return.
            folderName = null;

            // check each source table
            foreach (var sourceTable in DataTables)
            {
                // load relation in this table
                var relationInfo = new jalsaRen.Core.Data.RelationsManager(ItemStore).GetSingleRelatedItemIdentificator(item.ItemGuid, RelationType, sourceTable);

                // if relations exists, we are also sure, that there is 1:1 relation in source table
                if (relationInfo != null)
                {
                    // The first table with a relation wins; later tables are not searched.
                    folderName = relationInfo.FolderName;
                    return relationInfo.ItemGuid;
                }
            }

            return null;
        }

        public override bool SaveIntoItem(OutlookItem diItem)
        {
            // Writing null when a real item is chosen clears any earlier custom text, so the field
            // and the relation never both hold a value.
            diItem.SetString(CustomTextColumn, (IsUnboundItemSelected() ? UnboundItemText : null));

            return base.SaveIntoItem(diItem);
        }

        public override bool SaveAdditionalData(OutlookItem item)
        {
            Relation relation = null;

            // if unbound item is selected, only relation has to be removed (custom value already saved to item), but we have to prepare new relation, which will be saved if the item changes
            // prepare new relation also after save if this item has changed and selected item is not unbound
            if (IsUnboundItemSelected())
            {
                // With the unbound item chosen, the old relations are removed; any relation handed
                // back is saved just below.
                RemoveAllRelations(item, out relation);
            }
            else
            {
                base.SaveAdditionalData(item);
            }

            // save prepared relation
            if (relation != null)
            {
                relation.SaveRelation(ItemStore);
            }

            // Cleared after every save path, including the unbound one, so the next save does
            // nothing until the user edits again.
            IsChanged = false;

            return true;
        }


        private bool IsUnboundItemSelected()
        {
            // False when nothing is selected, so an empty selection takes the real-relation save
            // path.
            return this.SelectedItemGuid.HasValue && this.SelectedItemGuid.Value == ApplicationSettings.UNBOUND_ITEM_GUID;
        }

        private void UpdateDetailButtonState()
        {
            bool canEnableDetailButton = false;
            // The detail button needs both a guid and a folder; the unbound item has no folder, so
            // it leaves the button disabled.
            if (SelectedItemGuid.HasValue && !string.IsNullOrEmpty(SelectedItemFolderName))
            {
                canEnableDetailButton = ItemStore.ItemExists(SelectedItemGuid.Value, SelectedItemFolderName);
            }
            Properties.UpdateDetailButtonState(canEnableDetailButton);
        }

        protected override void OnLookUpEditValueChanged(System.EventArgs e)
        {
            // The button state is skipped while the popup is open, since the value can still
            // change as the user browses the list.
            if (!IsPopupOpen)
            {
                UpdateDetailButtonState();
            }
            IsChanged = true;
        }
    }
}
