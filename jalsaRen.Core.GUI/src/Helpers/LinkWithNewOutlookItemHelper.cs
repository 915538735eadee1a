/*
 * Starts creation of a new item linked to an existing parent and, once the new item is saved,
 * records the relation between the two. Callers pass either a linkable form container or a plain
 * Outlook item; the latter is wrapped so both paths read parent data through
 * ILinkWithNewDataProvider. Depending on the child module, the new item is created either as a
 * native Outlook item tied to the parent or in a related item form prefilled from the parent. A
 * form opened for a parent form gets OnAfterNewLinkedItemSave as its save callback, which creates
 * the relation through CreateRelationToParentItem and then notifies the new form.
 */
namespace jalsaRen.Core.GUI.Helpers
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;

    using Common;

    using Data;

    using jalsaRen.Core.Data;
    using jalsaRen.Core.Data.Copying;
    using jalsaRen.Core.Data.Helpers;
    using jalsaRen.Core.Enums;
    using jalsaRen.Core.Extensions;
    using jalsaRen.Core.GUI.Interfaces;
    using jalsaRen.Core.Interfaces;
    using jalsaRen.Core.Modules;
    using jalsaRen.Core.OutlookAccess;
    using jalsaRen.Core.OutlookAccess.Folders;
    using jalsaRen.Core.Remoting;

    using EventArgs;
    using Forms;

    using Microsoft.Office.Interop.Outlook;
    using jalsaRen.Core.Constants;
    using CopyItemInfo = jalsaRen.Core.Data.CopyItemInfo;

    public static class LinkWithNewOutlookItemHelper
    {
        /// <summary>
        /// Will try to link new to parent item if parent item is already saved to database.
        /// Else will show question. 
        /// </summary>
        /// <param name="parentDataItemContainer">DataItemContainer containing parent item.</param>
        /// <param name="linkEventArguments">Link event arguments to be passed to NewItemForm.</param>
        /// <returns>Link with new result if item is saved, otherwise 'false'.</returns>
        public static bool LinkWithNew(ILinkableDataItemContainer parentDataItemContainer, LinkEventArgs linkEventArguments, IUserLicenseLocalItemStore itemStore)
        {
            // The container serves both as the data source for the parent and as the container
            // whose layout is suspended.
            return LinkWithNew(parentDataItemContainer, linkEventArguments, parentDataItemContainer, itemStore);
        }

        public static bool LinkWithNew(OutlookItem parentOutlookItem, ILinkWithItemContainer itemContainer, LinkEventArgs linkEventArguments, IUserLicenseLocalItemStore itemStore)
        {
            // Here the caller's container is used only for layout suspension, while parent data
            // comes from the wrapped Outlook item.
            return LinkWithNew(new LinkWithNewDataProviderOutlookItemWrapper(parentOutlookItem, itemStore), linkEventArguments, itemContainer, itemStore);
        }

        private static bool LinkWithNew(ILinkWithNewDataProvider parentItem, LinkEventArgs linkEventArguments, ILinkWithItemContainer parentItemContainer, IUserLicenseLocalItemStore itemStore)
        {
            var control = parentItemContainer as Control;

            // Layout is suspended only when the container is a WinForms control; otherwise a
            // suspender without a control is used, so the using block is the same either way.
            using (control != null ? new LayoutSuspender(control) : new LayoutSuspender())
            {
                var parameters = new Hashtable { { "ItemStore", itemStore }, { "IsNew", true } };

                // The child module decides, given the item store and a new-item flag, whether its
                // items open in a native Outlook window.
                if (Convert.ToBoolean(ModuleManager.GetSupportForFunctionality(linkEventArguments.ChildTableName, "DisplayWindowInOutlook", parameters)))
                {
                    var param = new Hashtable
									{
										{"OutlookItem", parentItem},
										{"NewItemFolder", linkEventArguments.ChildTableName},
										{"ItemStore", itemStore}
									};

                    // The parent's module may supply extra field values for the new Outlook item;
                    // a missing or non-Hashtable answer becomes an empty set.
                    Hashtable ht = (ModuleManager.GetSupportForFunctionality(parentItem.FolderName, "GetNewItemParameters", param) as Hashtable) ??
                                   new Hashtable();

                    // parameters
                    var dictionary = new Dictionary<string, object>();

                    // Keys are converted to strings and null keys are skipped; two keys with the
                    // same string form would make Dictionary.Add throw.
                    foreach (object key in ht.Keys)
                    {
                        if (key != null)
                        {
                            dictionary.Add(key.ToString(), ht[key]);
                        }
                    }

                    // A private parent makes the new item private too, but only when the child
                    // module has private items enabled.
                    if (ObjectTypeItem.IsPrivateItemsEnabled(itemStore, linkEventArguments.ChildTableName))
                    {
                        if (parentItem.GetBoolean("Private", false) == true)
                        {
                            dictionary.Add("Sensitivity", OlSensitivity.olPrivate);
                        }
                    }

                    jalsaRen.Core.OutlookAccess.Interfaces.IOutlookApplication application =
                        Core.OutlookAccess.OutlookApplicationManager.Instance;

                    OlItemType olItemType = FolderWrapperFactory.GetOlItemTypeByFolderName(
                        linkEventArguments.ChildTableName);

                    // The new item's Outlook type comes from the child folder name. The parent's
                    // GUID and folder and the relation type are passed along with the prefilled
                    // values.
                    application.CreateItemLinked(
                        itemStore,
                        olItemType,
                        parentItem.ItemGuid,
                        parentItem.FolderName,
                        linkEventArguments.RelationType,
                        true,
                        false,
                        dictionary);
                }
                else
                {
                    var hashtable = new Hashtable();
                    // Field values copied from the parent, chosen by folder pair, become entries
                    // in the parameters for the new form; for pairs without a mapping the result
                    // is null.
                    var copyItemsInfo = GetLinkWithNewCopyItemInfo(parentItem, linkEventArguments, itemStore);

                    if (!copyItemsInfo.IsEmpty())
                    {
                        foreach (var info in copyItemsInfo) info.AddToParameters(hashtable);
                    }

                    if (ObjectTypeItem.IsPrivateItemsEnabled(itemStore, linkEventArguments.ChildTableName))
                    {
                        if (parentItem.GetBoolean("Private", false) == true)
                        {
                            // For a private parent, the child is marked private and the parent's
                            // user relations are copied as well, mapped from the parent folder's
                            // users relation type to the child folder's.
                            var copyItemInfo = new CopyItemInfo("Private", true);

                            copyItemInfo.AddToParameters(hashtable);

                            var copyManager =
                                new CopyManager<IIndexableDataItem, IUserLicenseItemStore>(
                                    itemStore, PermissionsManager.Create(itemStore), parentItem);
                            var parentUsersRelationType = jalsaRen.Core.Data.RelationsManager.GetUsersRelationRelationType(parentItem.FolderName);
                            var childUsersRelationType = jalsaRen.Core.Data.RelationsManager.GetUsersRelationRelationType(linkEventArguments.ChildTableName);
                            var relations =
                                copyManager.
                                    GetUsersRelationsToCopy(parentUsersRelationType, childUsersRelationType);

                            foreach (var relation in relations) relation.AddToParameters(hashtable);
                        }
                    }

                    // When the parent provider is itself a form, the new form is opened in this
                    // process and reports back through OnAfterNewLinkedItemSave. The sender is
                    // cast to IRelationGridParent, so the new form has to raise the callback as
                    // one.
                    var parentOutlookForm = parentItem as ILinkableDataItemContainer;

                    if (parentOutlookForm != null)
                    {
                        var item = new OutlookFormManagerHelper(parentOutlookForm);

                        item.CreateAndShowNewRelatedItemForm(
                            linkEventArguments.ChildTableName,
                            hashtable,
                            (sender, e) => OnAfterNewLinkedItemSave(itemStore, (IRelationGridParent)sender, parentOutlookForm, linkEventArguments.RelationType),
                            parentOutlookForm,
                            linkEventArguments.RelationType);
                    }
                    else
                    {
                        // Without a parent form, the child folder and the full link arguments
                        // travel with the prefill values through the remote OpenRelatedItemForm
                        // command.
                        hashtable.Add("FolderName", linkEventArguments.ChildTableName);
                        hashtable.Add("LinkEventArguments", linkEventArguments);

                        RemoteObjectCaller.ExecuteCommand(RemoteCommands.OpenRelatedItemForm, hashtable);
                    }
                }

                // Every path that completes returns true; failures show up only as exceptions.
                return true;
            }
        }

        /// <summary>
        /// Maps parent fields onto fields of the new child for four parent folders, each paired
        /// with one child folder, and returns null for every other pair.
        /// </summary>
        private static ICopyItemInfo[] GetLinkWithNewCopyItemInfo(ILinkWithNewDataProvider parentItem,
            LinkEventArgs linkEventArguments, ILocalItemStore itemStore)
        {
            switch (parentItem.FolderName)
            {
                case Tables.Companies:
                    if (linkEventArguments.ChildTableName == Tables.Contacts)
                    {
                        // Company to contact: the phone goes to TelephoneNumber1 and the mobile to
                        // TelephoneNumber3, each with its normalized form.
                        return new ICopyItemInfo[]
						{
							new CopyItemInfo(
								"TelephoneNumber1", parentItem.GetString("Phone")),
							new CopyItemInfo(
								"TelephoneNumber3", parentItem.GetString("Mobile")),
							new CopyItemInfo(
								"TelephoneNumber1Normalized", parentItem.GetString("PhoneNormalized")),
							new CopyItemInfo(
								"TelephoneNumber3Normalized", parentItem.GetString("MobileNormalized")),
						};
                    }

                    return null;

                case Tables.Contacts:
                    if (linkEventArguments.ChildTableName == Tables.Companies)
                    {
                        // Contact to company is the reverse mapping plus the web page.
                        return new ICopyItemInfo[]
						{
							new CopyItemInfo(
								"WebPage", parentItem.GetString("WebPage")),
							new CopyItemInfo(
								"Phone", parentItem.GetString("TelephoneNumber1")),
							new CopyItemInfo(
								"Mobile", parentItem.GetString("TelephoneNumber3")),
							new CopyItemInfo(
								"PhoneNormalized", parentItem.GetString("TelephoneNumber1Normalized")),
							new CopyItemInfo(
								"MobileNormalized", parentItem.GetString("TelephoneNumber3Normalized")),
                        };
                    }

                    return null;

                case Tables.Projects:
                    if (linkEventArguments.ChildTableName == Tables.Leads)
                    {
                        // A lead created from a project inherits the project's currency.
                        return new ICopyItemInfo[]
					    {
						    new CopyItemInfo(
							    "CurrencyEn", (Guid?)parentItem["CurrencyEn"])
					    };
                    }

                    return null;

                case Tables.Leads:

                    if (linkEventArguments.ChildTableName == Tables.Projects)
                    {
                        // A project created from a lead takes the lead's FileAs as both FileAs and
                        // ProjectName and starts today. Its EstimatedPrice is the lead's price, or
                        // 0 when none is set, and the price change time falls back to now.
                        var copyItemInfoList = new List<ICopyItemInfo>
						{
							new CopyItemInfo("FileAs", (string)parentItem["FileAs"]),
							new CopyItemInfo("ProjectName", (string)parentItem["FileAs"]),
							new CopyItemInfo("ProjectStart", DateTime.Today),
							new CopyItemInfo("OwnerGUID", (Guid?)parentItem["OwnerGUID"]),
							new CopyItemInfo("EstimatedPrice", (decimal)(parentItem["Price"] ?? 0.00m)),
							new CopyItemInfo("EstimatedPriceChanged", (DateTime?)parentItem["PriceChanged"] ?? DateTime.Now),
							new CopyItemInfo("Note", (string)parentItem["Note"]),
                            new CopyItemInfo("CurrencyEn", (Guid?)parentItem["CurrencyEn"]),
						};

                        var leadOriginEnGuid = parentItem.GetGuid("LeadOriginEn");

                        if (leadOriginEnGuid.HasValue)
                        {
                            // The lead origin is translated to the matching project origin only
                            // when the lead has one.
                            copyItemInfoList.Add(new CopyItemInfo("ProjectOriginEn", LeadsHelper.GetProjectOriginEnFromLeadOriginGuid(itemStore, leadOriginEnGuid.Value)));
                        }

                        return
                            copyItemInfoList.
                                ToArray();
                    }

                    return null;

                default:
                    return null;
            }
        }

        /// <summary>
        /// Creates relation to the parent item after successful save and notifies the new form.
        /// </summary>
        public static void OnAfterNewLinkedItemSave(IUserLicenseLocalItemStore itemStore, IRelationGridParent newItemForm, ILinkWithNewDataProvider parentItem, string relationType)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException("itemStore");
            }

            if (newItemForm == null)
            {
                throw new ArgumentNullException("newItemForm");
            }

            if (parentItem == null)
            {
                throw new ArgumentNullException("parentItem");
            }

            if (string.IsNullOrEmpty(relationType))
            {
                throw new ArgumentException("'relationType' cannot be null or empty.", "relationType");
            }

            // If the new form did not create its data item, nothing is linked and the parent is
            // not notified.
            if (!newItemForm.DataItemCreated)
            {
                return;
            }

            // Create relation to the parent item (if needed)
            CreateRelationToParentItem(itemStore, newItemForm, parentItem.ItemGuid, parentItem.FolderName, relationType);

            if (parentItem != null)
            {
                // The event arguments describe the link from the parent to the newly saved item,
                // so the new form receives both identities.
                LinkEventArgs eventArgs = new LinkEventArgs(
                    parentItem,
                    newItemForm.FolderName,
                    newItemForm.ItemGuid,
                    relationType);

                // OnAfterLinkWithNew on new form
                newItemForm.OnAfterLinkWithNew(parentItem, eventArgs);
            }
        }

        /// <summary>
        /// Adds general relation to passed parent item. If Relation like this already exists does nothing.
        /// </summary>
        public static void CreateRelationToParentItem(IUserLicenseLocalItemStore itemStore, IRelationGridParent newItemForm, Guid parentItemGuid, string parentItemFolderName, string relationType)
        {
            // An existing relation of exactly the requested type between the two items ends the
            // call without saving anything.
            if (itemStore.IsRelationPresent(newItemForm.ItemGuid, parentItemGuid, relationType, false))
            {
                return;
            }

            // Directional relation has to be checked before saving
            if (Relation.IsRelationTypeDirectional(relationType))
            {
                // A directional type is downgraded to GENERAL when the new item already has a
                // relation of that type (checked by its GUID alone) or the user may not edit that
                // relation field.
                if (itemStore.IsRelationPresent(newItemForm.ItemGuid, relationType)
                    || !IsRelationFieldEditable(itemStore, newItemForm, relationType))
                {
                    // If there's already this type of relation present between the both items or this field is not editable,
                    // then fall back to GENERAL relation type.

                    relationType = "GENERAL";

                    // The GENERAL fallback is dropped as well, and no relation is saved, when
                    // RelationsHelper rules that a general relation cannot be kept between these
                    // items.
                    if (!jalsaRen.Core.Helpers.RelationsHelper.CanKeepGeneralRelationOnDirectionalRelationIsBeingRemovedBetweenItems(
                        newItemForm,
                        new ItemIdentificator(parentItemGuid, parentItemFolderName)))
                    {
                        return;
                    }
                }
            }

            // The new item is the first end and the parent the second, and the item store's user
            // GUID is recorded on the relation.
            Relation relation = new Relation(
                newItemForm.ItemGuid,
                parentItemGuid,
                newItemForm.FolderName,
                parentItemFolderName,
                itemStore.UserGuid,
                relationType);

            relation.SaveRelation(itemStore);
        }

        /// <summary>
        /// Checks if the relation field is editable.
        /// </summary>
        /// <param name="newItemForm">Form which type is checked.</param>
        /// <param name="itemStore">Item store using</param>
        /// <param name="relationType">Relation type to be checked</param>
        private static bool IsRelationFieldEditable(IUserLicenseLocalItemStore itemStore, IRelationGridParent newItemForm, string relationType)
        {
            ControlPermissions permissions = new ControlPermissions(itemStore);

            // Editability is judged on the new form's data item and folder for the given relation
            // type.
            return permissions.IsRelationFieldEditable(newItemForm.DataItem, newItemForm.FolderName, relationType, false);
        }
    }
}
