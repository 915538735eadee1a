/*
 * Gives the registry location for a field control's popup form size, built from the folder name of
 * the control's parent detail form and the control's field.
 */
using System;
using jalsaRen.Core.GUI.Interfaces;

namespace jalsaRen.Core.GUI.Helpers
{
   internal class IFieldPopupFormSizeHelper : PopupFormSizeHelperBase
   {
      private readonly IFieldControl control;

      public IFieldPopupFormSizeHelper(IFieldControl control)
      {
         if (control == null)
         {
            throw new ArgumentNullException("control");
         }

         this.control = control;
      }

      protected override string GetRegistryLayoutPath()
      {
         string folderName = ((ILinkableDataItemContainer)control.OutlookItemContainer.ParentItemDetailForm).FolderName;
         // For example, folder Contacts and field Owner end in "\Layouts\LookUp\Contacts\Owner".
         return string.Concat("Software\\Northwind\\jalsaRen Outlook Client", "\\Layouts\\LookUp\\" + folderName + "\\" + control.Field);
      }
   }
}
