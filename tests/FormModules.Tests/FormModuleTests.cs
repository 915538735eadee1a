using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Modules.Interfaces;
using Xunit;

namespace FormModules.Tests
{
    public class FormModuleTests
    {
        /// <summary>
        /// The managers load "module name + .dll" for a table and take the first type implementing
        /// IModule; that module must register the same table.
        /// </summary>
        [Theory]
        [InlineData("Goals")]
        [InlineData("Leads")]
        [InlineData("Contacts")]
        [InlineData("Companies")]
        [InlineData("Tasks")]
        [InlineData("Knowledge")]
        [InlineData("Vacation")]
        [InlineData("Training")]
        [InlineData("Bonuses")]
        [InlineData("GoodsInCart")]
        [InlineData("RevisionsHistory")]
        public void ModuleOfTableRegistersThatTable(string table)
        {
            string moduleName = TableNameToModuleNameMapping.COLLECTION[table];
            string bin = Path.GetDirectoryName(typeof(FormModuleTests).Assembly.Location);
            Assembly assembly = Assembly.LoadFrom(Path.Combine(bin, moduleName + ".dll"));

            Type moduleType = assembly.GetTypes().First(type => type.GetInterface(typeof(IModule).ToString()) != null);
            var module = (IModule)Activator.CreateInstance(moduleType);

            Assert.Equal(table, module.ModuleInformation.Folder);
            Assert.Equal(moduleName, module.ModuleInformation.Name);
        }

        /// <summary>
        /// A module without a form of its own answers no functionality it does not know.
        /// </summary>
        [Fact]
        public void GoodsInCartModuleAnswersOnlyRemoveRelatedItems()
        {
            var module = new EFGoodsInCart.EFGoodsInCartModule();

            Assert.Null(module.GetSupportForFunctionality("CanCopyRecord", new Hashtable()));
            Assert.False(module.ExecuteFunctionality("RemoveRelatedItems", new Hashtable()));
        }
    }
}
