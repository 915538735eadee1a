/*
 * Creates new item detail forms through a form manager. Every path goes through CreateForm. It
 * checks create permission, warns and returns null when permission is denied, and otherwise asks
 * the form manager for a default form and attaches the AfterSaved handler. The static
 * CreateNewItemForm prefills the form from a parent item and shows it under a wait cursor. The
 * instance methods use the form manager taken in the constructor and register the new form as a
 * related item of the parent container. A null result from these methods means the user may not
 * create items in that folder.
 */
using System;
using System.Collections;
using DevExpress.LookAndFeel;
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Data;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using CopyItemInfo = jalsaRen.Core.Data.CopyItemInfo;
using CopyItemRelationInfo = jalsaRen.Core.Data.CopyItemRelationInfo;

#pragma warning disable 1591

namespace jalsaRen.Core.GUI.Helpers
{
    public class OutlookFormManagerHelper
    {
        /// <summary>
        /// Captures the parent's form manager, which the instance methods use for every form they
        /// create.
        /// </summary>
        public OutlookFormManagerHelper(ILinkableDataItemContainer parentDialog)
        {
            if (parentDialog == null)
            {
                throw new ArgumentNullException("parentDialog");
            }

            itemStore = parentDialog.ItemStore;
            formManager = parentDialog.FormManager;
        }

        public static jalsaRen.Core.GUI.Interfaces.IDataItemDetailForm CreateNewItemForm(IDataItemContainer parentForm, string newFormFolderName, string senderControlValue, string senderControlField
            , SaveItemEventHandler onAfterSaved)
        {
            // Casts the container to both IOutlookDialog and IIndexableDataItem, so a container
            // that lacks either one raises InvalidCastException.
            return CreateNewItemForm((IOutlookDialog)parentForm, (IIndexableDataItem) parentForm, newFormFolderName, senderControlValue, senderControlField, onAfterSaved);
        }

        public static jalsaRen.Core.GUI.Interfaces.IDataItemDetailForm CreateNewItemForm(IOutlookDialog parentDialog, IIndexableDataItem parentDataItem, string newFormFolderName, string senderControlValue, string senderControlField
            , SaveItemEventHandler onAfterSaved)
        {
            jalsaRen.Core.GUI.Interfaces.IDataItemDetailForm newForm = null;
            GUI.Common.Design.DisplayWaitCursor(() =>
            {
                CopyItemInfo[] copyItems;
                CopyItemRelationInfo[] copyRelations;

                // ItemCopyManager derives copy values and relations for the target folder from the
                // parent item and the sender control's value and field. These become form
                // parameters through FillParametersFromInfoItems.
                new ItemCopyManager(parentDataItem, parentDialog.FormManager.ItemStore).GetNewItemCopyInfo(newFormFolderName, out copyItems, out copyRelations, senderControlValue, senderControlField);
                var parameters = new Hashtable();
                OutlookItemContainerHelper.FillParametersFromInfoItems(copyItems, copyRelations, parameters);

                newForm = CreateForm(parentDialog.FormManager, newFormFolderName, parameters, onAfterSaved, parentDialog);
                // This return leaves only the callback; the method then returns the null form.
                if (newForm == null)
                {
                    // user is not permitted to create new item in that module
                    return;
                }
                newForm.Show();
            });
            return newForm;
        }

        /// <summary>
        /// Validates the folder and relation type. The parent check happens in
        /// CreateNewRelatedItemForm, and the form is shown only when one is created.
        /// </summary>
        public jalsaRen.Core.GUI.Interfaces.IDataItemDetailForm CreateAndShowNewRelatedItemForm(string folderName, Hashtable parameters
            , SaveItemEventHandler onAfterSaved, ILinkableDataItemContainer parentDialog, string relationType)
        {
            if (string.IsNullOrEmpty(folderName))
            {
                throw new ArgumentNullException("folderName");
            }

            if (string.IsNullOrEmpty(relationType))
            {
                throw new ArgumentNullException("relationType");
            }

            jalsaRen.Core.GUI.Interfaces.IDataItemDetailForm newForm = null;
            GUI.Common.Design.DisplayWaitCursor(() =>
            {
                newForm = CreateNewRelatedItemForm(folderName, parameters, onAfterSaved, parentDialog, relationType);
                if (newForm == null)
                {
                    // user is not permitted to create new item in that module
                    return;
                }
                newForm.Show();
            });

            return newForm;
        }

        public jalsaRen.Core.GUI.Interfaces.IDataItemDetailForm CreateNewRelatedItemForm(string folderName, Hashtable parameters
            , SaveItemEventHandler onAfterSaved, ILinkableDataItemContainer parentItemContainer, string relationType)
        {
            if (string.IsNullOrEmpty(folderName))
            {
                throw new ArgumentNullException("folderName");
            }

            if (parentItemContainer == null)
            {
                throw new ArgumentNullException("parentItemContainer");
            }

            if (string.IsNullOrEmpty(relationType))
            {
                throw new ArgumentNullException("relationType");
            }
            
            jalsaRen.Core.GUI.Interfaces.IDataItemDetailForm newForm = CreateForm(formManager, folderName, parameters, onAfterSaved, parentItemContainer);
            if (newForm == null)
            {
                // user is not permitted to create new item in that module
                return null;
            }
            // The relation to the parent is registered here, before the show method displays the
            // form.
            newForm.OnNewRelatedItemCreated(parentItemContainer, relationType);
            return newForm;
        }

        /// <summary>
        /// A permission denial shows a warning over parentForm and returns null. A form manager
        /// that returns no form raises InvalidOperationException, so a null result always means
        /// permission was denied.
        /// </summary>
        public static jalsaRen.Core.GUI.Interfaces.IDataItemDetailForm CreateForm(jalsaRen.Core.GUI.Interfaces.IFormManager formManager, string folderName, Hashtable parameters
            , SaveItemEventHandler onAfterSaved, System.Windows.Forms.IWin32Window parentForm)
        {
            var itemsPermissions = PermissionsManager.Create(formManager.ItemStore);

            if (!itemsPermissions.CanCreateItemsInModule(folderName))
            {
                MessageBoxHelper.Warn(parentForm, ResourceManager.GetResourceString("ITEM_CREATION_FORBIDDEN"));
                return null;
            }

            jalsaRen.Core.GUI.Interfaces.IDataItemDetailForm newForm = formManager.NewDefaultFormByParent(folderName, false, parentForm, parameters, null);
            if (newForm == null)
            {
                throw new InvalidOperationException("Failed to create form for the table " + folderName + ".");
            }

            // The handler is attached only when onAfterSaved is given, because wrapping a null
            // delegate here would throw.
            if (onAfterSaved != null)
            {
                newForm.AfterSaved += new SaveItemEventHandler(onAfterSaved);
            }
            return newForm;
        }

        #region Internal fields

        private readonly jalsaRen.Core.Interfaces.ILocalItemStore itemStore;
        private readonly jalsaRen.Core.GUI.Interfaces.IFormManager formManager;
        #endregion
    }
}
