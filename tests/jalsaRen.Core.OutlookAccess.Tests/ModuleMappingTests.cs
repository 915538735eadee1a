/*
 * Checks the static table-to-module name lookup for two tables. It also checks that asking
 * ModuleManager for a new item's initial title for an unmapped table throws
 * NotImplementedException instead of returning a default.
 */
using System;
using jalsaRen.Core.Modules;
using Xunit;

namespace jalsaRen.Core.OutlookAccess.Tests
{
    public class ModuleMappingTests
    {
        [Fact]
        public void TablesMapToTheirModules()
        {
            Assert.Equal("EFContact", TableNameToModuleNameMapping.COLLECTION["Contacts"]);
            Assert.Equal("ObmeRex", TableNameToModuleNameMapping.COLLECTION["Projects"]);
        }

        [Fact]
        public void OnlyMappedTablesHaveANewItemTitle()
        {
            Assert.Throws<NotImplementedException>(() => ModuleManager.GetNewItemInitialTitle("NoSuchTable"));
        }
    }
}
