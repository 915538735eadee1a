using System;
using System.Collections;

using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using ModulePermission = jalsaRen.Core.Data.Permissions.ModulePermission;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.FormsCommon;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Data;
using jalsaRen.Core.GUI.Enums;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Modules;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Modules.Interfaces;

namespace EFWorkReport
{
    public class EFWorkReportModule : FormModuleBase, IFormModule, IModule
    {
        /// <summary>
        /// Gets metadata describing the module.
        /// </summary>
        /// <returns>Module information.</returns>
        protected override ModuleInformation CreateModuleInformation()
        {
            // Folder must stay the same as the folder name passed by EFWorkReportForm and the
            // "WorkReports" strings used in the removal code.
            return new ModuleInformation
            {
                Folder = "WorkReports",
                Name = "EFWorkReport",
                TableDefinitionFileName = "WorkReports.xml",
                HelpUrlShortCode = "G9jfc"
            };
        }

        /// <summary>
        /// Creates new instance of module form.
        /// </summary>
        /// <param name="itemStore">Item store including the loaded work report item.</param>
        /// <param name="formManager">Reference to form manager.</param>
        /// <param name="parameters">Parameters passed by the module.</param>
        /// <param name="itemGuid">Item guid of the work report item to be displayed by the form.</param>
        /// <param name="isPrintOnly">Flag whether the form should be used only for print.</param>
        /// <returns>Module's new form instance.</returns>
        public OutlookForm CreateForm(IUserLicenseLocalItemStore itemStore, IFormManager formManager, Hashtable parameters = null, Guid? itemGuid = null, bool isPrintOnly = false)
        {
            return new EFWorkReportForm(itemStore, formManager, parameters, itemGuid, isPrintOnly);
        }

        /// <summary>
        /// Gets copy item rules resource name.
        /// </summary>
        /// <returns>Resource name.</returns>
        protected override string CopyItemRulesResourceName
        {
            get { return "EFWorkReport.CopyItemRules.xml"; }
        }

        /// <summary>
        /// Gets item detail container layout definition.
        /// </summary>
        protected override ItemDetailContainerBase ClassicItemDetailLayoutLayer
        {
            // A new layout instance is returned on each read.
            get { return new Layout.ClassicItemDetailContainer(); }
        }

        /// <summary>
        /// Gets item detail container layout definition.
        /// </summary>
        protected override ItemDetailContainerBase ModernItemDetailLayoutLayer
        {
            get { return new Layout.ModernItemDetailContainer(); }
        }

        /// <summary>
        /// Gets support for additional method requests of Functionality based on provided parameters.
        /// </summary>
        /// <param name="name">Functionality name.</param>
        /// <param name="parameters">Additional parameters for executed functionality.</param>
        /// <returns>Support status.</returns>
        public object GetSupportForFunctionality(string name, Hashtable parameters)
        {
            // Null parameters yield null for every functionality name, including CanCopyRecord.
            if (parameters == null)
                return null;

            switch (name)
            {
                case "RemoveRelatedItems":
                    return RemoveRelatedItems(parameters);
                // Copying work report records is always refused.
                case "CanCopyRecord":
                    return false;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Removes related WorkReport items.
        /// </summary>
        /// <param name="parameters">Additional parameters for executed functionality.</param>
        /// <returns>Functionality action result.</returns>
        private bool RemoveRelatedItems(Hashtable parameters)
        {
            IUserLicenseLocalItemStore itemStore = (IUserLicenseLocalItemStore)parameters["ItemStore"];
            // Each of the three values must be present in the parameters and of the cast type; a
            // missing ItemId or a wrong type throws here.
            Guid superiorItemGuid = (Guid)parameters["ItemId"];
            string deletedItemFolderName = (string)parameters["FolderName"];

            // Folders other than those listed leave the reports untouched and report success.
            switch (deletedItemFolderName)
            {
                case "Calendar":
                    // A deleted calendar entry keeps its reports but blanks their Calendar_ORIGIN
                    // link.
                    return ItemManager.ClearColumnValues(itemStore, superiorItemGuid, "WorkReports", new[] { "Calendar_ORIGIN" });

                case "Leads":
                case "Projects":
                    return RemoveWorkReports(itemStore, superiorItemGuid);
            }

            return true;
        }

        /// <summary>
        /// Deletes every work report linked to the deleted item through the PROJECT relation.
        /// Reports are checked and deleted one by one, so a refusal on a later report throws only
        /// after the earlier ones are already deleted.
        /// </summary>
        private static bool RemoveWorkReports(IUserLicenseLocalItemStore itemStore, Guid superiorItemGuid)
        {
            OutlookItem[] workReportItems = new RelationsManager(itemStore).GetRelatedItemsAsOutlookItems(superiorItemGuid, relatedFolder: "WorkReports", relationType: "PROJECT");
            // With no related reports the removal counts as done, and no permission manager is
            // created.
            if (workReportItems.IsEmpty())
                return true;

            PermissionsManager manager = PermissionsManager.Create(itemStore);
            foreach (OutlookItem item in workReportItems)
            {
                // A missing delete permission on any single report aborts the whole removal with
                // an exception instead of returning false.
                if (!manager.RequestModulePermission(ModulePermission.mpDelete, item))
                    throw new RemoveRelatedItemsForbiddenException(superiorItemGuid, "WorkReports");

                // Private reports also require the user to be allowed to edit private items. A
                // missing Private value counts as false, so such reports skip this check.
                if (item.GetBoolean("Private", false).Value && !PrivateItemHelper.CanUserEditPrivateItem(itemStore, item))
                    throw new RemoveRelatedItemsForbiddenException(superiorItemGuid, "WorkReports");

                itemStore.DeleteItemWithRelations(item.ItemGuid, "WorkReports");
            }

            return true;
        }

        /// <summary>
        /// Executes an operation based on provided parameters.
        /// </summary>
        /// <param name="name">Functionality name.</param>
        /// <param name="parameters">Additional parameters for executed functionality.</param>
        /// <returns>Execution status.</returns>
        public bool ExecuteFunctionality(string name, Hashtable parameters)
        {
            // No functionality is executed by this module; every request returns false.
            return false;
        }
    }
}
