/*
 * Configures a search look-up repository item so its editors filter as the user types, pick the
 * first row on Enter, and show neither a footer nor a clear button. CreateEditor returns a nested
 * editor subclass. That subclass takes the popup form built by the base class and, before
 * returning it, hides its find button and its empty-result label and loosens the search box
 * layout. The item can also change its null text by writing the backing field directly, so the
 * NullText property setter never runs.
 */
using System.Drawing;
using System.Linq;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Popup;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid.Editors;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Utils;

namespace jalsaRen.Core.GUI.DataImport.Controls
{
    internal class ChangeEventSuppressingRepositoryItemGridLookUpEdit : RepositoryItemSearchLookUpEdit
    {
        public ChangeEventSuppressingRepositoryItemGridLookUpEdit()
        {
            this.PopupFindMode = FindMode.Always;
            this.SelectFirstRowOnEnterKey = DefaultBoolean.True;
            this.ShowFooter = false;
            this.ShowClearButton = false;
        }

        public override BaseEdit CreateEditor()
        {
            // Every editor created from this repository item is the nested subclass, so all popups
            // get the adjusted layout.
            return new SearchLookUpEditWithoutFindButton();
        }

        internal void SetNullTextWithoutPropertyChangeEventCall(string newNullText)
        {
            // Assigning the inherited field instead of NullText skips whatever the property setter
            // would otherwise trigger.
            this.fNullText = newNullText;
        }

        private class SearchLookUpEditWithoutFindButton : SearchLookUpEdit
        {
            protected override PopupBaseForm CreatePopupForm()
            {
                // The cast assumes the base form is a PopupSearchLookUpEditForm. The layout
                // changes are applied before the form is handed back for display.
                var popupForm = (PopupSearchLookUpEditForm)base.CreatePopupForm();
                this.UpdatePopupApearance(popupForm);
                return popupForm;
            }

            private void UpdatePopupApearance(PopupSearchLookUpEditForm popup)
            {
                // Picks the single SearchEditLookUpPopup child of the form. Its layout control lc
                // holds the named controls that are hidden or resized below.
                SearchEditLookUpPopup searchEditLookUpPopup = popup.Controls.OfType<System.Windows.Forms.Control>().SingleOrDefault(x => x is SearchEditLookUpPopup) as SearchEditLookUpPopup;

                //Hide 'find' button
                var btFind = searchEditLookUpPopup.lc.GetControlByName("btFind");
                searchEditLookUpPopup.lc.GetItemByControl(btFind).Visibility = LayoutVisibility.Never;

                //Hide 'Finded list empty' label
                var label = searchEditLookUpPopup.lc.GetControlByName("labelControl1");
                searchEditLookUpPopup.lc.GetItemByControl(label).Visibility = LayoutVisibility.Never;

                //Update searching text box apearance not to have fixed with.
                var teFilter = searchEditLookUpPopup.lc.GetControlByName("teFind");
                // Size.Empty removes the maximum size limit, so the filter box can widen with the
                // popup.
                teFilter.MaximumSize = Size.Empty;
                searchEditLookUpPopup.lc.Root.Padding = new Padding(4);
                searchEditLookUpPopup.lciGrid.Padding = new Padding(4);
                // The extra bottom padding of 8 separates the search box from the grid below it.
                searchEditLookUpPopup.lc.GetItemByControl(teFilter).Padding = new Padding(4, 4, 4, 8);
            }
        }
    }
}
