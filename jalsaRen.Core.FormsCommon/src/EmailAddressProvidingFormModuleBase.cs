/*
 * Answers named functionality requests from a form module by supplying an email address, taken
 * either from a parent form of type T or from a linked Outlook item. GetSupportForFunctionality
 * dispatches on the request name. Both requests end in GetEmail, which picks the source from the
 * parameter table and hands it to the abstract GetEmailAddress for subclasses to resolve.
 */
using System;
using System.Collections;

using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Modules;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.FormsCommon
{
    public abstract class EmailAddressProvidingFormModuleBase<T> : FormModuleBase where T : OutlookForm
    {
        public virtual object GetSupportForFunctionality(string name, Hashtable parameters)
        {
            if (name == null) return null;

            // Unknown names yield null, the same result a supported request gives when it has no
            // address.
            switch (name)
            {
                case "GetNewItemParameters":
                    return GetNewItemParameters(parameters);
                case "GetEmail": 
                    return GetEmail(parameters);
                default:
                    return null;
            }
        }

        private object GetNewItemParameters(Hashtable parameters)
        {
            // A missing NewItemFolder entry casts to null and fails the comparison, so only new
            // items in the Emails folder get a prefilled To address.
            if ((string) parameters["NewItemFolder"] != "Emails") return null;

            string newEmail = GetEmail(parameters);
            if (!string.IsNullOrEmpty(newEmail))
            {
                return new Hashtable {{"To", newEmail}};
            }
            return null;
        }
        
        private string GetEmail(Hashtable parameters)
        {
            // The parent form wins when it is a T; one that isn't falls through to the OutlookItem
            // check.
            if (parameters.ContainsKey("ParentOutlookForm"))
            {
                var parentOutlookForm = parameters["ParentOutlookForm"] as T;
                if (parentOutlookForm != null)
                {
                    return GetEmailAddress(parentOutlookForm, parentOutlookForm.ItemStore);
                }
            }

            if (parameters.ContainsKey("OutlookItem"))
            {
                var outlookItem = parameters["OutlookItem"] as ILinkWithNewDataProvider;
                if (outlookItem != null)
                {
                    var itemStore = (ILocalItemStore) parameters["ItemStore"];
                    return GetEmailAddress(outlookItem, itemStore);
                }
            }
            // Reached when neither entry gives a usable value; GetNewItemParameters passes this
            // exception on rather than returning null.
            throw new ArgumentException("ParentOutlookForm or OutlookItem parameter is not of expected type");
        }

        protected abstract string GetEmailAddress(ILinkWithNewDataProvider itemDataProvider, ILocalItemStore itemStore);
    }
}
