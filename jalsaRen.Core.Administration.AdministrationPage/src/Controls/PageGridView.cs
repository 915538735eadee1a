/*
 * Grid view that exposes the ItemID of the focused row. Once it is loaded at runtime, it replaces
 * each column caption with the resource string found through Parent, using the current caption as
 * the key.
 */
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Grid;
using jalsaRen.Core.Extensions;
using System;
using System.ComponentModel;

namespace jalsaRen.Core.Administration.AdministrationPage.Controls
{
    public class PageGridView : GridView
    {
        /// <summary>
        /// Makes Translate run only once; a second pass would use already translated captions as
        /// resource keys.
        /// </summary>
        private bool isTranslated = false;

        /// <summary>
        /// View parent
        /// </summary>
        public Component Parent { get; set; }

        /// <summary>
        /// Gets GUID of row with focus
        /// </summary>
        public Guid? FocusedItemGuid
        {
            get
            {
                // A negative handle is not a data row, so there is no ItemID to read and null is
                // returned.
                if (FocusedRowHandle <= -1)
                    return null;

                return (Guid?)GetFocusedRowCellValue("ItemID");
            }
        }

        /// <summary>
        /// Catches view load
        /// </summary>
        protected override void OnLoaded()
        {
            base.OnLoaded();

            if (DesignMode)
                return;

            if (!Columns.IsEmpty())
                Translate();
        }

        private void Translate()
        {
            if (isTranslated)
                return;

            if (Parent == null)
                throw new NullReferenceException("Parent must be set");

            foreach (GridColumn column in Columns)
            {
                column.Caption = Parent.GetResourceString(column.Caption);
            }

            isTranslated = true;
        }
    }
}
