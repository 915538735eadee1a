/*
 * Builds the project form for the host, describes the module (folder, table definition file,
 * related modules) and answers named functionality requests. GetSupportForFunctionality sends
 * "ItemCopy" and "CanRemoveItem" to private handlers, answers one name with a constant and passes
 * any other name to the base class. Removing a project may take two confirmations. The user is
 * asked first when project assignments exist, then again when work reports are related, and a
 * refusal at either step blocks removal. For new mail, the email address comes from the item's
 * related contact person.
 */
#region  Using directives
using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;

using jalsaRen.Core.FormsCommon;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Data;
using jalsaRen.Core.Resources;
using jalsaRen.Core.GUI.Enums;
using DevExpress.XtraEditors;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Modules;
using jalsaRen.Core.GUI.Common;
using ObmeRex.Layout;
using ItemDetailContainerBase = jalsaRen.Core.GUI.Base.ItemDetailContainerBase;
using DevExpress.XtraTab;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Licence.Enumerations;
using DevExpress.XtraBars;
using jalsaRen.Core.Modules.Interfaces;
#endregion

namespace ObmeRex
{
    /// <summary>
    /// Provides methods in each module for the needs of managing tables when they are in a submodule or entire module instance.
    /// </summary>
    public class ObmeRexModule : EmailAddressProvidingFormModuleBase<ObmeRexForm>,
        IFormModule, IModule
    {
        /// <summary>
        /// Assembly whose resources GetResourceString reads; it is resolved once for the whole
        /// type.
        /// </summary>
        static readonly Assembly CurrentAssembly = typeof(ObmeRexModule).Assembly;
        #region Form

        /// <summary>
        /// Each call returns a new ObmeRexForm and passes every argument through unchanged.
        /// </summary>
        public OutlookForm CreateForm(
            IUserLicenseLocalItemStore itemStore,
            IFormManager formManager,
            Hashtable parameters = null,
            Guid? itemGuid = null,
            bool isPrintOnly = false)
        {
            return new ObmeRexForm(itemStore, formManager, parameters, itemGuid, isPrintOnly);
        }

        protected override ModuleInformation CreateModuleInformation()
        {
            return new ModuleInformation
            {
                Folder = "Projects",
                Name = "ObmeRex",
                TableDefinitionFileName = "Projects.xml",
                RelatedModules = new string[] {
                    "TeamRoles",
                    "WorkReports",
                    "ProjectAssignments"
                },
                HelpUrlShortCode = "pVgtk"
            };
        }

        /// <summary>
        /// Overrides the base class's resource name with this assembly's copy rules file.
        /// </summary>
        protected override string CopyItemRulesResourceName => "ObmeRex.CopyItemRules.xml";
        #endregion

        #region Functionlity support

        public override object GetSupportForFunctionality(
            string name,
            Hashtable parameters)
        {
            // "GetRelationTypeForNewMail" needs no work and gets the constant "GENERAL". Names not
            // listed here fall through to the base implementation, so the base answers any request
            // this module does not handle itself.
            switch (name)
            {
                case "ItemCopy":
                    return ItemCopy(parameters);
                case "CanRemoveItem":
                    return CanRemoveItem(parameters);
                case "GetRelationTypeForNewMail":
                    return "GENERAL";
                default:
                    return base.GetSupportForFunctionality(name, parameters);
            }
        }

        /// <summary>
        /// Only "IsImportSupported" returns true. Every other name returns false, including the
        /// names that GetSupportForFunctionality handles.
        /// </summary>
        public bool ExecuteFunctionality(string name, Hashtable parameters)
        {
            if (name == "IsImportSupported")
            {
                return true;
            }
            return false;
        }

        private bool CanRemoveRelatedWorkReports(
            ILocalItemStore itemStore,
            Guid itemGuid,
            IWin32Window parentWindow)
        {
            // Counts work reports linked to this project through the "PROJECT" relation. A count
            // of zero allows removal without asking the user anything.
            int count = new RelationsManager(itemStore).GetCountRelatedItems(
                itemGuid, "WorkReports",
                "PROJECT");
            if (count == 0)
            {
                return true;
            }
            // If the project can't be loaded, the method returns false. Removal is then refused
            // rather than showing the user a question about an unknown item.
            var item = itemStore.LoadItem(itemGuid, "Projects");
            if (item == null)
            {
                return false;
            }
            // The resource string is a format string, and the project's FileAs fills its
            // placeholder.
            string message = string.Format(GetResourceString("REMOVE_WR_CONFIRM"), item.FileAs);

            // Only a Yes answer allows removal; any other dialog result refuses it.
            return MessageBoxHelper.Ask(parentWindow, message,
                MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes;
        }


        #region CanRemoveItem

        /// <summary>
        /// Expects the keys "ItemStore" (an ILocalItemStore), "ParentWindow" (an IWin32Window) and
        /// "ItemId" (a Guid). A missing or mistyped store or window throws ArgumentException. The
        /// unboxing cast of ItemId throws when the value is absent or not a Guid.
        /// </summary>
        private bool CanRemoveItem(Hashtable parameters)
        {
            if (!parameters.ContainsKey("ItemStore"))
                throw new ArgumentException("parameters should contain ItemStore");
            var itemStore = parameters["ItemStore"] as ILocalItemStore;
            if (itemStore == null)
                throw new ArgumentException("parameter ItemStore should be ILocalItemStore");
            var parentWindow = parameters["ParentWindow"] as IWin32Window;
            if (parentWindow == null)
                throw new ArgumentException("parameters should contain ParentWindow");
            Guid itemId = (Guid)parameters["ItemId"];
            var helper = new ProjectAssignmentHelper(itemStore);
            // A No answer here stops removal at once. Yes, or having no assignments at all, moves
            // on to the work report check, which may ask a second question.
            if (helper.HaveProjectAssignments(itemId))
            {
                var textMessage = GetResourceString("PROJECT_HAS_ASSIGNMENTS");
                if (MessageBoxHelper.Ask(parentWindow, textMessage,
                    MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.No)
                {
                    return false;
                }
            }
            return CanRemoveRelatedWorkReports(itemStore, itemId, parentWindow);

        }
        #endregion

        /// <summary>
        /// Passes the same parameter table to the TeamRoles module's "CopyTeamMemberRoles"
        /// function. It returns true whatever that call returns, and throws ArgumentNullException
        /// only when the table itself is null.
        /// </summary>
        protected object ItemCopy(Hashtable parameters)
        {
            if (parameters == null)
                throw new ArgumentNullException("parameters");

            ModuleManager.GetSupportForFunctionality("TeamRoles",
                /*Function name - with this you declare the function*/ "CopyTeamMemberRoles",
                /*Parameters data type for function CopyTeamMemberRoles*/ parameters);

            return true;
        }

        protected override string GetEmailAddress(ILinkWithNewDataProvider itemDataProvider, ILocalItemStore itemStore)
        {
            // Returns null when the item has no contact person relation. Otherwise the address is
            // looked up by the contact's item Guid.
            IItemIdentificator contactPerson = itemDataProvider.GetRelatedItemIdentificator("ContactPerson");
            if (contactPerson == null)
                return null;
            return new ContactsHelper(itemStore).GetContactEmail(contactPerson.ItemGuid);
        }

        private static string GetResourceString(string key)
        {
            return StaticCachedResourceStringManager.GetResourceString(CurrentAssembly, key);
        }

        #region Item detail

        /// <summary>
        /// Each read of these properties creates a new container instance.
        /// </summary>
        protected override ItemDetailContainerBase ClassicItemDetailLayoutLayer => new ClassicItemDetailContainer();

        protected override ItemDetailContainerBase ModernItemDetailLayoutLayer => new ModernItemDetailContainer();
        #endregion

        #endregion

        /// <summary>
        /// Explicit interface implementation that forwards to the base class's
        /// GetItemDetailContainer.
        /// </summary>
        ItemDetailContainerBase IFormModule.GetItemDetailContainer(LayoutTypes layoutType)
        {
            return GetItemDetailContainer(layoutType);
        }

        ModuleInformation IModule.ModuleInformation => ModuleInformation;
    }
}
