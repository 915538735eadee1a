/*
 * Plugs the journal module into the host by supplying its metadata, creating EFJournalForm
 * windows, naming the copy rules resource and both detail layouts, and answering named
 * functionality queries. Deletion queries go through CanDeleteJournal, and removing a related
 * Calendar item clears the journal's link column through ItemManager.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.FormsCommon;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Modules;
using jalsaRen.Core.GUI.Enums;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Modules.Interfaces;
using System;
using System.Collections;
using System.Collections.Generic;
using EFJournal.Layout;
using ItemDetailContainerBase = jalsaRen.Core.GUI.Base.ItemDetailContainerBase;

namespace EFJournal
{
    public class EFJournalModule : FormModuleBase, IFormModule, IModule
    {
        protected override ModuleInformation CreateModuleInformation()
        {
            // Folder is the same "Journal" name used in the item store query below and in the
            // form's base constructor call.
            return new ModuleInformation
            {
                Folder = "Journal",
                Name = nameof(EFJournal),
                TableDefinitionFileName = "Journal.xml",
                HelpUrlShortCode = "eZBZt"
            };
        }

        public OutlookForm CreateForm(IUserLicenseLocalItemStore itemStore, IFormManager formManager, Hashtable parameters = null, Guid? itemGuid = null, bool isPrintOnly = false)
        {
            return new EFJournalForm(itemStore, formManager, parameters, itemGuid, isPrintOnly);
        }

        protected override string CopyItemRulesResourceName => "EFJournal.CopyItemRules.xml";

        /// <summary>
        /// Each access builds a new container, so callers get a fresh layout instance every time.
        /// </summary>
        protected override ItemDetailContainerBase ClassicItemDetailLayoutLayer => new ClassicItemDetailContainer();

        protected override ItemDetailContainerBase ModernItemDetailLayoutLayer => new ModernItemDetailContainer();

        public bool ExecuteFunctionality(string name, Hashtable parameters)
        {
            // Names match case-sensitively, and anything other than "IsImportSupported" returns
            // false.
            switch (name)
            {
                case "IsImportSupported":
                    return true;
                default:
                    return false;
            }
        }

        public object GetSupportForFunctionality(string name, Hashtable parameters)
        {
            // The check runs before the switch, so a null table throws even for unrecognised
            // names.
            if (parameters == null) throw new ArgumentNullException(nameof(parameters));

            switch (name)
            {
                case "RemoveRelatedItems":
                    return this.RemoveRelatedItems(parameters);
                case "CanRemoveItem":
                    // Both removal checks read the same ItemStore and ItemId entries; a missing
                    // ItemId makes the unboxing cast throw.
                    return this.CanDeleteJournal((IUserLicenseLocalItemStore)parameters["ItemStore"], (Guid)parameters["ItemId"]);
                case "CanRemoveRelationItem":
                    return this.CanDeleteJournal((IUserLicenseLocalItemStore)parameters["ItemStore"], (Guid)parameters["ItemId"]);
                default:
                    // Unknown names yield null rather than a boolean.
                    return null;
            }
        }

        private bool CanDeleteJournal(IUserLicenseLocalItemStore itemStore, Guid itemGuid)
        {
            if (itemStore == null) throw new ArgumentNullException(nameof(itemStore));

            // Admin group members skip the system check entirely.
            if (PermissionsManager.Create(itemStore).IsInAdminGroup) return true;

            // The filter only matches journals whose System column is 0, so a system journal, or
            // an id with no journal at all, lands here and is refused with a warning.
            if (!itemStore.ItemExists(itemGuid, "Journal", new DbQueryFilterExpression("[System] = 0")))
            {
                MessageBoxHelper.Warn(this.GetResourceString("SystemJournalCannotBeRemoved"));
                return false;
            }

            return true;
        }

        private bool RemoveRelatedItems(Hashtable parameters)
        {
            var itemStore = (IUserLicenseLocalItemStore)parameters["ItemStore"];
            var folderName = (string)parameters["FolderName"];
            var itemId = (Guid)parameters["ItemId"];
            var fieldsToReset = new List<string>();
            // Only Calendar is handled; for example, FolderName "Contacts" throws before any
            // column is cleared.
            if (folderName == "Calendar")
            {
                fieldsToReset.Add("Calendar_ORIGIN");
            }
            else
            {
                throw new NotImplementedException("Unsupported item type '" + folderName + "'");
            }
            // Resets Calendar_ORIGIN on the journal identified by ItemId, then reports success.
            ItemManager.ClearColumnValues(itemStore, itemId, "Journal", fieldsToReset.ToArray());
            return true;
        }
    }
}
