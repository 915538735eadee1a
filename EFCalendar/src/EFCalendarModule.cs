/*
 * Describes a calendar module to the host framework and answers its feature queries by name. For
 * removal checks, it loads the calendar record from the item store passed in the parameters and
 * compares the record's creator with the current user.
 */
using System;
using System.Collections;
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Modules;

namespace EFCalendar
{
    public class EFCalendarModule : FormModuleBase, IFormModule, jalsaRen.Core.Modules.Interfaces.IModule
    {
        protected override jalsaRen.Core.Modules.ModuleInformation CreateModuleInformation()
        {
            return new jalsaRen.Core.Modules.ModuleInformation()
            {
                Folder = "Calendar",
                Name = "EFCalendar",
                TableDefinitionFileName = "Calendar.xml",
                RelatedModules = new string[] { "WorkReports", "Journal" }
            };
        }
        public OutlookForm CreateForm(jalsaRen.Core.Interfaces.IUserLicenseLocalItemStore itemStore, IFormManager formManager, Hashtable parameters = null, Guid? itemGuid = null, bool isPrintOnly = false)
        {
            return null;
        }

        public bool ExecuteFunctionality(string name, Hashtable parameters)
        {
            return false;
        }

        public object GetSupportForFunctionality(string name, Hashtable parameters)
        {
            // Without parameters every query yields null, even the fixed answers below.
            if (parameters == null)
            {
                return null;
            }

            switch (name)
            {
                case "DisplayWindowInOutlook":
                    return true;
                case "CanCopyRecord":
                    return false;
                case "CanRemoveItem":
                    return CanRemoveItem(parameters);
            }

            // Unrecognised names yield null rather than false.
            return null;
        }

        /// <summary>
        /// The parameters must hold "ItemStore" and a Guid under "ItemId"; a missing "ItemId" makes
        /// the unboxing cast throw.
        /// </summary>
        private object CanRemoveItem(Hashtable parameters)
        {
            var itemStore = (jalsaRen.Core.Interfaces.IUserLicenseLocalItemStore)parameters["ItemStore"];
            Guid itemId = (Guid)parameters["ItemId"];
            Guid userId = PermissionsManager.Create(itemStore).UserGuid;
            OutlookItem item = ((jalsaRen.Core.Interfaces.IItemStore)itemStore).LoadItem(itemId, "Calendar");

            if (item != null)
            {
                // Only the record's creator may remove it; a record created by another user gives
                // false.
                return ((Guid)item["CreatedByGUID"]) == userId;
            }

            // A record that cannot be loaded is treated as not removable.
            return false;
        }
    }
}
