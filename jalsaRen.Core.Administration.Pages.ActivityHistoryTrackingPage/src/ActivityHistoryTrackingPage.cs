/*
 * Lists one grid row per module read from the item store, and writes each edit of the
 * history-tracking or private-items check box straight to the store. LoadPage refills the static
 * _modules set. InitUserInterface detaches the grid and EndInitUserInterface binds it back to that
 * set, so the grid shows reloaded rows only after the second call. Modules named in
 * _ignoredModules are skipped unless their row supports private items.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;

using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Administration.AdministrationPage.Controls;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Administration.Pages.ActivityHistoryTrackingPage
{
    public partial class ActivityHistoryTrackingPage : AdministrationPageBase
    {
        /// <summary>
        /// Static, so every instance of the page shares this set and LoadModules clears it for all
        /// of them.
        /// </summary>
        private static HashSet<ModuleItem> _modules = new HashSet<ModuleItem>();
        private static HashSet<string> _ignoredModules = new HashSet<string>() { "ProjectAssignments", "WorkCommitments" };

        public ActivityHistoryTrackingPage()
        {
            InitializeComponent();
            grdvObjectTypes.BestFitColumns();
        }
        public override int Index
        {
            get { return 6; }
        }

        public override void LoadPage()
        {
            LoadModules();
        }

        public override void InitUserInterface()
        {
            grdObjectTypes.DataSource = null;
        }
        public override void EndInitUserInterface()
        {
            grdObjectTypes.DataSource = _modules;
        }

        private void LoadModules()
        {
            _modules.Clear();

            var itemStore = AdministrationInterface.ItemStore;
            DataRow[] modules = itemStore.GetModules();

            foreach (DataRow r in modules)
            {
                // A module in the ignored list is kept only when its SupportsPrivateItems column
                // reads true.
                if (_ignoredModules.Contains(r.GetString("FolderName")))
                {
                    var supportsPrivateItems = r.GetBoolean("SupportsPrivateItems", false);
                    if (!supportsPrivateItems.Value)
                    {
                        continue;
                    }
                }
                _modules.Add(new ModuleItem(r));
            }
        }

        private void chkTrackHistory_EditValueChanging(object sender, ChangingEventArgs e)
        {
            // The focused row is taken as the edited one. The store is updated in the Changing
            // event, before the grid commits the new value.
            ModuleItem module = (ModuleItem)grdvObjectTypes.GetFocusedRow();
            var itemStore = AdministrationInterface.ItemStore;
            itemStore.UpdateObjectTypeOptions(module.ObjectTypeId, (bool)e.NewValue);
        }

        private void chkPrivateItemsEnabled_EditValueChanging(object sender, ChangingEventArgs e)
        {
            ModuleItem module = (ModuleItem)grdvObjectTypes.GetFocusedRow();
            if (!module.SupportsPrivateItems)
            {
                // Cancelling leaves the box unchanged and writes nothing to the store.
                e.Cancel = true;
                return;
            }

            var itemStore = AdministrationInterface.ItemStore;
            // Only the third argument carries the new private-items value, and the second is null.
            itemStore.UpdateObjectTypeOptions(module.ObjectTypeId, null, (bool)e.NewValue);
        }
    }
}
