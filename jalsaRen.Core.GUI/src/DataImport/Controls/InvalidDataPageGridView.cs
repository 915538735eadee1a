/*
 * Grid view over import results that shares the thick scroll bars of FluentDesignGridView and
 * gives the OriginalExcelValue column a popup editor. Column creation routes that column to
 * CreateExcelValueRepositoryItem. Clicking the editor's ellipsis button shows the popup, and the
 * Popup handler asks PreviewExcelDataPopupControl to load the focused record's Excel row and to
 * size and place the popup. The editor and repository item types create each other, so the grid
 * uses the preview editor when a cell is edited.
 */
namespace jalsaRen.Core.GUI.DataImport.Controls
{
    using System;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    using DevExpress.Skins;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Popup;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraEditors.ViewInfo;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Scrolling;
    using DevExpress.XtraGrid.Views.Base;
    using jalsaRen.Core.DataImporter;
    using jalsaRen.Core.DataImporter.ImportItemResults;
    using jalsaRen.Core.Extensions;
    using jalsaRen.Core.GUI.Base;
    using jalsaRen.Core.GUI.Common.Helpers;
    using jalsaRen.Core.GUI.Grid;
    using jalsaRen.Core.Xml.TableDefinition;

    /// <summary>
    /// View displaying imported & invalid data records
    /// </summary>
    internal class InvalidDataPageGridView : GridViewBase
    {
        protected override ScrollInfo CreateScrollInfo()
        {
            return new FluentDesignGridView.FluentDesignGridViewScrollInfo(this);
        }

        protected override GridColumn CreateGridColumnByType(GridViewColumnsBuilder columnsBuilder, TableColumn column, int visibleIndex)
        {
            // Matched by exact column name; every other column keeps the base builder's editor.
            if (column.ColumnName == "OriginalExcelValue")
            {
                return this.CreateExcelValueRepositoryItem(column, visibleIndex);
            }
            else
            {
                return base.CreateGridColumnByType(columnsBuilder, column, visibleIndex);
            }
        }

        /// <summary>
        /// Creates repository item used for excel valueof invalid records
        /// </summary>
        private GridColumn CreateExcelValueRepositoryItem(TableColumn column, int visibleIndex)
        {
            var result = new TypeAwareGridColumn(column, this.EnableFiltering);
            RepositoryItemPopupContainerEdit repositoryItem = new ShowPreviewRepositoryItemEdit();
            result.ColumnEdit = repositoryItem;
            result.DisplayFormat.Assign(repositoryItem.DisplayFormat);
            result.VisibleIndex = visibleIndex;
            // Editing must be allowed so the cell editor, and with it the ellipsis button, becomes
            // active.
            result.OptionsColumn.AllowEdit = true;
            // Single throws unless the repository item has exactly one button.
            repositoryItem.Buttons.Single().Kind = ButtonPredefines.Ellipsis;
            // One popup control is shared by every cell of the column and holds this view so it
            // can read the focused row.
            repositoryItem.PopupControl = this.CreatePreviewPopup(this);
            repositoryItem.KeyDown += (sender, e) =>
            {
                // Ctrl+C copies the cell value as text. An empty value copies nothing, but the key
                // is marked handled either way.
                if (e.Control && e.KeyCode == Keys.C)
                {
                    var text = Convert.ToString(this.EditingValue);
                    if (!string.IsNullOrEmpty(text))
                    {
                        Clipboard.SetText(text);
                    }
                    e.Handled = true;
                }
            };
            this.GridControl.RepositoryItems.Add(repositoryItem);

            this.Columns.Add(result);

            return result;
        }

        private PopupContainerControl CreatePreviewPopup(InvalidDataPageGridView invalidDataPageGridView)
        {
            return new PreviewExcelDataPopupControl(invalidDataPageGridView);
        }

        internal class ShowPreviewRepositoryItemEdit : RepositoryItemPopupContainerEdit
        {
            public ShowPreviewRepositoryItemEdit()
            {
                this.Popup += this.OnPopup;
            }

            /// <summary>
            /// Keeps the button enabled when the item is read-only, so the preview can still open.
            /// </summary>
            protected override bool ForceDisableButtonOnReadOnly => false;

            public override BaseEdit CreateEditor()
            {
                return new PreviewExcelDataPopupEditor();
            }

            /// <summary>
            /// Both casts throw unless PopupControl is a PreviewExcelDataPopupControl and the
            /// sender is the preview editor; the pairing with CreateEditor supplies the latter.
            /// </summary>
            private void OnPopup(object sender, System.EventArgs e)
            {
                ((PreviewExcelDataPopupControl)this.PopupControl).UpdateContent((PreviewExcelDataPopupEditor)sender);
            }
        }

        internal class PreviewExcelDataPopupEditor : PopupContainerEdit
        {
            protected override DevExpress.XtraEditors.Repository.RepositoryItem CreateRepositoryItemCore()
            {
                return new ShowPreviewRepositoryItemEdit();
            }

            /// <summary>
            /// Exposes the protected bounds calculation so the popup control can centre the popup
            /// on the button.
            /// </summary>
            internal Rectangle GetCalculatedPopupFormBounds()
            {
                return this.CalcPopupFormBounds(this.PopupForm.Size);
            }

            /// <summary>
            /// A press on the button opens the preview popup here, and the button does not go
            /// through the base mouse-down handling.
            /// </summary>
            protected override void OnMouseDown(MouseEventArgs e)
            {
                if (this.ViewInfo.CalcHitInfo(e.Location).HitTest == EditHitTest.Button)
                {
                    this.ShowPopup();
                    return;
                }

                base.OnMouseDown(e);
            }
        }
    }
}
