/*
 * Lookup editor that lets the user link the mail item shown by a parent item control to one
 * superior item. Initialize must run first, since it stores the parent control whose ItemGuid and
 * FolderName feed every relation query. When the user picks a row, the OUTLOOKPROJECT relation
 * found for the current user is deleted. Then, inside a transaction, the mail is linked and a new
 * relation is saved, and a task created from the email is also given a parent. The close button
 * and the RemoveRelation action delete that relation instead. Popup choices and loaded values are
 * checked against relation-removal permission.
 */
using System;
using System.Collections;
using System.ComponentModel;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Drawing;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Data;
using jalsaRen.Core.GUI.Data.DatabaseObjectDescriptors;
using jalsaRen.Core.GUI.Data.Permissions;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.Resources;
using jalsaRen.Core.Office.Addins.EmailsAddin.Controls.Base;
using jalsaRen.Core.Office.Interfaces;

namespace jalsaRen.Core.Office.Addins.EmailsAddin.Controls
{

  [System.Runtime.InteropServices.ComVisible(false)]
  public class EmailMultiObjectLookup : EmailMultiObjectLookupBase
  {
    /// <summary>
    /// Hidden from the designer and its serializer, so generated code never assigns it; the setter
    /// throws.
    /// </summary>
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), Browsable(false)]
    public override string PermissionKey
    {
      get => "SuperiorItem";
      set => throw new NotImplementedException();
    }


    /// <summary>
    /// Supplies the window handle, ItemGuid, folder name (through the ILinkableDataItemContainer
    /// cast) and mail item; null until Initialize runs.
    /// </summary>
    private IItemParentControl itemParentControl;

    public EmailMultiObjectLookup()
    {
    }

    /// <summary>
    /// Event handlers are attached with +=, so calling this twice makes each handler run twice.
    /// </summary>
    public void Initialize(IUserLicenseLocalItemStore itemStore, IItemParentControl itemParentControl)
    {
      this.itemParentControl = itemParentControl;

      ParentWindowHandle = itemParentControl.WindowHandle;

      base.Initialize(itemParentControl, itemStore);

      NullText = jalsaRenResources.Translate(GetType(), "EMPTY_VALUE");

      CloseUp += OnPopupCloseUp;

      EditValueChangedByUser += OnEditValueChangedByUser;
    }

    /// <summary>
    /// Does nothing while the database is not ready; under a Disabled permission the not-available
    /// state replaces the value.
    /// </summary>
    protected internal void LoadItem(Guid itemGuid, string folderName)
    {
      if (!ApplicationSettings.IsDatabaseReady)
      {
        return;
      }

      if (permission == ControlPermissionType.Disabled)
      {
        SetItemNotAvailableState();
        return;
      }

      SetValue(itemGuid, folderName);
      CheckRelationPermissions();
    }

    /// <summary>
    /// With no selection nothing changes; if removal is not allowed the editor becomes read-only,
    /// and nothing here sets it back to false.
    /// </summary>
    protected void CheckRelationPermissions()
    {
      if (!IsItemSelected())
      {
        return;
      }

      if (GUI.Data.Permissions.Permissions.CanRemoveRelation(ItemStore, PermissionsManager.Create(ItemStore),
        itemParentControl.ItemGuid.Value, ((ILinkableDataItemContainer)itemParentControl).FolderName,
        SelectedItemGuid.Value, SelectedItemFolderName))
      {
        return;
      }

      ReadOnly = true;
    }

    /// <summary>
    /// Only RemoveRelation is handled; other actions and the parameters are ignored.
    /// </summary>
    internal void ExecuteAction(jalsaRenActions action, Hashtable parameters)
    {
      if (action == jalsaRenActions.RemoveRelation)
      {
        RemoveSuperiorItem();
      }
    }

    protected override void OnClickButton(EditorButtonObjectInfoArgs buttonInfo)
    {
      // The relation is deleted before base handling of the click runs.
      if (buttonInfo.Button.Kind == ButtonPredefines.Close)
      {
        RemoveSuperiorItem();
      }

      base.OnClickButton(buttonInfo);
    }

    private void RemoveSuperiorItem()
    {
      RemoveOutlookProjectRelation();
      EditValue = null;
    }

    /// <summary>
    /// Cancelled closes pass through untouched, as do values with no folder name. For a value with
    /// a folder, acceptance becomes the permission result for removing the relation from the
    /// "Emails" item, and a refusal shows a warning.
    /// </summary>
    private void OnPopupCloseUp(object sender, CloseUpEventArgs e)
    {
      if (!e.AcceptValue)
      {
        return;
      }

      var selectedValue = ((Guid?)e.Value);

      string folderName;
      if (selectedValue.HasValue
          && TryGetFolderName(selectedValue.Value, out folderName))
      {
        e.AcceptValue = GUI.Data.Permissions.Permissions.CanRemoveRelation(ItemStore, FormManager.Instance.PermissionsManager,
          itemParentControl.ItemGuid.Value, "Emails", selectedValue.Value, folderName);
        if (!e.AcceptValue)
        {
          MessageBoxHelper.Warn(StaticCachedResourceStringManager.GetResourceString(System.Reflection.Assembly.GetExecutingAssembly(), "ITEM_EDIT_FORBIDDEN"));
        }
      }
    }

    private void OnEditValueChangedByUser(object sender, EventArgs e)
    {
      // Runs before the null check, so clearing the selection still drops the existing link.
      RemoveOutlookProjectRelation();

      IDatabaseObjectDescriptor superiorItem = SelectedRow;
      if (superiorItem == null) return;

      using (var mailItem = itemParentControl.GetItemBase() as MailItem)
      {
        if (mailItem == null)
        {
          return;
        }
        
        bool isRelationLinked;
        // The transaction runs on a separate store instance, which is disposed once the repeater
        // returns.
        using (var itemStore = ItemStore.CreateNewInstance())
        {
          var transactionRepeater = new TransactionRepeater(itemStore);
          isRelationLinked = transactionRepeater.RunInTransaction(
                                                   () =>
                                                   {
                                                     itemParentControl.OnLinkWithNew(mailItem, null);
                                                     CreateOutlookProjectRelation(superiorItem.ItemID, superiorItem.ObjectType);

                                                     return true;
                                                   }, false);
        }

        // The mail item is updated only when the transaction delegate reported success.
        if (isRelationLinked)
        {
          itemParentControl.Update(mailItem);
        }
      }
    }

    private void RemoveOutlookProjectRelation()
    {
      var searchRel = SearchOutlookProjectRelation();
      if (searchRel != null) 
      {
        searchRel.RemoveRelation(ItemStore);
      }
    }

    /// <summary>
    /// If an OUTLOOKPROJECT relation from the email to the project already exists, nothing happens.
    /// Otherwise the relation is saved under the current user. Then, if the email has a TASKORIGIN
    /// task in Tasks and that task has no TASKPARENT relation yet, superior relations are created
    /// from the task to the same project.
    /// </summary>
    private void CreateOutlookProjectRelation(System.Guid projectGuid, string folderName)
    {
      if (ItemStore.IsRelationPresent(itemParentControl.ItemGuid.Value, projectGuid, "OUTLOOKPROJECT", false))
      {
        return;
      }

      var newUniqueRelation = new UniqueRelation(itemParentControl.ItemGuid.Value,
        projectGuid, ((ILinkableDataItemContainer)itemParentControl).FolderName, folderName,
        FormManager.Instance.PermissionsManager.UserGuid, "OUTLOOKPROJECT");
      newUniqueRelation.SaveRelation(ItemStore);
      
      var rm = new Data.RelationsManager(ItemStore);
      System.Guid? taskGuid = rm.GetSingleRelatedItemGuid(itemParentControl.ItemGuid.Value, "TASKORIGIN", "Tasks");
      if (!taskGuid.HasValue)
      {
        return;
      }
      
      if(base.ItemStore.IsRelationPresent(taskGuid.Value, "TASKPARENT"))
      {
        return;
      }
      var tasksHelper = new TasksHelper(ItemStore);
      tasksHelper.CreateSuperiorRelations(taskGuid.Value, new ItemIdentificator(projectGuid, folderName));
    }

    /// <summary>
    /// Returns null when the current user has no OUTLOOKPROJECT relation for this email.
    /// </summary>
    private jalsaRen.Core.Data.UniqueRelation SearchOutlookProjectRelation()
    {
      return new Data.RelationsManager(base.ItemStore).SearchUniqueRelation(
        itemParentControl.ItemGuid.Value, "OUTLOOKPROJECT",
        FormManager.Instance.PermissionsManager.UserGuid);
    }

    /// <summary>
    /// Sets dispose to true, telling the caller to dispose the returned item; the as cast yields
    /// null when the parent item is not a MailItem.
    /// </summary>
    protected override MailItem GetMailItem(out bool dispose)
    {
      dispose = true;
      return itemParentControl.GetItemBase() as MailItem;
    }
  }
}
