#region using

using System;
using System.Collections;
using System.Collections.Generic;
using jalsaRen.Core;
using jalsaRen.Core.Constants;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.FormsCommon;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Modules.Interfaces;
using DorveZa.Layout;
using ItemDetailContainerBase = jalsaRen.Core.GUI.Base.ItemDetailContainerBase;
using ModuleFunctionalities = jalsaRen.Core.Constants.GetSupportForFunctionalityNames;
using FunctionalityParameterTypes = jalsaRen.Core.Constants.Parameters;
using ParameterTypes = jalsaRen.Core.Constants.Parameters;

#endregion

namespace DorveZa
{
    /// <summary>
    ///  Represents a module about users.
    /// </summary>
    public class DorveZaModule : EmailAddressProvidingFormModuleBase<DorveZaForm>, IFormModule, IModule
    {
        #region Public Properties

        /// <summary>
        ///  Returns an instance form specific to the given item store.
        /// </summary>
        /// <param name="itemStore"> The local item store to be used for the form. </param>
        /// <param name="formManager"> The form manager which is the parent of the form. </param>
        /// <param name="parameters">The parameters which is passed to each opened form.</param>
        /// <param name="itemGuid">Opens the item with the specified GUID.</param>
        /// <param name="isPrintOnly">Defines whether the item should be opened to print or for reading/edit.</param>
        /// <returns> The Form. </returns>
        public OutlookForm CreateForm(IUserLicenseLocalItemStore itemStore, IFormManager formManager, Hashtable parameters = null, Guid? itemGuid = null, bool isPrintOnly = false)
        {
            return new DorveZaForm(itemStore, formManager, parameters, itemGuid, isPrintOnly);
        }

        /// <summary>
        ///  The layout provider for the classic layout style.
        /// </summary>
        protected override ItemDetailContainerBase ClassicItemDetailLayoutLayer => new ClassicItemDetailContainer();

        /// <summary>
        ///  The layout provider for the modern layout style.
        /// </summary>
        protected override ItemDetailContainerBase ModernItemDetailLayoutLayer => new ModernItemDetailContainer();

        #endregion

        #region Overridden Public Methods

        /// <summary>
        ///  Retrieves a module information object that describes the module.
        /// </summary>
        /// <returns>The module information.</returns>
        protected override ModuleInformation CreateModuleInformation()
        {
            // Folder and TableDefinitionFileName both point at the Users table. Name identifies
            // this module to the rest of the add-in.
            return new ModuleInformation
            {
                Folder = "Users",
                Name = "DorveZa",
                TableDefinitionFileName = "Users.xml",
                HelpUrlShortCode = "XNkq9"
            };
        }

        /// <summary>
        ///  Gets the given functionality of this module if available.
        /// </summary>
        /// <param name="name">The name of the functionality to be checked.</param>
        /// <param name="parameters">The required parameters in a HastTable .
        /// Check SignHastTableParameter class for all parameters.</param>
        /// <returns>Returns the object of the given functionality if available.
        ///  Otherwise 'null'.
        /// </returns>
        public override object GetSupportForFunctionality(string name, Hashtable parameters)
        {
            // A null name matches no functionality, so it returns null instead of being passed to
            // the switch or the base class.
            if (name == null)
            {
                return null;
            }

            switch (name)
            {
                case ModuleFunctionalities.GetContactInformation:
                    return GetContactInformation(parameters);

                case "GetDefaultValuesForNewLinkedOutlookItem":
                    return GetDefaultValuesForNewLinkedOutlookItem(parameters);

                // Deleting users is never allowed. The answer is false whatever the parameters
                // are.
                case ModuleFunctionalities.CanRemoveItem:
                    return false;

                // Copying user records is also always refused. This key is a literal string, not a
                // ModuleFunctionalities constant.
                case "CanCopyRecord":
                    return false;

                default:
                    // Any other name falls back to the base class, which covers the e-mail address
                    // support.
                    return base.GetSupportForFunctionality(name, parameters);
            }
        }

        #endregion

        #region Private Methods

        private object GetDefaultValuesForNewLinkedOutlookItem(Hashtable parameters)
        {
            // Without an item type there is nothing to set defaults for, so the caller gets null
            // rather than an empty dictionary.
            if (parameters[FunctionalityParameterTypes.OutlookItemType] == null)
            {
                return null;
            }

            var itemStore = (IUserLicenseLocalItemStore)parameters[ParameterTypes.ItemStore];
            // The GUID of the signed-in user is compared with the record's ItemId below.
            var userGuid = PermissionsManager.Create(itemStore).UserGuid;

            var defaultValues = new Dictionary<string, object>(1);

            var outlookItemType = parameters[FunctionalityParameterTypes.OutlookItemType].ToString();
            // The cast to Guid throws if ItemId is missing or not a Guid. Only appointments for a
            // user other than the signed-in one get a meeting status. In every other case an empty
            // dictionary is returned.
            if (outlookItemType == "olAppointmentItem"
                && userGuid != (Guid)parameters[ParameterTypes.ItemGuid])
            {
                // If the appointment is created for another user (not the current user), set its meeting status
                defaultValues.Add("MeetingStatus", 1);
            }

            return defaultValues;
        }

        /// <summary>
        ///  Executes the given functionality.
        /// </summary>
        /// <param name="name">Defines the name of following functionality.</param>
        /// <param name="parameters">Specifies the required parameters mapped in a hash table.</param>
        /// <returns>Returns true if the given method could be executed successfully.</returns>
        public bool ExecuteFunctionality(string name, Hashtable parameters)
        {
            // The null check runs first, so a null hashtable throws even though no action exists.
            if (parameters == null)
            {
                throw new ArgumentNullException(nameof(parameters));
            }

            // no actions available...
            return false;
        }

        /// <summary>
        ///  Returns the date for the contact information module.
        /// </summary>
        /// <param name="parameters">The parameters.</param>
        /// <returns>The dataset with the information</returns>
        private object GetContactInformation(Hashtable parameters)
        {
            var localItemStore = (ILocalItemStore) parameters[ParameterTypes.ItemStore];
            // The direct cast means a missing entry gives null, and an entry of another type
            // throws InvalidCastException.
            var itemGuids = (Guid[]) parameters[ParameterTypes.ItemGuids];

            // With no GUIDs there would be an empty IN list, so null is returned before any query
            // is built.
            if (itemGuids.IsEmpty())
            {
                return null;
            }

            // The two-letter code picks the localized column of EnumValues. For example, "de"
            // turns the prefix part into "Prefix.de AS Prefix".
            var langCode = ApplicationSettings.TwoLetterLangCode;

            // The LEFT joins keep users who have no prefix, suffix or country, with null in those
            // columns. CompanyName is always an empty string, so the column is present in the
            // result. The address columns come from the home address fields. Rows are sorted by
            // LastName.
            var query =
                "SELECT Users.ItemID, Prefix." + langCode + @" AS Prefix, FirstName , MiddleName AS MiddleName, LastName , Suffix." + langCode + @" AS Suffix, '' AS CompanyName, 
                    HomeAddressStreet AS AddressStreet, HomeAddressPostalCode AS AddressPostalCode, HomeAddressCity AS AddressCity, Country." + langCode + @" AS AddressCountry 
                FROM Users
	                LEFT OUTER JOIN EnumValues Prefix ON Prefix.ItemID = Users.PrefixEn
	                LEFT OUTER JOIN EnumValues Suffix ON Suffix.ItemID = Users.SuffixEn
	                LEFT OUTER JOIN EnumValues Country ON Country.ItemID = Users.HomeAddressCountryEn
                WHERE Users.ItemID IN ('" + string.Join("','", itemGuids) + @"')
                ORDER BY LastName";

            return localItemStore.SearchItemsIntoDataSet(query);
        }

        #endregion

        #region Implemented Interfaces

        #region IFormModule

        /// <summary>
        ///  Returns an instance of a general item detail contaner.
        /// </summary>
        /// <param name="layoutType">The layout type to use.</param>
        /// <returns></returns>
        ItemDetailContainerBase IFormModule.GetItemDetailContainer(jalsaRen.Core.GUI.Enums.LayoutTypes layoutType)
        {
            return GetItemDetailContainer(layoutType);
        }

        /// <summary>
        /// The first non-empty address wins, checked in the order Email1, then Email2.
        /// </summary>
        protected override string GetEmailAddress(ILinkWithNewDataProvider itemDataProvider, ILocalItemStore itemStore)
        {
            IEnumerable<string> emailFields = new List<string>() { "Email1Address", "Email2Address" };

            foreach (var emailField in emailFields)
            {
                var emailAddress = itemDataProvider.GetString(emailField);
                if (!string.IsNullOrEmpty(emailAddress))
                {
                    return emailAddress;
                }
            }

            // Null is returned when both fields are null or empty.
            return null;
        }

        #endregion

        #region IModule Members

        /// <summary>
        /// Retrieves a module information object that describes the module.
        /// </summary>
        ModuleInformation IModule.ModuleInformation => ModuleInformation;

        #endregion

        #endregion
    }
}
