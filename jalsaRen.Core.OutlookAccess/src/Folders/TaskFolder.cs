/*
 * Wraps an Outlook task folder. It fixes the type identity that FolderBase asks for and passes on
 * add and change notifications only for task items. The FolderName "Tasks" is the same key that
 * CopyDataIntoOutlookItem and GetOlItemTypeByFolderName switch on.
 */
using System;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.OutlookAccess.Folders;
using jalsaRen.Core.OutlookAccess.Interfaces;

namespace jalsaRen.Core.OutlookAccess.Folders
{
    public class TaskFolder : OutlookAccess.Folders.FolderBase
    {
        public TaskFolder(IOutlookApplication application, Microsoft.Office.Interop.Outlook.MAPIFolder taskFolder)
            : base(application, taskFolder)
        {
        }

        public override Microsoft.Office.Interop.Outlook.OlItemType OLItemType
        {
            get
            {
                return Microsoft.Office.Interop.Outlook.OlItemType.olTaskItem;
            }
        }

        protected override string ItemTypeName
        {
            get
            {
                return "TaskItem";
            }
        }

        protected override Type ItemType
        {
            get
            {
                return typeof(Microsoft.Office.Interop.Outlook.TaskItem);
            }
        }

        public override string FolderName
        {
            get
            {
                return "Tasks";
            }
        }

        /// <summary>
        /// Items that are not TaskItem are ignored. Errors from the added-event handlers are not
        /// caught here and reach the caller.
        /// </summary>
        protected override void OnItemAdd(ItemBase item)
        {
            var taskItem = item as TaskItem;

            if (taskItem == null)
            {
                return;
            }

            FireItemAddedEvent(item, this.FolderName);
        }

        /// <summary>
        /// Only TaskItem changes are forwarded.
        /// </summary>
        protected override void OnItemChange(ItemBase item)
        {
            var taskItem = item as TaskItem;

            if (taskItem == null)
            {
                return;
            }

            // Errors from the changed-event handlers are caught and reported through OnError, so
            // they do not reach the caller.
            try
            {
                FireItemChangedEvent(item, this.FolderName);
            }
            catch (Exception ex)
            {
                OnError("TaskFolder::OnItemChange: Exception caught", ex);
            }
        }
    }
}
