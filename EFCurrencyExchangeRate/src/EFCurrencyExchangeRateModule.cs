/*
 * Registers the currency exchange rate module with the form framework by describing its folder,
 * name and table definition file with no detail window, and supplies the click-to-edit grid used
 * for relation views. The remaining entry points do no work of their own.
 */
using System;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Grid;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Modules;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Modules.Interfaces;
using jalsaRen.Core.Xml.Base;
using jalsaRen.Core.Xml.TableDefinition;
using EFCurrencyExchangeRate.Controls;
using RelationItem = jalsaRen.Core.Xml.Base.RelationItem;

namespace EFCurrencyExchangeRate
{
    public class EFCurrencyExchangeRateModule : FormModuleBase, IFormModule, IModule
    {
        protected override ModuleInformation CreateModuleInformation()
        {
            return new ModuleInformation
            {
                Folder = "CurrencyExchangeRates",
                Name = "EFCurrencyExchangeRate",
                TableDefinitionFileName = "CurrencyExchangeRates.xml",
                HasDetailWindow = false
            };
        }

        public OutlookForm CreateForm(IUserLicenseLocalItemStore itemStore, IFormManager formManager, System.Collections.Hashtable parameters = null, Guid? itemGuid = null, bool isPrintOnly = false)
        {
            // Returns null for any arguments, so this module builds no form.
            return null;
        }

        protected override jalsaRenRelationDataGrid CreateRelationGridInternal(IDataItemDetailForm parentForm, RelationItem relationItem, TableView tableView)
        {
            // Ignores the parent form, relation item and table view, so every relation gets the
            // same grid configuration.
            return new CurrencyExchangeRateRelationDataGrid();
        }

        public object GetSupportForFunctionality(string name, System.Collections.Hashtable parameters)
        {
            // Returns null for every functionality name.
            return null;
        }

        public bool ExecuteFunctionality(string name, System.Collections.Hashtable parameters)
        {
            // Reports false for every name and parameter set.
            return false;
        }
    }
}
