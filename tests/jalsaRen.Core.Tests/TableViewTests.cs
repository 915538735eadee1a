/*
 * Sets up a Companies table view with City and FileAs, groups City, and checks that only the
 * visible columns change.
 */
using jalsaRen.Core.Xml.TableDefinition;
using Xunit;

namespace jalsaRen.Core.Tests
{
    public class TableViewTests
    {
        [Fact]
        public void GroupingAColumnLeavesTheDefaultColumnsAlone()
        {
            // ViewColumns lists City then FileAs, and both columns are also added through
            // AddColumn before the lists are rebuilt.
            var view = new TableView { ViewColumns = new[] { new TableViewColumn("City"), new TableViewColumn("FileAs") }, ParentDefinition = new TableDefinition("Companies") };
            view.AddColumn(new TableColumn { ColumnName = "City" });
            view.AddColumn(new TableColumn { ColumnName = "FileAs" });
            view.UpdateColumnsBasedOnViewColumns();

            // City is replaced in place by CityGrouped, keeping its place before FileAs, while
            // DefaultVisibleColumns still lists City.
            view.GroupVisibleColumn("City", true, out string grouped);

            Assert.Equal(new[] { "CityGrouped", "FileAs" }, view.VisibleColumns);
            Assert.Equal(new[] { "City", "FileAs" }, view.DefaultVisibleColumns);
        }
    }
}
