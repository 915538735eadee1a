/*
 * Builds the in-grid editor used to correct a value that failed to import, chosen by the failed
 * result's type and, by default, by the target column's type. GetEditor tests the result against
 * each case in order. Results without their own case fall through to GetDefaultEditor, which maps
 * column types to editors built by RepositoryItemBuilder. The workflow-status editor narrows its
 * lookup rows to the statuses available for the focused row's item, doing so each time the editor
 * is entered. A nested button-edit item shows only a lock button that opens the license upgrade
 * dialog.
 */
using System;
using System.Data;
using System.Drawing;

using jalsaRen.Core.Data;
using jalsaRen.Core.DataImporter;
using jalsaRen.Core.DataImporter.ImportItemResults;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common.Helpers;
using jalsaRen.Core.GUI.Data.BusinessObjects;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.GUI.DataImport.Controls;
using jalsaRen.Core.GUI.RepositoryItems;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Licence;
using jalsaRen.Core.Licence.Restrictions;
using jalsaRen.Core.Xml.TableDefinition;

namespace jalsaRen.Core.GUI.DataImport
{
    using DevExpress.Skins;
    using DevExpress.LookAndFeel;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraEditors.Repository;
    using DevExpress.XtraGrid.Views.Base;

    /// <summary>
    /// Factory for providing editor for import errors.
    /// </summary>
    internal class ImportErrorEditorFactory
    {
        #region Type Protection

        /// <summary>
        /// Gets editor for provided <paramref name="importProcessorResult"/>.
        /// </summary>
        /// <param name="importProcessorResult">Import processor result for which should be editor provided.</param>
        /// <returns>Editor for provided <paramref name="importProcessorResult"/>.</returns>
        internal static RepositoryItem GetEditor(ImportProcessFailedResultBase importProcessorResult)
        {
            // Both values are read before the switch for every result, including those that end up
            // with no editor.
            IUserLicenseLocalItemStore itemStore           = importProcessorResult.ProcessedItem.ItemStore;
            TableColumn                column              = importProcessorResult.FieldDefinition.TableColumn;

            switch (importProcessorResult)
            {
                // Permission and read-only failures get no editor (null).
                case InsufficientPermissionsResult _:
                case FieldIsReadOnlyResult _:
                    return null;
                case WorkflowActionCouldNotBeExecuted _:
                    // A failed workflow action yields no editor when the field is a workflow
                    // field; any other field gets the editor for its column type.
                    return importProcessorResult.FieldDefinition.IsWorkflowField ? null : GetDefaultEditor(importProcessorResult, itemStore, column);
                case FieldIsLockedByWorkflowActionResult _:
                    // A field locked by a workflow action is shown in a read-only text editor.
                    return new RepositoryItemTextEdit { ReadOnly = true };
                case ItemStatusCouldNotBeSetResult _:
                    return WorkflowStatusEditor(importProcessorResult, itemStore, column);
                case FunctionalityRestrictedResult licenseRestrictedResult:
                    return new FunctionalityRestrictedRepositoryItem(licenseRestrictedResult.LicenseRestriction);
                // The when guard matches only when the loaded license restricts the functionality;
                // otherwise the result falls to the default editor. The cast requires
                // UserLicenseLocalHelper.Instance to be a UserLicenseHelper, else it throws
                // InvalidCastException.
                case LicenseLimitExceededResult licenseLimitExceededResult when ((UserLicenseHelper)UserLicenseLocalHelper.Instance).IsFunctionalityRestrictedByLoadedLicense(licenseLimitExceededResult.RestrictedByFunctionality, out var restriction):
                    return new FunctionalityLockedRepositoryItem(licenseLimitExceededResult.RestrictedByFunctionality, restriction, licenseLimitExceededResult.ItemsCount, licenseLimitExceededResult.NewValueDisplayText);
                default:
                    return GetDefaultEditor(importProcessorResult, itemStore, column);
            }
        }

        #endregion

        #region WorkflowStatus

        private static RepositoryItem WorkflowStatusEditor(ImportProcessFailedResultBase importProcessorResult, ILocalItemStore itemStore, TableColumn column)
        {
            // Checked when the editor is built rather than on first use, so a wrong item type
            // fails right away.
            if (!(importProcessorResult.ProcessedItem.Item is WorkflowBusinessObject))
            {
                throw new InvalidOperationException("Item has to be instance of WorkflowBusinessObject");
            }

            var gridLookUpEditor = RepositoryItemBuilder.CreateRepositoryItemGridLookUpEdit(column, itemStore);
            // The Enter handler takes the ProcessWorkflowActions flag from the captured result,
            // but UpdateStateEditorFilter reads the item from the grid's focused row. When the
            // flag is false the lookup keeps its unfiltered rows.
            gridLookUpEditor.Enter += (sender, e) => 
            {
                if (!importProcessorResult.ProcessedItem.ProcessWorkflowActions)
                {
                    return;
                }

                UpdateStateEditorFilter((GridLookUpEdit)sender);
            };

            return gridLookUpEditor;
        }

        private static void UpdateStateEditorFilter(GridLookUpEdit gridLookUpEdit)
        {
            // Requires the editor to be hosted in a GridControlBase whose DefaultView is an
            // InvalidDataPageGridView; the cast at the next step throws InvalidCastException for
            // any other view.
            var gridControlBase = gridLookUpEdit.Parent as Base.GridControlBase;

            if (gridControlBase == null)
            {
                throw new InvalidOperationException("Parent control of GridLookUpEdit editor has to be instance of GridControlBase");
            }

            var gridControl = (InvalidDataPageGridView)gridControlBase.DefaultView;
            var importResultItem = gridControl.GetRow(gridControl.FocusedRowHandle) as ImportProcessFailedResultBase;

            if (importResultItem == null)
            {
                throw new InvalidOperationException("Grid view data object should be instance of ImportProcessFailedResultBase");
            }

            var dataView = gridLookUpEdit.Properties.DataSource as DataView;

            // A data source that is not a DataView only logs a warning, leaving the lookup
            // unfiltered.
            if (dataView == null)
            {
                Logger.LogWarning("DataSource of grid lookup editor should be of DataView type");
                return;
            }

            var workflowBusinessObject = importResultItem.ProcessedItem.Item as WorkflowBusinessObject;

            if (workflowBusinessObject == null)
            {
                throw new InvalidOperationException("Processed item of import failed result has to be instance of WorkflowBusinessObject");
            }

            string stateFilter = GetStateFilter(workflowBusinessObject);
            // The new view is built over the whole underlying table, so each entry replaces the
            // previous filter instead of narrowing an already filtered view.
            DataView filteredView = new DataView(dataView.Table) { RowFilter = stateFilter};
            gridLookUpEdit.Properties.DataSource = filteredView;
        }

        private static string GetStateFilter(WorkflowBusinessObject workflowBusinessObject)
        {
            var availableStates = workflowBusinessObject.GetAvailableWorkflowStatusesIdentifiers();

            // With no available states the filter matches only rows whose ItemID is null, so no
            // real status can be chosen.
            if (availableStates.IsEmpty())
            {
                return "[ItemID] IS NULL";
            }

            // Each available state id is added to one condition on the ItemID column, so a row
            // stays visible when its ItemID is one of those ids.
            var dataViewRowFilterContainsConditionBuilder = new DataViewRowFilterContainsConditionBuilder("ItemID");

            foreach (var stateId in availableStates)
            {
                dataViewRowFilterContainsConditionBuilder.AppendGuidValue(stateId);
            }

            return dataViewRowFilterContainsConditionBuilder.ToString();
        }

        #endregion

        #region DefaultEditor

        private static RepositoryItem GetDefaultEditor(ImportProcessFailedResultBase importProcessorResult, IUserLicenseLocalItemStore itemStore, TableColumn column)
        {
            // Category columns are caught before the type switch, so they get the categories combo
            // box whatever their column type.
            if (column.IsCategories)
            {
                return RepositoryItemBuilder.CreateRepositoryItemCategoriesComboBox(itemStore);
            }

            switch (column.Type)
            {
                // Undefined throws InvalidOperationException, while RowVersion and any unlisted
                // type throw NotImplementedException.
                case ColumnType.Undefined:
                    throw new InvalidOperationException($"'{column.Type}' is unexpected TableColumn type");

                case ColumnType.Boolean:
                    return RepositoryItemBuilder.CreateRepositoryItemCheckEdit(column);
                case ColumnType.String:
                case ColumnType.Image:
                case ColumnType.Password:
                    return RepositoryItemBuilder.CreateRepositoryItemTextEdit(column, itemStore);
                case ColumnType.Memo:
                    return RepositoryItemBuilder.CreateRepositoryItemMemoEdit(column);
                case ColumnType.Date:
                case ColumnType.DateTime:
                case ColumnType.DateTimePrecise:
                case ColumnType.TimeSpan:
                    return RepositoryItemBuilder.CreateRepositoryItemDateEdit(column);
                case ColumnType.DateTimeOffset:
                    return RepositoryItemBuilder.CreateRepositoryItemDateTimeOffsetEdit(column);
                case ColumnType.ElectronicAddress:
                case ColumnType.Hyperlink:
                    // Hyperlink and electronic address columns reuse the text editor, underlined
                    // and coloured with the skin's hyperlink colour, with Color.Blue used when the
                    // skin gives none.
                    var hyperLinkItem = (RepositoryItem) RepositoryItemBuilder.CreateRepositoryItemTextEdit(column, itemStore);
                    hyperLinkItem.Appearance.FontStyleDelta = FontStyle.Underline;
                    hyperLinkItem.Appearance.ForeColor = EditorsSkins.GetSkin(UserLookAndFeel.Default).Colors.GetColor(EditorsSkins.SkinHyperlinkTextColor, Color.Blue);
                    return hyperLinkItem;
                case ColumnType.RelationChoice:
                case ColumnType.RelationProperty:
                    var editor = RepositoryItemBuilder.CreateRepositoryItemGridLookUpEdit(column, itemStore);

                    // Only RelationChoice hides rows not marked visible; RelationProperty lookups
                    // show every row.
                    if (column.Type == ColumnType.RelationChoice)
                    {
                        SetVisibleOnlyFilter(editor);
                    }

                    return editor;
                case ColumnType.Int:
                case ColumnType.CodedFlags:
                    var checkedCombobox =  RepositoryItemBuilder.CreateRepositoryItemMultiSelectComboBox(column, itemStore);

                    // When the field is processed by CreateOneToManyRelationsProcessor, the combo
                    // splits values with that processor's separator so edited values parse the
                    // same way; otherwise the builder's separator stays.
                    if (importProcessorResult.FieldDefinition.Processor is DataImporter.ImportProcessors.CreateOneToManyRelationsProcessor createOneToManyRelationsProcessor)
                    {
                        checkedCombobox.SeparatorChar = createOneToManyRelationsProcessor.ValuesSeparator;
                    }

                    return checkedCombobox;
                case ColumnType.LocalizationResource:
                    // The lookup is built with the processed item's folder name, and its detail
                    // button state is then updated with false.
                    var repositoryItemGridLookUpEdit = RepositoryItemBuilder.CreateCachedRelationFieldGridLookupEditRepositoryItem(column, itemStore, importProcessorResult.ProcessedItem.FolderName);
                    repositoryItemGridLookUpEdit.UpdateDetailButtonState(false);
                    return repositoryItemGridLookUpEdit;
                case ColumnType.ItemType:
                    return null;
                case ColumnType.RowVersion:
                    throw new NotImplementedException();
                default:
                    throw new NotImplementedException();
            }
        }

        private static void SetVisibleOnlyFilter(RepositoryItemGridLookUpEdit comboBoxRepositoryItem)
        {
            // The filter needs a DataView whose table has a Visible column; otherwise an error is
            // logged and all rows remain.
            if (!(comboBoxRepositoryItem.DataSource is DataView dataView) || !dataView.Table.Columns.Contains("Visible"))
            {
                Logger.LogError("Combo box editor filter could not be set");
                return;
            }

            // Sets the filter on the editor's own DataView, so every row whose Visible value is
            // not 1 is hidden.
            dataView.RowFilter = "Visible = 1";
        }

        #endregion

        #region ItemDetail

        /// <summary>
        /// Read-only button editor for a failed result caused by a restricted functionality; its
        /// text box is hidden, so only the lock button can be used.
        /// </summary>
        private class FunctionalityRestrictedRepositoryItem : RepositoryItemButtonEdit
        {
            private readonly LicenseRestriction licenseRestriction;
            private EditorButton lockButton;

            public FunctionalityRestrictedRepositoryItem(LicenseRestriction restriction)
            {
                this.licenseRestriction = restriction;
                // lockButton is read here, so CreateDefaultButton must already have set it before
                // this constructor body runs, or this line throws NullReferenceException.
                this.lockButton.SuperTip = Common.Helpers.LicenseRestrictionsHelper.CreateRestrictedFunctionalitySuperToolTip(this.licenseRestriction);
                // Clicking the lock opens the upgrade dialog for the same restriction whose
                // tooltip the button shows.
                this.lockButton.Click   += (sender, e) => UpgradeUserLicenseDialog.Show(this.licenseRestriction);

                TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.HideTextEditor;
                ReadOnly      = true;
            }

            public override void CreateDefaultButton()
            {
                // Replaces the standard default button with a single glyph button that shows the
                // FeatureLock SVG at the editor button image size from DevExpressGuiHelper.
                this.lockButton = new EditorButton { Kind = DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph };
                this.lockButton.ImageOptions.SvgImage          = jalsaRen.Resources.ResourceManager.Instance.GetFluentUIScalableBitmap("FeatureLock").SvgImage;
                this.lockButton.ImageOptions.SvgImageSize      = DevExpressGuiHelper.GetEditorButtonImageSize();
                this.lockButton.IsDefaultButton                = true;
                this.Buttons.Add(this.lockButton);
            }
        }

        #endregion
    }
}
