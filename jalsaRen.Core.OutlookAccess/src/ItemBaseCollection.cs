/*
 * Presents an Outlook Items collection or Selection as a typed sequence of item wrappers.
 * Enumeration wraps each COM item through the application and yields only wrappers of type T that
 * pass the filters. Unsent mail is dropped, as are items whose billing information is inaccessible
 * or whose ItemGuid fails validation. Count reads the live count of the wrapped collection, so it
 * can exceed the number of items yielded. Disposing releases the wrapped COM collection when
 * disposeItems is true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.OutlookAccess.Extensions;
using jalsaRen.Core.OutlookAccess.Interfaces;
using Microsoft.Office.Interop.Outlook;

namespace jalsaRen.Core.OutlookAccess
{
    public class ItemBaseCollection<T> : DisposableObject, IEnumerable<T> where T : ItemBase
    {
        private readonly IOutlookApplication outlookApplication;
        private readonly bool disposeItems;
        /// <summary>
        /// Set by each public constructor to read the wrapped collection's own Count.
        /// </summary>
        private readonly Func<int> getCountFunction;
        private System.Collections.IEnumerable items;

        public ItemBaseCollection(IOutlookApplication outlookApplication, Items items, bool disposeItems = true)
            : this(outlookApplication, (IEnumerable)items, disposeItems)
        {
            this.getCountFunction = () => items.Count;
        }

        public ItemBaseCollection(IOutlookApplication outlookApplication, Microsoft.Office.Interop.Outlook.Selection selection, bool disposeItems = true)
            : this(outlookApplication, (IEnumerable)selection, disposeItems)
        {
            this.getCountFunction = () => selection.Count;
        }

        private ItemBaseCollection(IOutlookApplication outlookApplication, System.Collections.IEnumerable items, bool disposeItems = true)
        {
            if (outlookApplication == null)
            {
                throw new ArgumentNullException(nameof(outlookApplication));
            }

            if (items == null)
            {
                throw new ArgumentNullException(nameof(items));
            }

            this.outlookApplication = outlookApplication;
            this.items = items;
            this.disposeItems = disposeItems;
        }

        public int Count
        {
            get
            {
                return this.getCountFunction.Invoke();
            }
        }

        public IEnumerator<T> GetEnumerator()
        {
            var index = 0;
            foreach (var item in this.items)
            {
                // Called with a running index for every raw item, including items skipped later.
                OutlookGarbageCollectHelper.Collect(index++, true);
                var itemWrapper = this.outlookApplication.GetWrapperObject(item, false);
                if (itemWrapper == null)
                {
                    // A null wrapper is skipped.
                    continue;
                }

                if (itemWrapper as MailItem is MailItem mailItem && !mailItem.Sent)
                {
                    continue;
                }

                if (!itemWrapper.IsBillingInformationAccessible() || !itemWrapper.CheckItemGuidIsValid())
                {
                    continue;
                }

                var itemAsT = itemWrapper as T;
                if (itemAsT != null)
                {
                    // Wrappers of any other type are passed over silently.
                    yield return itemAsT;
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            // The COM collection is released only on explicit disposal, and only when this object
            // owns it. items is cleared in every case, so enumerating afterwards throws a
            // NullReferenceException.
            if (disposing && this.disposeItems && this.items != null)
            {
                InteropUtils.ReleaseComObject(this.items);
            }

            this.items = null;

            base.Dispose(disposing);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
