/*
 * Shows the active marketing list sources in a grid and lets the user add, rename or delete them.
 * LoadSettings reads the store into a list that the grid is bound to, and into a Guid-keyed
 * dictionary that maps the focused row back to its source. Adding and deleting reload both
 * collections from the store, while an edit only updates the in-memory name. Focus changes switch
 * edit and delete on or off, so system sources stay read-only.
 */
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Administration.AdministrationPage.Controls;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.WebService;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace jalsaRen.Core.Administration.Pages.MarketingListSources
{
    /// <summary>
    /// Grid row for one stored source. ItemID and System are fixed once the row is built, while
    /// FileAs stays settable so an edit can change the shown name without a reload.
    /// </summary>
    internal class MarketingListSource
    {
        public Guid ItemID
        {
            get;
            private set;
        }

        public string FileAs
        {
            get;
            set;
        }

        public bool System
        {
            get;
            private set;
        }

        public MarketingListSource(Guid itemGuid, string fileAs, bool system)
        {
            ItemID = itemGuid;
            FileAs = fileAs;
            System = system;
        }

        /// <summary>
        /// The shown name comes from the field named by the current two-letter language code, not
        /// from FileAs. Convert.ToString turns a missing value into an empty string, and System
        /// defaults to false when the item has no such flag.
        /// </summary>
        public MarketingListSource(OutlookItem item)
        {
            ItemID = item.ItemGuid;
            FileAs = Convert.ToString(item[ApplicationSettings.TwoLetterLangCode]);
            System = item.GetBoolean("System", false).Value;
        }
    }

    public partial class MarketingListSourcesPage : AdministrationPageBase
    {
        /// <summary>
        /// This is the grid's data source. It is cleared and refilled in place, so the binding set
        /// in EndInitUserInterface stays valid.
        /// </summary>
        private List<MarketingListSource> sourcesList = new List<MarketingListSource>();
        /// <summary>
        /// Holds the same objects as sourcesList, keyed by item Guid so GetSelectedItem can find
        /// the focused row's source.
        /// </summary>
        private Dictionary<Guid, MarketingListSource> sources = new Dictionary<Guid, MarketingListSource>();

        public override int Index
        {
            get
            {
                return 5;
            }
        }

        public override AdminPageEditAbilityEnum EditAbility
        {
            get
            {
                return AdminPageEditAbilityEnum.New | AdminPageEditAbilityEnum.Edit | AdminPageEditAbilityEnum.Delete;
            }
        }

        public MarketingListSourcesPage()
        {
            InitializeComponent();
        }

        public override void LoadPage()
        {
            LoadSettings();
        }

        public override void OnNew()
        {
            using (NewMarketingListSourceDialog dlg = new NewMarketingListSourceDialog(AdministrationInterface))
            {
                if (dlg.ShowDialog() != DialogResult.OK)
                    return;

                // The dialog has already saved the item, so the page reloads from the store to
                // show it.
                LoadSettingsAndRefreshData();
            }
        }

        public override void OnEdit()
        {
            // The flag is false when no row or a system row is focused (see
            // gvMarketingList_FocusedRowChanged). This also stops a double-click or Enter from
            // opening the dialog.
            if (!AdministrationInterface.EditEnabled)
                return;

            MarketingListSource existingItem = GetSelectedItem();
            if (existingItem == null)
                return;

            // Passing the current name and ItemID puts the dialog into edit mode. It then loads
            // and overwrites the stored item and leaves that item out of its duplicate-name check.
            using (NewMarketingListSourceDialog dlg = new NewMarketingListSourceDialog(AdministrationInterface, existingItem.FileAs, existingItem.ItemID))
                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    // Only the in-memory row is renamed; the dialog has already written the store,
                    // so no reload is needed.
                    existingItem.FileAs = dlg.SourceName;
                    gvMarketingList.RefreshData();
                }
        }

        public override void OnDelete()
        {
            if (!AdministrationInterface.DeleteEnabled)
                return;

            MarketingListSource existingItem = GetSelectedItem();
            if (existingItem == null)
                return;

            // Nothing is deleted unless the user answers Yes. The prompt text is formatted with
            // the source's name.
            if (MessageBoxHelper.Ask(string.Format(this.GetResourceString("PromptDeleteMarketingListSource"), existingItem.FileAs), this,
                MessageBoxDefaultButton.Button1, MessageBoxIcon.Question) != DialogResult.Yes)
                return;

            AdministrationInterface.ItemStore.DeleteItem(existingItem.ItemID, "MarketingListSources");

            LoadSettingsAndRefreshData();
        }

        /// <summary>
        /// Rebuilds both collections from the store items where Active = 1, and an empty result
        /// leaves the grid empty. Because Dictionary.Add is used, two results with the same
        /// ItemGuid would throw ArgumentException.
        /// </summary>
        private void LoadSettings()
        {
            OutlookItem[] settings = AdministrationInterface.ItemStore.SearchItems(
                "Active = 1", "MarketingListSources");

            sourcesList.Clear();
            sources.Clear();

            Array.ForEach(settings, x =>
            {
                MarketingListSource item = new MarketingListSource(x);

                sourcesList.Add(item);
                sources.Add(x.ItemGuid, item);
            });
        }

        private void LoadSettingsAndRefreshData()
        {
            LoadSettings();

            gvMarketingList.RefreshData();
        }

        public override void InitUserInterface()
        {
            grdMarketingList.DataSource = null;
        }

        public override void EndInitUserInterface()
        {
            // Binding happens only here, after InitUserInterface has cleared the data source.
            grdMarketingList.DataSource = sourcesList;
            gvMarketingList.RefreshData();
        }

        /// <summary>
        /// Returns null when no row is selected or the view has no focused item Guid. Otherwise the
        /// Guid must be in sources, because the indexer throws KeyNotFoundException for an unknown
        /// key.
        /// </summary>
        private MarketingListSource GetSelectedItem()
        {
            if (gvMarketingList.SelectedRowsCount == 0)
                return null;

            Guid? selectedItem = gvMarketingList.FocusedItemGuid;

            if (!selectedItem.HasValue)
                return null;

            return sources[selectedItem.Value];
        }

        private void gvMarketingList_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            MarketingListSource selectedItem = GetSelectedItem();

            // Edit and delete are switched together. Both are off when nothing is selected;
            // otherwise both follow !System, so focusing a system source turns them off.
            if (selectedItem == null)
                AdministrationInterface.EditEnabled = AdministrationInterface.DeleteEnabled = false;
            else
                AdministrationInterface.EditEnabled = AdministrationInterface.DeleteEnabled = !selectedItem.System;
        }

        private void grdMarketingList_RowDoubleClick(object sender, EventArgs e)
        {
            OnEdit();
        }

        private void grdMarketingList_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyData includes modifier keys, so only a plain Enter or Delete matches;
            // Shift+Delete, for example, does nothing here.
            switch (e.KeyData)
            {
                case Keys.Return:
                    OnEdit();
                    break;
                case Keys.Delete:
                    OnDelete();
                    break;
            }
        }
    }
}
