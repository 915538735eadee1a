/*
 * Copies CRM context onto an Outlook task: the FileAs of its top-level project, company and
 * contact. SetAdditionalInfo looks up each relation by the task's ItemGuid and passes the result
 * to the setters. The setters write Companies directly; the others become string user properties
 * named from a resource string plus a fixed suffix. Every write is gated by a global setting that
 * is re-read on each call.
 */
using System;
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.OutlookAccess.Extensions;

namespace jalsaRen.Core.OutlookStub.Helpers
{
    /// <summary>
    /// Pro TaskItem tridy poskytuje pomocne metody pro vyplneni hodnot pocatecniho stavu z databaze.
    /// </summary>
    public static class TaskItemAdditionalInfoFiller
    {
        /// <summary>
        /// Appended to each localized field name; a resource value "Contact" would give the
        /// property "Contact (jalsaRen-CRM)".
        /// </summary>
        private const string USER_PROPERTY_SUFFIX = " (jalsaRen-CRM)";

        public static void SetAdditionalInfo(ILocalItemStore itemStore, TaskItem task)
        {
            if (itemStore == null)
                throw new ArgumentNullException(nameof(itemStore));

            if (task == null)
                throw new ArgumentNullException(nameof(task));

            // Checked before any lookup, so with the setting off no relations are queried and the
            // task is left untouched.
            if (!CanSetAdditionalInfo(itemStore))
                return;

            Logger.LogDebug($"Filling additional information on task '{task.FileAs}' with ItemGUID = '{task.ItemGuid}'");

            var relationsManager = new jalsaRen.Core.Data.RelationsManager(itemStore);
            
            var topLevelProject = relationsManager.GetSingleRelatedItem(task.ItemGuid.Value, "TOPLEVELPROJECT");
            if (topLevelProject == null)
                Logger.LogDebug("TOPLEVELPROJECT relation was not found, superior item additional information would not be set.");

            SetSuperiorItem(itemStore, task, topLevelProject);
            
            var company = relationsManager.GetSingleRelatedItem(task.ItemGuid.Value, "COMPANY");
            SetCompany(itemStore, task, company);

            var contact = relationsManager.GetSingleRelatedItem(task.ItemGuid.Value, "CONTACT");
            SetContact(itemStore, task, contact);
        }

        public static void SetCompany(ILocalItemStore itemStore, TaskItem task, OutlookItem company = null)
        {
            if (itemStore == null)
                throw new ArgumentNullException(nameof(itemStore));

            if (task == null)
                throw new ArgumentNullException(nameof(task));

            if (!CanSetAdditionalInfo(itemStore))
                return;

            // A null company sets Companies to null.
            task.Companies = company?.FileAs;
        }

        public static void SetContact(ILocalItemStore itemStore, TaskItem task, OutlookItem contact = null)
        {
            if (itemStore == null)
                throw new ArgumentNullException(nameof(itemStore));

            if (task == null)
                throw new ArgumentNullException(nameof(task));

            if (!CanSetAdditionalInfo(itemStore))
                return;

            var resourceName = GetUserPropertyFieldName(CachedResourceManager.Instance.GetResourceString("Contact"));
            // A null contact writes null, whereas SetSuperiorItem writes an empty string for the
            // same case.
            task.SetStringUserProperty(resourceName, contact?.FileAs, true);
        }

        public static void SetSuperiorItem(ILocalItemStore itemStore, TaskItem task, OutlookItem superiorItem = null)
        {
            if (itemStore == null)
                throw new ArgumentNullException(nameof(itemStore));

            if (task == null)
                throw new ArgumentNullException(nameof(task));

            if (!CanSetAdditionalInfo(itemStore))
                return;

            var resourceName = GetUserPropertyFieldName(CachedResourceManager.Instance.GetResourceString("SuperiorItem"));
            // IsSuperiorItemFilled treats this empty string as not filled.
            task.SetStringUserProperty(resourceName, superiorItem?.FileAs ?? string.Empty, true);
        }

        /// <summary>
        /// Unlike the setters, this ignores the global setting; a null or empty property counts as
        /// not filled.
        /// </summary>
        public static bool IsSuperiorItemFilled(TaskItem task)
        {
            var resourceName = GetUserPropertyFieldName(CachedResourceManager.Instance.GetResourceString("SuperiorItem"));

            return !string.IsNullOrEmpty(task.GetStringUserProperty(resourceName));
        }

        private static string GetUserPropertyFieldName(string originalFieldName)
        {
            return originalFieldName + USER_PROPERTY_SUFFIX;
        }

        private static bool CanSetAdditionalInfo(ILocalItemStore itemStore)
        {
            // A new settings manager is built for every check, so each public call reads the
            // setting afresh.
            var settingsManager = new GlobalSettingsManager(itemStore, null);

            return settingsManager.FillTasksAdditionalInfoIntoOutlookUserProperties;
        }
    }
}
