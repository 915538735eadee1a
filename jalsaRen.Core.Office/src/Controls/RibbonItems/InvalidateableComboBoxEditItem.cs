/*
 * Combo box bar item that sends the user's text to OutlookAddinRibbonHelper.FullTextSearch and
 * lists the helper's searched values. A search runs when a value is picked from the popup, when
 * Return is pressed with the popup closed, or when focus leaves with text that differs from the
 * last search. Each search records the text in LastSearchedValue and then reloads the list. The
 * list is also reloaded on button clicks and before the popup opens.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraBars;
using DevExpress.XtraEditors.Repository;
using jalsaRen.Core.Office.Xml;

namespace jalsaRen.Core.Office.Controls.RibbonItems
{
    internal class InvalidateableComboBoxEditItem : BarEditItem, IInvalidateableItem
    {
        private readonly OutlookAddinRibbonHelper ribbonHelper;

        internal InvalidateableComboBoxEditItem(BarManager barManager, RibbonComboBox ribbonObject, OutlookAddinRibbonHelper ribbonHelper) : base(barManager)
        {
            this.ribbonHelper = ribbonHelper;

            // Edit must be assigned before the handlers below are attached, because ComboBoxEditor
            // casts Edit.
            Edit = CreateEditor(ribbonObject, ribbonHelper);
            ComboBoxEditor.ButtonClick += (sender, e) => LoadComboItems();
            ComboBoxEditor.BeforePopup += (sender, e) => LoadComboItems();
            ComboBoxEditor.CloseUp += (sender, e) =>
            {
                // Closing the popup in any mode other than Normal does not search.
                if (e.CloseMode == DevExpress.XtraEditors.PopupCloseMode.Normal)
                {
                    Search((string)e.Value, ribbonObject);
                }
            };
            ComboBoxEditor.KeyDown += (sender, e) =>
            {
                // A null OwnerEdit counts as a closed popup, so Return then searches the typed
                // text.
                if (e.KeyCode == Keys.Return && !(ComboBoxEditor.OwnerEdit?.IsPopupOpen ?? false))
                {
                    var searchText = ((DevExpress.XtraEditors.ComboBoxEdit)sender).AutoSearchText;
                    Search(searchText, ribbonObject);
                }
            };
            ComboBoxEditor.Leave += (sender, e) =>
            {
                var searchText = ((DevExpress.XtraEditors.ComboBoxEdit)sender).AutoSearchText;
                // Prevents a repeat search of text already searched, for example after pressing
                // Return and then leaving the box.
                if (LastSearchedValue != searchText)
                {
                    Search(searchText, ribbonObject);
                }
            };
        }

        private RepositoryItemComboBox ComboBoxEditor
        {
            get { return (RepositoryItemComboBox)Edit; }
        }

        internal String LastSearchedValue { get; set; }

        private RepositoryItemComboBox CreateEditor(RibbonComboBox ribbonObject, OutlookAddinRibbonHelper ribbonHelper)
        {
            var repositoryItemComboBox = new RepositoryItemComboBox();
            // BeginInit batches the property changes, and EndInit in the finally block runs even
            // when SetText throws.
            repositoryItemComboBox.BeginInit();
            try
            {
                repositoryItemComboBox.AutoComplete = false;
                repositoryItemComboBox.AutoHeight = false;
                repositoryItemComboBox.CreateDefaultButton();
                // The item's width fits SizeString as measured in the editor's font.
                EditWidth = TextRenderer.MeasureText(ribbonObject.SizeString, repositoryItemComboBox.Appearance.Font).Width;

                SetText(repositoryItemComboBox, ribbonObject, ribbonHelper);
            }
            finally
            {
                repositoryItemComboBox.EndInit();
            }
            return repositoryItemComboBox;
        }

        private void Search(string searchText, RibbonComboBox ribbonObject)
        {
            LastSearchedValue = searchText;
            ribbonHelper.FullTextSearch(searchText, ribbonObject.Tag);
            LoadComboItems();
        }

        /// <summary>
        /// Holds no cached state; the list is refreshed through LoadComboItems instead.
        /// </summary>
        public void Invalidate()
        {
        }

        private void SetText(RepositoryItemComboBox comboBoxEditor, RibbonComboBox ribbonObject, OutlookAddinRibbonHelper ribbonHelper)
        {
            if (String.IsNullOrEmpty(ribbonObject.GetText)) return;

            if (ribbonObject.GetText == "GetLabel")
            {
                // The label becomes NullText, the hint shown while the box has no value.
                comboBoxEditor.NullText = ribbonHelper.GetLabel(ribbonObject.Tag);
            }
            else
            {
                throw new NotImplementedException();
            }
        }

        internal void LoadComboItems()
        {
            var fullTextSearchedValues = ribbonHelper.GetFullTextSearchedValues();
            // Items are replaced only when the count differs; for example, a new result of three
            // other values against three current items keeps the current three.
            if (ComboBoxEditor.Items.Count != fullTextSearchedValues.Length)
            {
                ComboBoxEditor.Items.Clear();
                ComboBoxEditor.Items.AddRange(fullTextSearchedValues);
            }
        }
    }
}
