/*
 * Links a parent item to existing items chosen in a browse dialog. The public overloads adapt
 * either a container or a plain item into a link data provider. The private LinkWithExisting then
 * shows the dialog, filtered to unlinked candidates. It saves one relation per selection, runs
 * follow-up work for each link, notifies data listeners and finally tells the container that
 * linking finished. When global settings disallow relations to non-editable items, the dialog will
 * not close on OK while a selected item lacks edit permission.
 */
using System;
using System.Text;
using System.Windows.Forms;
using DevExpress.Utils;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Data;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Modules;
using ModulePermission = jalsaRen.Core.Data.Permissions.ModulePermission;

namespace jalsaRen.Core.GUI.Helpers
{
   public class LinkWithExistingOutlookItemHelper
   {
      public static bool LinkWithExisting(ILinkableDataItemContainer parentDataItemContainer, LinkEventArgs linkEventArguments, IUserLicenseLocalItemStore itemStore)
      {
         // The container is cast to both link interfaces, so the same object acts as data provider
         // and as the container notified at the end.
         return LinkWithExisting((ILinkWithNewDataProvider)parentDataItemContainer, linkEventArguments, (ILinkWithItemContainer)parentDataItemContainer, itemStore);
      }

      public static bool LinkWithExisting(OutlookItem parentOutlookItem, ILinkWithItemContainer itemContainer, LinkEventArgs linkEventArguments, IUserLicenseLocalItemStore itemStore)
      {
         return LinkWithExisting(new LinkWithNewDataProviderOutlookItemWrapper(parentOutlookItem, itemStore), linkEventArguments, itemContainer, itemStore);
      }

      private static bool LinkWithExisting(ILinkWithNewDataProvider parentItem, LinkEventArgs linkEventArguments, ILinkWithItemContainer parentItemContainer, IUserLicenseLocalItemStore itemStore)
      {
         Guid[] selectedItems = GetExistingItemsToLinkFromBrowseDialog(parentItem.ItemGuid, linkEventArguments, itemStore);

         // Without a selection nothing is saved and the container is not notified.
         if (selectedItems.IsEmpty())
         {
            return false;
         }

         // Layout of the container is suspended while relations are saved, but only when the
         // container is a control.
         using (parentItemContainer is Control ? new LayoutSuspender((Control)parentItemContainer) : new LayoutSuspender())
         {
            foreach (Guid selectedItem in selectedItems)
            {
               // Each selected item gets its own relation, saved immediately, with the selected
               // item first and the parent second.
               new UniqueRelation(selectedItem, parentItem.ItemGuid, linkEventArguments.ChildTableName, parentItem.FolderName,
                  itemStore.UserGuid, linkEventArguments.RelationType).SaveRelation(itemStore);

               // New event arguments hold a single child, so the follow-up step handles one link
               // at a time.
               var childLinkEventArguments = new LinkEventArgs(parentItem, linkEventArguments.ChildTableName, selectedItem, linkEventArguments.RelationType);
               OnAfterLinkWithExisting(parentItem, childLinkEventArguments, itemStore);
            }

            // Listeners are notified once after all relations are saved, not once per relation.
            DataStorage.NotifyAboutDataUpdate();
         }

         parentItemContainer.OnLinkWithFinished(parentItemContainer, linkEventArguments);

         return true;
      }

      public static Guid[] GetExistingItemsToLinkFromBrowseDialog(Guid itemGuid, LinkEventArgs args, IUserLicenseLocalItemStore itemStore, Form parentForm = null)
      {
         string filter = GetLinkWithExistingItemFilter(itemGuid, args);

         using (jalsaRenBrowseDialog browseDialog = new jalsaRenBrowseDialog(args.ChildTableName, itemStore, true, BrowseDialogDoubleClickBehavior.SelectAndClose))
         {
            browseDialog.Filter = filter;
            // The check runs as the dialog closes with OK. A denied item cancels the close and
            // shows a warning, and only the first denied item is reported.
            browseDialog.FormClosing += (sender, e) =>
            {
               if (browseDialog.DialogResult != DialogResult.OK)
               {
                  return;
               }

               // Any setting other than Disallow skips the permission check entirely.
               if (new GlobalSettingsManager(itemStore).AllowAddRelationsToNonEditableItems != AddRelationsToNonEditableItemsTypes.Disallow)
               {
                  return;
               }

               var permissionsManager = PermissionsManager.Create(itemStore);

               foreach (Guid selectedItemGuid in browseDialog.SelectedItemIdentifiers)
               {
                  OutlookItem selectedItem = itemStore.LoadItem(selectedItemGuid, args.ChildTableName);

                  if (!permissionsManager.RequestModulePermission(ModulePermission.mpEdit, selectedItem))
                  {
                     MessageBoxHelper.Warn(browseDialog, string.Format(ResourceManager.GetResourceString("EditPermissionsOnItemDenied"), selectedItem.FileAs));
                     e.Cancel = true;
                     return;
                  }
               }
            };

            var result = parentForm == null ? browseDialog.ShowDialog() : browseDialog.ShowDialog(parentForm);
            if (result != DialogResult.OK)
            {
               return null;
            }

            return browseDialog.SelectedItemIdentifiers;
         }
      } 

      public static string GetLinkWithExistingItemFilter(Guid itemGuid, LinkEventArgs args)
      {
         // Excludes items the parent is already related to through a relation not in deleted
         // state, and the item itself. For example, table Contacts, parent A and item B give
         // "Contacts.ItemID NOT IN (... WHERE ItemGUID1='{A}' ...) AND Contacts.ItemID <> '{B}'".
         // The doubled braces emit literal braces around each GUID.
         string filter = string.Format("{0}.ItemID NOT IN (SELECT {0}.ItemID FROM {0} INNER JOIN Relations ON Relations.ItemGUID2 = {0}.ItemID WHERE ItemGUID1='{{{1}}}' AND Relations.ItemState <> {2}) AND {0}.ItemID <> '{{{3}}}'",
               args.ChildTableName, args.ParentItemGuid, (int)ItemState.Deleted, itemGuid);

         if (string.IsNullOrEmpty(args.RelationFilter))
         {
            return filter;
         }

         // Each side is parenthesised, so an OR inside either clause keeps its meaning when they
         // are joined with AND.
         return "(" + filter + ") AND (" + args.RelationFilter + ")";
      }

      private static void OnAfterLinkWithExisting(ILinkWithNewDataProvider parentItem, LinkEventArgs linkEventArguments, IUserLicenseLocalItemStore itemStore)
      {
          // Copies only when the parent has a web page and the contact's field is editable. An
          // empty contact value is filled without asking, and an equal value is left alone. A
          // different value is replaced only when the user answers Yes.
          bool CanCopyWebPage(OutlookItem contactItem)
          {
              string webPageValue = parentItem.GetString("WebPage", null);
              if (string.IsNullOrEmpty(webPageValue))
                  return false;

              if (!new ControlPermissions(itemStore).IsFieldEditable(contactItem, "WebPage"))
                  return false;

              string contactWebPage = contactItem.GetString("WebPage", null);

              // copy the WebPage value if the Contact has no WebPage value defined yet
              if (string.IsNullOrEmpty(contactWebPage))
                  return true;

              // skip copying if values are equal
              if (contactWebPage == webPageValue)
                  return false;

              return MessageBoxHelper.Ask(
                  string.Format(
                      ModuleManager.GetModuleResourceString("Companies",
                          "PromptUpdateWebPageByCompany"), contactItem.FileAs,
                      parentItem.GetString("CompanyName", null)), MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Yes;
          }

          // Follow-up work applies only when a Companies parent is linked to Contacts; every other
          // combination does nothing.
          if (parentItem.FolderName == "Companies")
         {
             if (linkEventArguments.ChildTableName != "Contacts") { return; }

             OutlookItem contact = itemStore.LoadItem(linkEventArguments.ChildItemGuid, linkEventArguments.ChildTableName);

             if (CanCopyWebPage(contact))
             {
                contact["WebPage"] = parentItem.GetString("WebPage", null);
                 // The web page is saved on its own before the address step, so it is kept even
                 // when the address is not copied.
                 itemStore.SaveItem(contact);
             }

             var copyAddressHelpder = new CopyAddressHelper(itemStore, parentItem, contact, "BusinessAddress", "Companies");
             // The address is copied only when the helper reports that copying is possible.
             if (!copyAddressHelpder.CanCopy()) return;

             copyAddressHelpder.Copy();
         }
      }
   }
}
