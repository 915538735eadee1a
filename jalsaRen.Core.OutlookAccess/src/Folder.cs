/*
 * Wraps an Outlook folder and its item collection so that callers and subclasses work with
 * ItemBase wrappers instead of raw COM items. Item add, change and remove events are passed to
 * virtual hooks, and each item is wrapped by Application.GetWrapperObject first. CreateItem and
 * Find wrap their results the same way. Dispose releases both COM references.
 */
using System;
using Microsoft.Office.Interop.Outlook;
using jalsaRen.Core;
using System;
using Microsoft.Office.Interop.Outlook;

namespace jalsaRen.Core.OutlookAccess
{
    /// <summary>
    /// Outlook 文件夹类，类成员方法需用try...catch捕获异常
    /// </summary>
    public class Folder:IDisposable
    {
        //在此处理ItemAdd事件，在OnItemAdd中处理一些操作让子类可以处理。
        private MAPIFolder m_oFolder;
        private Items m_oItems;
        private void m_oItems_ItemAdd(object Item)
        {
            OnItemAdd(Application.GetWrapperObject(Item));
        }
        private void m_oItems_ItemChange(object Item)
        {
            OnItemChange(Application.GetWrapperObject(Item));
        }
        private void m_oItems_ItemRemove()
        {
            // Outlook's ItemRemove event gives no item, so the hook receives whatever the wrapper
            // returns for null.
            object obj = null;
            OnItemRemoved(Application.GetWrapperObject(obj));
        }
        /// <summary>
        /// 子类可以实现的方法
        /// </summary>
        /// <param name="item">ItemAdd事件中的项目</param>
        protected virtual void OnItemAdd(ItemBase item) { }
        protected virtual void OnItemChange(ItemBase item){}
        protected virtual void OnItemRemoved(ItemBase item) { }

        #region IDisposable
        /// <summary>
        /// Destructor for Folder.
        /// </summary>
        ~Folder()
        {
            Dispose(false);
        }

        /// <summary>
        /// Releases all resources used by Folder.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // The COM references are already released, so the finalizer does not need to run.
            System.GC.SuppressFinalize(this);
        }

        private bool _disposed;

        /// <summary>
        /// Implements object disposal.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            // This flag makes repeated Dispose calls do nothing. The release runs whether it comes
            // from Dispose or from the finalizer.
            if (!_disposed)
            {
                InteropUtils.ReleaseComObject(m_oItems);
                InteropUtils.ReleaseComObject(m_oFolder);
                m_oItems = null;
                m_oFolder = null;
            }

            _disposed = true;
        }
        #endregion

        /// <summary>
        /// 新建 OutlookItem
        /// </summary>
        /// <returns>新建的OutlookItem实例</returns>
        public ItemBase CreateItem()
        {
            // Passing Missing.Value leaves the optional item type unset, so Outlook creates the
            // folder's default item type.
            object Item = m_oItems.Add(System.Reflection.Missing.Value);
            return Application.GetWrapperObject(Item);
        }

        /// <summary>
        /// 搜索文件夹中符合特定条件的项目
        /// </summary>
        /// <param name="criteria">搜索条件，用法参照Microsoft.Office.Interop.Outlook.Items.Find</param>
        /// <returns>与条件匹配的Outlook项目，未找到则返回null</returns> 
        public ItemBase Find(string criteria)
        {
            object item= m_oItems.Find(criteria);
            // Find returns null when nothing matches, and that null is returned without being
            // wrapped.
            if (item == null)
            {
                return null;
            }
            return Application.GetWrapperObject(item);
        }
    }
}
