using System;
using System.Linq;
using System.Threading;
using jalsaRen.Core;
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.WebService;
using jalsaRenServer;
using Xunit;

namespace FormModules.Tests
{
    /// <summary>
    /// An item form's History view: its grid (jalsaRen.Core.GUI's ItemHistory table definition) lists the item's history that
    /// the server recorded from its saves.
    /// </summary>
    public class ItemHistoryTests
    {
        private static readonly FormDriver Driver = FormDriver.Shared;

        [Fact]
        public void TheHistoryViewOfASavedRecordListsItsChanges()
        {
            Guid id = Driver.SaveRecord("Companies", ("FileAs", "Delta Ltd."), ("CompanyName", "Delta Ltd."), ("Department", "Sales"));
            IDataItemDetailForm form = Driver.Open("Companies", id);
            // The view asks the server through a connection of its own, as the add-in's signed-in user (the settings'
            // server, user name and identifier). The add-in would reuse its stored session, which cannot be stored here
            // (the settings' encryption key is blank), so the user signs in with no password: admin's is emptied meanwhile.
            var admin = new Connection(Driver.ServerUrl, null, "admin", "admin", Service.Version);
            ApplicationSettings.Server = Driver.ServerUrl;
            ApplicationSettings.UserName = "admin";
            ApplicationSettings.UserGuid = Driver.WebStore.UserGuid;
            admin.WebService.ChangeUserPassword("admin", "admin", string.Empty, Service.Version);
            try
            {
                Driver.Type(form, "Department", "Marketing");
                Driver.Press(form, FormDriver.Save);
                Driver.Press(form, "barButtonHistory");

                var grid = FormDriver.Field<DevExpress.XtraGrid.GridControl>(form, "historyDataGrid");
                HistoryEntry[] entries = null;
                for (int i = 0; i < 100 && entries == null; i++)
                {
                    Thread.Sleep(50);
                    entries = Driver.Ui(() => { System.Windows.Forms.Application.DoEvents(); return grid.DataSource as HistoryEntry[]; });
                }

                Assert.NotNull(entries);
                Assert.Contains(entries, entry => entry.ColumnName == "$ItemCreated" && entry.ModifiedByGUID == Driver.WebStore.UserGuid);
                Assert.Contains(entries, entry => entry.ColumnName == "Department" && Equals(entry.PrevValue, "Sales") && Equals(entry.NewValue, "Marketing"));
            }
            finally
            {
                admin.WebService.ChangeUserPassword("admin", string.Empty, "admin", Service.Version);
                Driver.Ui(form.Close);
            }
        }
    }
}
