/*
 * Wraps an Outlook interop selection together with the application object and exposes its contents
 * as typed item collections. Every query method goes through GetItems, which builds a new
 * ItemBaseCollection over the same selection on each call, while GetEnumerator hands back the raw
 * COM objects unchanged. Dispose releases the selection COM object, after which the wrapper can no
 * longer be used.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using jalsaRen.Core.OutlookAccess.Interfaces;

namespace jalsaRen.Core.OutlookAccess
{
    [ComVisible(false)]
    public class Selection : DisposableObject, IEnumerable
    {
        #region Fields

        private readonly Application outlookApplication;
        private Microsoft.Office.Interop.Outlook.Selection selection;

        #endregion

        #region Constructors

        public Selection(Application outlookApplication, Microsoft.Office.Interop.Outlook.Selection selection)
        {
            this.outlookApplication = outlookApplication ??
                                      throw new ArgumentNullException(nameof(outlookApplication));
            // Both arguments are required because every query below reads them.
            this.selection = selection ?? throw new ArgumentNullException(nameof(selection));
        }

        #endregion

        #region Properties

        public Int32 Count => selection.Count;

        #endregion

        #region Methods

        public Boolean Any(Func<ItemBase, Boolean> predicate)
        {
            return GetItems<ItemBase>().Any(predicate);
        }

        public IEnumerable<String> Select(Func<ItemBase, String> predicate)
        {
            return GetItems<ItemBase>().Select(predicate);
        }

        public Boolean IsAnyOfType<T>() where T : ItemBase
        {
            // An empty selection returns false straight away without building a collection.
            if (Count == 0) return false;
            return GetItems<T>().Any();
        }

        public ItemBaseCollection<T> GetItems<T>() where T : ItemBase
        {
            return new ItemBaseCollection<T>(outlookApplication, selection, false);
        }

        public T[] GetItemsAsArray<T>() where T : ItemBase
        {
            return GetItems<T>().ToArray();
        }

        public IEnumerator GetEnumerator()
        {
            // Unlike GetItems, this yields the underlying interop objects, not ItemBase wrappers.
            return ((IEnumerable)selection).GetEnumerator();
        }

        #endregion

        #region Overrides

        protected override void Dispose(Boolean disposing)
        {
            if (!Disposed)
            {
                if (disposing)
                {
                    InteropUtils.ReleaseComObject(selection);
                }

                // The field is cleared on both the disposing and finalizer paths, so any later
                // call to Count or GetItems throws a NullReferenceException.
                selection = null;
            }

            base.Dispose(disposing);
        }

        #endregion
    }
}
