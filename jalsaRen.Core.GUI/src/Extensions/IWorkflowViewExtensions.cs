/*
 * Shows or hides a license notification on a workflow view's parent detail form. When the item's
 * workflow is not restricted, the notification is hidden. Otherwise the text and hyperlinks are
 * chosen by the restricted functionality and the restriction object. Any notification with the
 * same description is hidden, then an error notification is shown. Combinations that are not
 * handled throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using DevExpress.Xpf.Core;
using jalsaRen.Core.Constants;
using jalsaRen.Core.GUI.Data;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.WPF.Forms.Enums;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.Licence.Restrictions;
using jalsaRen.Core.Resources;

namespace jalsaRen.Core.GUI.Extensions
{
    public static class IWorkflowViewExtensions
    {
        public static void CheckLicenseRestrictions(this IWorkflowView workflowView)
        {
            // This description is the key passed to both the hide and show calls, so it ties the
            // old notification to the new one.
            string notificationDescription = string.Format(GetResourceString("FieldLocked"), StaticCachedResourceStringManager.GetSharedResourceString("State"));

            LicenseRestriction currentItemTypeLicenseRestriction;
            Functionality restrictedIitemTypeFunctionality;
            int allowedLicenceFunctionalityCount;
            // The three out values are read only on the restricted branch.
            if (!workflowView.WorkflowItem.IsWorkflowFunctionalityRestrictedByLicence(out currentItemTypeLicenseRestriction, out restrictedIitemTypeFunctionality, out allowedLicenceFunctionalityCount))
            {
                workflowView.ParentItemDetailForm.HideWindowNotification(notificationDescription);
            }
            else
            {
                string notificationText;
                List<NotificationHyperlink> hyperlinks = new List<NotificationHyperlink>();

                switch (restrictedIitemTypeFunctionality)
                {
                    case Functionality.ItemTypeWorkflowState:

                        // When there is no restriction object, a plain message is shown with no
                        // hyperlinks.
                        if (currentItemTypeLicenseRestriction == null)
                        {
                            notificationText = GetResourceString("StatusOfItemWithInactiveTypeCouldNotBeChanged");
                        }
                        else if (currentItemTypeLicenseRestriction.IsLimiting)
                        {
                            // The resource key is built from the enum name; for example,
                            // ItemTypeWorkflowState gives "ItemTypeWorkflowStateLimitExceededTip".
                            // It is formatted with the current limit and the allowed count, and
                            // CurrentLimit must have a value here.
                            notificationText = string.Format(StaticCachedResourceStringManager.GetSharedResourceString(string.Format("{0}LimitExceededTip", restrictedIitemTypeFunctionality)), currentItemTypeLicenseRestriction.CurrentLimit.Value, allowedLicenceFunctionalityCount);

                            hyperlinks.Add(NotificationHyperlink.CreateUpgradePlanHyperlink(currentItemTypeLicenseRestriction));
                            hyperlinks.Add(new NotificationHyperlink(GetResourceString("ManageItemTypes"),
                                () =>
                                {
                                    string itemTypeFieldName = CommonSystemFields.GetItemTypeFieldName(workflowView.ParentItemDetailForm.FolderName);
                                    // The lambda runs only when the link is clicked and reads
                                    // FolderName at that time. For a folder "Tasks" the path
                                    // becomes "customizations/fields/tasks/edit/" followed by the
                                    // item type field name.
                                    AdminAppHelper.StartAdministrationPortal("customizations/fields/" + workflowView.ParentItemDetailForm.FolderName.ToLower() + "/edit/" + itemTypeFieldName);
                                }));
                        }
                        else
                        {
                            throw new NotSupportedException();
                        }

                        break;
                    case Functionality.ItemTypeCount:
                    case Functionality.ItemTypeWfAndPermmissionsCount:
                        // There is no null check here, so these functionalities require a
                        // restriction object.
                        if (currentItemTypeLicenseRestriction.IsLimiting)
                        {
                            notificationText = string.Format(StaticCachedResourceStringManager.GetSharedResourceString(string.Format("{0}LimitExceededTip", restrictedIitemTypeFunctionality)), currentItemTypeLicenseRestriction.CurrentLimit.Value, allowedLicenceFunctionalityCount);

                            hyperlinks.Add(NotificationHyperlink.CreateUpgradePlanHyperlink(currentItemTypeLicenseRestriction));
                            hyperlinks.Add(new NotificationHyperlink(GetResourceString("ManageWorkflows"),
                                () =>
                                {
                                    AdminAppHelper.StartAdministrationPortal("customizations/workflow/" + workflowView.ParentItemDetailForm.FolderName.ToLower());
                                }));
                        }
                        else
                        {
                            // A restriction that does not limit is supported only for
                            // ItemTypeWfAndPermmissionsCount; for ItemTypeCount it throws.
                            if (restrictedIitemTypeFunctionality != Functionality.ItemTypeWfAndPermmissionsCount)
                            {
                                throw new NotSupportedException();
                            }

                            notificationText = GetResourceString("AdvancedWorkflowDefinitionsRestricted");
                            hyperlinks.Add(NotificationHyperlink.CreateUpgradePlanHyperlink(currentItemTypeLicenseRestriction));
                            hyperlinks.Add(new NotificationHyperlink(GetResourceString("ManageWorkflows"),
                                () =>
                                {
                                    AdminAppHelper.StartAdministrationPortal("customizations/workflow/" + workflowView.ParentItemDetailForm.FolderName.ToLower());
                                }));
                        }
                        break;
                    // Unlimited and any unlisted value throw, so no notification is shown for
                    // them.
                    case Functionality.Unlimited:
                    default:
                        throw new NotSupportedException();
                }

                // The old notification is hidden before the new one is shown, so only one
                // notification under this description is displayed.
                workflowView.ParentItemDetailForm.HideWindowNotification(notificationDescription, true);
                workflowView.ParentItemDetailForm.ShowWindowNotification(notificationDescription, notificationText, NotificationType.Error, false, false, null, hyperlinks.ToArray());
            }
        }

        private static string GetResourceString(string translateKey)
        {
            return ResourceManager.GetResourceString(translateKey);
        }
    }
}
