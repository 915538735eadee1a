/*
 * Lookup editor for choosing a superior item inside the track-email dialog. It gets its table
 * definition from the Emails module and binds ItemID values shown by FileAs. The mail item belongs
 * to the enclosing TrackEmailDialog, so it is reported as not to be disposed. Initialize must run
 * before use.
 */
using System;
using System.Collections;
using System.ComponentModel;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Xml.TableDefinition;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.Office.Addins.EmailsAddin.Dialogs;
using jalsaRen.Core.Office.Addins.EmailsAddin.Controls.Base;

namespace jalsaRen.Core.Office.Addins.EmailsAddin.Controls
{
  internal class TrackDialogEmailMultiObjectLookup : EmailMultiObjectLookupBase
  {
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public override string PermissionKey
    {
      get => "SuperiorItem";
      set => throw new NotImplementedException();
    }


    private IOutlookDialog parentDialog;

    public TrackDialogEmailMultiObjectLookup()
    {
    }

    public void Initialize(IOutlookDialog parentDialog, IUserLicenseLocalItemStore itemStore)
    {
      NullText = jalsaRenResources.Translate(GetType(), "WITHOUT_SUPERIOR_ITEM_RELATION");

      var parameters = new Hashtable { { "ItemStore", itemStore } };
      // The module result is cast directly, so any other type throws here.
      var tableDefinition = (TableDefinition)ModuleManager.GetSupportForFunctionality("Emails", "GetEmailSuperiorItemDefinition", parameters);

      this.parentDialog = parentDialog;

      InitializeControl(itemStore, DatabaseObjectDescriptor, "ItemID", "FileAs", tableDefinition.DefaultView, "FileAs");

      // The detail button starts disabled.
      Properties.UpdateDetailButtonState(false);
    }

    /// <summary>
    /// The dispose flag is ignored, because this control never owns the mail item.
    /// </summary>
    protected override void CreateNewRelatedItemForm(string controlValue) 
    {
      bool dispose;
      base.CreateNewRelatedItemForm(parentDialog, GetMailItem(out dispose), GetAllSupportedFolderNames(), controlValue);
    }
    
    protected override MailItem GetMailItem(out bool dispose)
    {
      dispose = false;

      // Throws unless the direct parent is a TrackEmailDialog, including when the control is not
      // yet parented.
      if (Parent == null || !(Parent is TrackEmailDialog))
      {
        throw new InvalidOperationException("Control parent has to be of TrackEmailDialog type");
      }
      return ((TrackEmailDialog)Parent).MailItem;
    }
  }
}
