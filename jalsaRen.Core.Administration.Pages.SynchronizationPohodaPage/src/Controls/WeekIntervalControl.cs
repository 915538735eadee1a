/*
 * Drop-down for the weekly synchronization interval. Its choices come from the AvailableValues
 * field of the PohodaSynchronizationWeekInterval global setting, and the settings provider stores
 * the selected index. Initialize fills the list, selects the stored index and sets Initialized. If
 * the global setting is missing, Initialize either returns quietly, leaving the list empty and
 * Initialized false, or throws once the initial configuration is done.
 */
using System;
using System.Linq;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Repository;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Administration.Pages.SynchronizationPohodaPage.Controls
{
    internal class WeekIntervalControl : ComboBoxEdit
    {
        private AdministrationInterfacePohodaSettingsProvider settingsProvider;
        private IItemStore itemStore;

        public WeekIntervalControl()
        {
            this.Properties.TextEditStyle = TextEditStyles.HideTextEditor;
        }

        public bool Initialized
        {
            get;
            private set;
        }

        public void Initialize(AdministrationInterfacePohodaSettingsProvider settingsProvider, IItemStore itemStore)
        {
            if (settingsProvider == null)
            {
                throw new ArgumentNullException(nameof(settingsProvider));
            }

            if (itemStore == null)
            {
                throw new ArgumentNullException(nameof(itemStore));
            }

            this.settingsProvider = settingsProvider;
            this.itemStore = itemStore;

            // Attached before the lookup, so it stays attached even when Initialize returns early.
            this.LostFocus += this.cmbWeekInterval_LostFocus;

            var queryParameters = new DbQueryParameter("@Name", "PohodaSynchronizationWeekInterval");
            // SingleOrDefault throws if more than one global setting has this name, and yields
            // null if none has.
            var pohodaSynchronizationWeeklyInterval = this.itemStore.SearchItems("Name = @Name", "GlobalSettings", queryParameters.ConvertToArray()).SingleOrDefault();

            if (pohodaSynchronizationWeeklyInterval == null)
            {
                if (this.IsPohodaSynchronizationInitialConfigurationDone(itemStore))
                {
                    throw new InvalidOperationException("'PohodaSynchronizationWeekInterval' global setting was not found");
                }
                else
                {
                    return;
                }
            }

            var availableValuesString = pohodaSynchronizationWeeklyInterval.GetString("AvailableValues")
                ?? throw new InvalidOperationException("AvailableValues cannot be empty.");

            // The order of the listed values gives each index its meaning; each value is passed
            // through GetResourceString for display.
            this.Properties.Items.AddRange(
                availableValuesString.GetItemDataList().Select(x => this.GetResourceString(x.Value)).ToArray());

            // Index 0 selects the first listed value.
            this.SelectedIndex = this.settingsProvider.SynchronizationWeekInterval;
            this.Initialized = true;
        }

        private void cmbWeekInterval_LostFocus(object sender, EventArgs e)
        {
            // The index is stored, not the displayed text.
            this.settingsProvider.SynchronizationWeekInterval = this.SelectedIndex;
        }

        private bool IsPohodaSynchronizationInitialConfigurationDone(IItemStore itemStore)
        {
            var queryParameters = new[] { new DbQueryParameter("@Name", "PohodaSynchronizationActive") };
            var pohodaSynchronizationActive = itemStore.SearchItemsIdentifiers("Name = @Name", "GlobalSettings", queryParameters).SingleOrDefault();

            // Example: a missing record or Version 1 gives false and Initialize returns quietly;
            // Version 2 or higher gives true and a missing interval setting throws.
            return (pohodaSynchronizationActive?.Version ?? 0) > 1;
        }
    }
}
