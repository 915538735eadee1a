using System;
using System.IO;
using System.Linq;
using System.Reflection;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Modules.Interfaces;
using jalsaRen.Core.WebService;
using jalsaRen.Core.Xml.TableDefinition;
using Xunit;

namespace FormModules.Tests
{
    public class FormModuleTests
    {
        /// <summary>
        /// The module manager's path (the form manager takes the same one): the table names the
        /// module file, the module loads its table definition from its own resource, and that
        /// definition holds the fields its item layout binds.
        /// </summary>
        [Fact]
        public void ModuleManagerLoadsTheTableDefinitionOfTheModuleOfATable()
        {
            var itemStore = new BasicItemStore(new Connection("http://127.0.0.1:1/jalsaRenWS.asmx", Guid.NewGuid(), "admin", "admin", "1.0"));

            TableDefinition definition = ModuleManager.GetTableDefinition(itemStore, null, null, "Companies");

            Assert.Equal("Companies", definition.TableName);
            Assert.Equal("Default", definition.DefaultView.Name);
            Assert.Equal(new[] { "CompanyName", "Address1City", "TypeEn", "Note" }, new[] { "CompanyName", "Address1City", "TypeEn", "Note" }.Where(name => definition.Columns.Any(column => column.ColumnName == name)));
            Assert.Equal(typeof(Guid), definition.Columns.Single(column => column.ColumnName == "SalePriceGUID").DataType);
        }

        /// <summary>
        /// The managers load "module name + .dll" for a table and fail when the module found there
        /// registers another table: every module beside the application must register its table.
        /// </summary>
        [Fact]
        public void EveryModuleOfTheMappingRegistersItsTable()
        {
            string bin = Path.GetDirectoryName(typeof(FormModuleTests).Assembly.Location);
            foreach (var pair in TableNameToModuleNameMapping.COLLECTION.Where(pair => File.Exists(Path.Combine(bin, pair.Value + ".dll"))))
            {
                Assembly assembly = Assembly.LoadFrom(Path.Combine(bin, pair.Value + ".dll"));
                Type moduleType = assembly.GetTypes().First(type => type.GetInterface(typeof(IModule).ToString()) != null);
                var module = (IModule)Activator.CreateInstance(moduleType);

                Assert.Equal(pair.Key + " " + pair.Value, module.ModuleInformation.Folder + " " + module.ModuleInformation.Name);
            }
        }

        /// <summary>
        /// The form manager creates the company module's form for a stored company and the form shows its values.
        /// </summary>
        [Fact]
        public void FormManagerOpensTheCompanyFormWithTheRecord()
        {
            var driver = FormDriver.Shared;
            Guid id = driver.SaveRecord("Companies", ("FileAs", "Alpha Ltd."), ("CompanyName", "Alpha Ltd."), ("Note", "A record's note"));

            var form = driver.Open("Companies", id);

            Assert.Equal("Alpha Ltd.", driver.Shown(form, "CompanyName"));
            Assert.Equal("Alpha Ltd.", driver.Ui(() => form.DataItem["CompanyName"]));
        }

        /// <summary>Save sends the typed value to the store (the server) and keeps the form open.</summary>
        [Fact]
        public void SaveOfTheCompanyFormReachesTheStore()
        {
            var driver = FormDriver.Shared;
            Guid id = driver.SaveRecord("Companies", ("FileAs", "Beta Ltd."), ("CompanyName", "Beta Ltd."));
            var form = driver.Open("Companies", id);

            driver.Type(form, "Note", "Changed in the form");
            driver.Press(form, FormDriver.Save);

            Assert.Equal("Changed in the form", driver.Load("Companies", id)["Note"]);
            Assert.False(driver.Ui(() => ((System.Windows.Forms.Form)form).IsDisposed));
        }

        /// <summary>Saving the company form also stores the typed phone number in its normalized column, digits only.</summary>
        [Fact]
        public void SaveOfTheCompanyFormStoresTheNormalizedPhone()
        {
            var driver = FormDriver.Shared;
            Guid id = driver.SaveRecord("Companies", ("FileAs", "Phone Ltd."), ("CompanyName", "Phone Ltd."));
            var form = driver.Open("Companies", id);

            driver.Type(form, "Phone", "+1 (555) 010-0199");
            driver.Press(form, FormDriver.SaveAndClose);

            Assert.Equal("0015550100199", driver.Load("Companies", id)["PhoneNormalized"]);
        }

        /// <summary>Save & Close saves the typed value and closes the form.</summary>
        [Fact]
        public void SaveAndCloseOfTheCompanyFormReachesTheStore()
        {
            var driver = FormDriver.Shared;
            Guid id = driver.SaveRecord("Companies", ("FileAs", "Gamma Ltd."), ("CompanyName", "Gamma Ltd."));
            var form = driver.Open("Companies", id);

            driver.Type(form, "Note", "Saved and closed");
            driver.Press(form, FormDriver.SaveAndClose);

            Assert.Equal("Saved and closed", driver.Load("Companies", id)["Note"]);
            Assert.True(driver.Ui(() => ((System.Windows.Forms.Form)form).IsDisposed));
        }

        /// <summary>
        /// The module manager (here the form manager) loads the table definitions of the modules without a form of
        /// their own; each adds its folder's custom fields, found by the folder's object type on the server.
        /// </summary>
        [Fact]
        public void FormManagerLoadsTheTableDefinitionsOfTheCalendarExchangeRatesWorkCommitmentsAndProjectAssignments()
        {
            var driver = FormDriver.Shared;
            foreach (string folder in new[] { "Calendar", "CurrencyExchangeRates", "WorkCommitments", "ProjectAssignments" })
            {
                Assert.Equal(folder, ModuleManager.GetTableDefinition(driver.Store, folder).TableName);
            }
        }
    }
}
