/*
 * Lists the custom fields of each module and lets an administrator add, edit, delete and reorder
 * them. Focusing a module row in the left grid loads that module's fields into the typed dataset
 * behind the right grid and rebuilds the list of existing fields that the field dialogs receive.
 * New and edited fields go through a type-specific dialog and are saved by it; the page then
 * purges the table-definition cache and reloads the grid. Reordering swaps the Rank values of two
 * neighbouring fields in the store. The enumerations manager made in InitUserInterface must exist
 * before fields are loaded, because category names are resolved through it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using jalsaRen.Core.Administration.AdministrationPage;
using MessageBoxHelper = jalsaRen.Core.Administration.AdministrationPage.MessageBoxHelper;
using jalsaRen.Core.Administration.AdministrationPage.Controls;
using jalsaRen.Core.Administration.Pages.CustomFieldsPage.Dialogs;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Common.DataGrid;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Xml.TableDefinition;

namespace jalsaRen.Core.Administration.Pages.CustomFieldsPage
{
    public partial class CustomFieldsPage : AdministrationPageBase
    {
        /// <summary>
        /// The page offers the New, Edit and Delete commands, which arrive here as OnNew, OnEdit
        /// and OnDelete.
        /// </summary>
        public override AdminPageEditAbilityEnum EditAbility => AdminPageEditAbilityEnum.New | AdminPageEditAbilityEnum.Edit | AdminPageEditAbilityEnum.Delete;

        public override int Index
        {
            get { return 0; }
        }

        private EnumerationsManager enumerationsManager;
        private List<AdditionalFieldItem> existingAdditionalFields;

        /// <summary>
        /// The localized texts and shortcut labels set here replace the captions and key displays
        /// set in InitializeComponent.
        /// </summary>
        public CustomFieldsPage()
        {
            InitializeComponent();
            moveUpToolStripMenuItem.Text = this.GetResourceString("MoveUp");
            moveDownToolStripMenuItem.Text = this.GetResourceString("MoveDown");
            moveUpToolStripMenuItem.ShortcutKeyDisplayString = this.GetResourceString("MoveUpShortCutKeys");
            moveDownToolStripMenuItem.ShortcutKeyDisplayString = this.GetResourceString("MoveDownShortCutKeys");
        }
		
		/// <summary>
		/// Stops before any dialog opens when the license blocks custom fields; otherwise asks for
		/// a field type and opens the matching field dialog.
		/// </summary>
		public override void OnNew()
		{
		    // The check runs inside a lambda, where a return would only leave the lambda, so the
		    // result is passed out through this flag.
		    bool isFunctionalityRestricted = false;

		    GUI.Common.Design.DisplayWaitCursor(() =>
		    {
		        if (AdministrationInterface.ItemStore.LicenseKeyManager.IsFunctionalityGloballyRestrictedByLicense(Functionality.CustomFields,
		                out var licenseRestriction))
		        {
		            // Restricted when the license gives no limit at all, or when the limit is
		            // already reached. With a limit of 10 and 10 active fields, 10 <= 10 blocks
		            // the new field; with 9 active fields it goes on.
		            if (!licenseRestriction.IsLimiting || licenseRestriction.CurrentLimit <= AdditionalFieldsManager.CountAllActiveCustomFields(AdministrationInterface.ItemStore))
		            {
		                isFunctionalityRestricted = true;
		                UpgradeUserLicenseDialog.Show(licenseRestriction);
		            }
		        }
		    });

            if (isFunctionalityRestricted)
            {
                return;
            }

            // find out the target folder for the addition or modification of the field
            string targetFolder = (string)grvModules.GetFocusedRowCellValue("FolderName");

		    // The folder of the focused module is passed so the type dialog knows which module the
		    // field belongs to.
		    using (ChooseFieldTypeDialog dialog = new ChooseFieldTypeDialog(AdministrationInterface, targetFolder))
		    {
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                ShowFieldDialog(dialog.FieldType);
		    }
		}

        /// <summary>
        /// Maps the field type to its dialog class; types without a case get the base dialog, which
        /// is also told the type. additionalField is null for a new field and the loaded item when
        /// editing.
        /// </summary>
        private FieldDialogBase CreateDialog(AdditionalFieldType fieldType, OutlookItem additionalField)
        {
            // Reads the focused module row, so a module must be focused when a dialog is created.
            var objectTypeID = GetObjectTypeID();
            
            switch (fieldType)
            {
                case AdditionalFieldType.ComboBox:
                    return new EnumFieldDialog(AdministrationInterface, objectTypeID, existingAdditionalFields, additionalField);
                case AdditionalFieldType.MultiSelectComboBox:
                    return new MultiEnumValuesFieldDialog(AdministrationInterface, objectTypeID, existingAdditionalFields, additionalField);
                case AdditionalFieldType.Relation:
                    return new RelationFieldDialog(AdministrationInterface, objectTypeID, existingAdditionalFields, additionalField);
                case AdditionalFieldType.TextBox:
                    return new TextFieldDialog(AdministrationInterface, objectTypeID, existingAdditionalFields, additionalField, fieldType);
                case AdditionalFieldType.LinkTextBox:
                    return new LinkTextBoxDialog(AdministrationInterface, objectTypeID, existingAdditionalFields, additionalField);
                case AdditionalFieldType.MemoBox:
                    return new MemoFieldDialog(AdministrationInterface, objectTypeID, existingAdditionalFields, additionalField);
                case AdditionalFieldType.NumericBox:
                    return new NumericFieldDialog(AdministrationInterface, objectTypeID, existingAdditionalFields, additionalField);
                case AdditionalFieldType.DateEdit:
                    return new DateTimeFieldDialog(AdministrationInterface, objectTypeID, existingAdditionalFields, additionalField);
                default:
                    return new FieldDialogBase(AdministrationInterface, objectTypeID, existingAdditionalFields, additionalField, fieldType);
            }
        }

        /// <summary>
        /// Shared by OnNew (additionalField null) and OnEdit (the loaded item). Nothing is
        /// refreshed when the dialog is cancelled.
        /// </summary>
        private void ShowFieldDialog(AdditionalFieldType fieldType, OutlookItem additionalField = null)
        {
            using (FieldDialogBase dialog = CreateDialog(fieldType, additionalField))
            {
                try
                {
                    if (dialog.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }

                    // The cached table definitions are purged before the reload so the new or
                    // changed field is not read from stale definitions.
                    TableDefinition.PurgeCache();

                    ReloadFields();
                }
                finally
                {
                    // Runs on both the OK and the cancel path, so the cursor returns to default
                    // even when the dialog or the reload throws.
                    Cursor = Cursors.Default;
                }
            }
        }

        /// <summary>
        /// Deletes the focused field only after the user confirms and the store allows it; mapping
        /// entries that point at the field are removed first.
        /// </summary>
        public override void OnDelete()
        {
            Guid? itemGuid = grvFields.FocusedItemGuid;
            if (itemGuid == null)
            {
                MessageBoxHelper.Show(this.GetResourceString("PromptSelectFieldToDelete"), this);
                return;
            }

            // check if the additional field is located in mappings
            OutlookItem additionalField = AdministrationInterface.ItemStore.LoadItem(itemGuid.Value, "AdditionalFields");
            // Builds the field's column name from its FieldID; FieldID 7 gives "af_7".
            string customFieldColumnName = $"af_{additionalField.GetInteger("FieldID")}";

            // The answer picks the confirmation text, and after confirmation it decides whether
            // mapping entries are removed.
            bool isUsedInMappings = IsCustomFieldUsedInMappings(customFieldColumnName);

            string prompt = isUsedInMappings ? this.GetResourceString("PromptDeleteSynchronizedFieldWithPohoda") : this.GetResourceString("PromptDeleteItem");

            if (MessageBoxHelper.Ask(prompt, this) != DialogResult.Yes)
            {
                return;
            }

            // When the store refuses the removal, nothing is deleted, mappings included, and the
            // grid is not reloaded.
            if (AdministrationInterface.ItemStore.CanRemoveAdditionalField(itemGuid.Value))
            {
                if (isUsedInMappings)
                {
                    DeleteMappingItemsRelatedToCustomField(customFieldColumnName);
                }

                AdministrationInterface.ItemStore.DeleteAdditionalField(itemGuid.Value);
            }
            else
            {
                MessageBoxHelper.Show(this.GetResourceString("WarnAdditionalFieldIsUsedAndCannotBeDeleted"), this);
                return;
            }

            // LoadItems, unlike ReloadFields, does not restore the saved focus, since the focused
            // field no longer exists.
            LoadItems();
        }

        /// <summary>
        /// Does nothing when no field row is focused or the item can no longer be loaded, for
        /// example after another user deleted it.
        /// </summary>
        public override void OnEdit()
        {
            Guid? itemGuid = grvFields.FocusedItemGuid;
            
            if (itemGuid == null)
            {
                return;
            }

            OutlookItem additionalField = AdministrationInterface.ItemStore.LoadItem(itemGuid.Value, "AdditionalFields");

            if (additionalField == null)
            {
                return;
            }

            // The stored Type integer picks the dialog class in CreateDialog.
            AdditionalFieldType fieldType = (AdditionalFieldType)Convert.ToInt32(additionalField["Type"]);

            ShowFieldDialog(fieldType, additionalField);
        }

        public override void LoadPage()
        {
            LoadModules();
        }

        /// <summary>
        /// Both grids are unbound here; EndInitUserInterface binds them again to the dataset
        /// tables.
        /// </summary>
        public override void InitUserInterface()
        {
            grdFields.DataSource = null;
            grdModules.DataSource = null;

            // GetCategoryName uses this manager, so LoadItems fails if it runs before this line.
            enumerationsManager = new EnumerationsManager(AdministrationInterface.ItemStore);

            // Restores the splitter position that splitMain_SplitterMoved writes to the registry;
            // without a stored value the designer position stays.
            object serializedSplitterPosition = RegistryUtility.ReadRegistryValue("CustomFieldsSplitterPosition");
            if (serializedSplitterPosition !=null)
            {
                splitMain.SplitterPosition = (int) serializedSplitterPosition;
                
            }
        }

        public override void EndInitUserInterface()
        {
            // The fields view is indexed by ItemID, the column that holds each field's item GUID.
            grdFields.DataSource = new IndexedDataView(customFieldsDataset.Fields, "ItemID");
            grdModules.DataSource = new DataView(customFieldsDataset.Modules);
        }

        /// <summary>
        /// Refills the modules table from the store. An empty or null result leaves the table
        /// empty, so no module row can be focused and no fields load.
        /// </summary>
        private void LoadModules()
        {
            customFieldsDataset.Modules.Clear();
            
            var modules = AdministrationInterface.ItemStore.GetModules(true);
            if (modules == null || modules.Length == 0)
            {
                return;
            }
            
            foreach (DataRow module in modules)
            {
                string folderName = (string)module["FolderName"];
                string friendlyName = Modules.ModuleManager.GetModuleFriendlyName((string)module["FolderName"]);
                // ObjectTypeID is cast to byte to match the typed Modules row; the friendly name
                // is what the module grid shows and sorts by.
                customFieldsDataset.Modules.AddModulesRow(folderName, (byte)module["ObjectTypeID"], friendlyName);
            }
        }

        /// <summary>
        /// Converts through ToString and int.Parse, so the focused cell value may be any type whose
        /// text is an integer.
        /// </summary>
        private int GetObjectTypeID()
        {
            return int.Parse(grvModules.GetFocusedRowCellValue("ObjectTypeID").ToString());
        }

        /// <summary>
        /// Rebuilds both the Fields table and existingAdditionalFields for the focused module, with
        /// grid repaints held back until it ends.
        /// </summary>
        private void LoadItems()
        {
            grdFields.BeginUpdate();
            try
            {
                customFieldsDataset.Fields.Clear();
                OutlookItem[] fields = GetFieldsForFolder();
                // The list is replaced before the empty check, so a module without fields hands an
                // empty list, not the previous module's, to the dialogs.
                this.existingAdditionalFields = new List<AdditionalFieldItem>();

                if (fields.IsEmpty())
                {
                    return;
                }

                foreach (OutlookItem innerData in fields)
                {
                    // A field without Name or Type stops the whole load; EndUpdate still runs in
                    // the finally block, and rows added so far stay in the table.
                    if (innerData["Name"] == null || innerData["Type"] == null)
                    {
                        throw new Exception("Invalid field data supplied");
                    }

                    existingAdditionalFields.Add(new AdditionalFieldItem(innerData));

                    // A missing Rank becomes 0 and a missing GeneralSection becomes true. The
                    // DbField column shows the column name built from FieldID and type, not the
                    // raw number.
                    customFieldsDataset.Fields.AddFieldsRow(
                        innerData.GetString("Name"),
                        AdditionalFieldsHelper.GetAdditionalFieldTypeDescription(AdditionalFieldsHelper.GetFieldType(innerData)),
                        AdditionalFieldsHelper.GetAdditionalFieldExtendedDescription(innerData),
                        innerData.GetString("Comment"),
                        innerData.GetInteger("Rank", 0).Value,
                        innerData.ItemGuid,
                        AdditionalFieldsManager.GetAdditionalFieldColumnName(Convert.ToInt32(innerData["FieldID"]),
                            (AdditionalFieldType) Convert.ToInt32(innerData["Type"])),
                        GetCategoryName(innerData.GetGuid("Category")),
                        innerData.GetBoolean("GeneralSection", true).Value);
                }
            }
            finally
            {
                grdFields.EndUpdate();
            }
        }

        /// <summary>
        /// A field without a category gets the not-categorized label; otherwise the category's
        /// enumeration item is looked up by its GUID.
        /// </summary>
        private string GetCategoryName(Guid? categoryItemGuid)
        {
            if (categoryItemGuid == null)
            {
                return CategoryEnumItem.NotCategorizedLabel;
            }

            return CategoryEnumItem.GetCategoryNameFromEnumItem(enumerationsManager.GetEnumValueItem(categoryItemGuid.Value));
        }

        private OutlookItem[] GetFieldsForFolder()
        {
            return AdministrationInterface.ItemStore.GetAdditionalFields(grvModules.GetFocusedRowCellValue("FolderName").ToString());
        }

	    /// <summary>
	    /// Fires when the user picks another module; it updates the caption, decides if the General
	    /// column is shown, and loads that module's fields.
	    /// </summary>
	    private void grvModules_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            // Negative handles, such as no focused row, are skipped, because the cell reads below
            // need a real data row.
            if (grvModules.FocusedRowHandle < 0)
            {
                return;
            }

            // With a focused folder named "Tasks" the caption reads "<module name> (Tasks)".
            AdministrationInterface.ApplicationCaption = string.Format("{0} ({1})", this.GetResourceString("AdministrationModuleName"), grvModules.GetFocusedRowCellValue("FolderName"));

            colGeneralSection.Visible = CustomFieldsModule.IsGeneralSectionAbleModule(AdministrationInterface.ItemStore, GetObjectTypeID());

            GUI.Common.Design.DisplayWaitCursor(() => { LoadItems(); });
        }

        /// <summary>
        /// Saves the position on every move so InitUserInterface can restore it next time.
        /// </summary>
        private void splitMain_SplitterMoved(object sender, EventArgs e)
        {
            RegistryUtility.CreateRegistryValue("CustomFieldsSplitterPosition", splitMain.SplitterPosition);
        }

        private void grdFields_RowDoubleClick(object sender, EventArgs e)
        {
            OnEdit();
        }

        /// <summary>
        /// Enter edits and Delete deletes the focused field; other keys keep the grid's default
        /// handling.
        /// </summary>
        private void gridView_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            switch (e.KeyCode)
            {
                case System.Windows.Forms.Keys.Return:
                    OnEdit();
                    break;
                case System.Windows.Forms.Keys.Delete:
                    OnDelete();
                    break;
            }
        }

        private void moveUpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GUI.Common.Design.DisplayWaitCursor(() => { OnMoveItemUp(); });
        }

        private void moveDownToolStripMenuItem_Click(object sender, EventArgs e)
        {
            GUI.Common.Design.DisplayWaitCursor(() => { OnMoveItemDown(); });
        }

        /// <summary>
        /// Shared precondition of both moves: a field row must be focused and its item must still
        /// load from the store. focusedItem is null whenever false is returned.
        /// </summary>
        private bool IsMoveItemPossible(out OutlookItem focusedItem)
        {
            focusedItem = null;
            Guid? itemGuid = grvFields.FocusedItemGuid;
            if (itemGuid == null)
            {
                return false;
            }
            focusedItem = AdministrationInterface.ItemStore.LoadItem(itemGuid.Value, "AdditionalFields");
            
            if (focusedItem == null)
            {
                return false;
            }
            return true;
        }

        private bool IsMoveItemUpPossible(out OutlookItem focusedItem)
        {
            if (IsMoveItemPossible(out focusedItem) == false)
            {
                return false;
            }
            // Rank 1 is the top, so only ranks above 1 can move up.
            return (Convert.ToInt32(focusedItem["Rank"]) > 1);
        }

        private bool IsMoveItemDownPossible(out OutlookItem focusedItem)
        {
            if (IsMoveItemPossible(out focusedItem) == false)
            {
                return false;
            }
            // Compares the rank with the number of loaded rows: with 5 fields, a field at rank 5
            // cannot move down and one at rank 4 can.
            return (Convert.ToInt32(focusedItem["Rank"]) < customFieldsDataset.Fields.Count);
        }

        private void OnMoveItemDown()
        {
            if (IsMoveItemDownPossible(out var focusedItem) == false)
            {
                return;
            }
            MoveItem(focusedItem, false);
        }

        private void OnMoveItemUp()
        {
            if (IsMoveItemUpPossible(out var focusedItem) == false)
            {
                return;
            }
            MoveItem(focusedItem, true);
        }

        /// <summary>
        /// Swaps the ranks of the focused field and the field holding the target rank within the
        /// same object type. Moving up from rank 3: rankToBeSet is 2, the field at rank 2 is found,
        /// the focused field is saved with no rank, the other with 3, then the focused one with 2.
        /// </summary>
        private void MoveItem(OutlookItem focusedItem, bool moveUp)
        {
            int initialRowHandle = grvFields.FocusedRowHandle;
            int initialRank = Convert.ToInt32(focusedItem["Rank"]);
            int rankToBeSet = moveUp ? initialRank - 1 : initialRank + 1;

            var parameters = new[]
            {
                new DbQueryParameter("@ObjectTypeID", focusedItem["ObjectTypeID"]),
                new DbQueryParameter("@NewRank", rankToBeSet)
            };
            OutlookItem[] items = AdministrationInterface.ItemStore.SearchItems(
                                    string.Format("[ObjectTypeID] = @ObjectTypeID AND [Rank] = @NewRank"),
                                        "AdditionalFields", parameters);

            // When no field has the target rank, nothing is saved and the order stays as it is.
            if (items.IsEmpty())
            {
                return;
            }
            OutlookItem itemNewRank = items[0];

            // Clearing the rank first means the two fields never hold the same rank in any of the
            // three saves.
            focusedItem["Rank"] = null;
            AdministrationInterface.ItemStore.SaveAdditionalField(focusedItem);

            itemNewRank["Rank"] = initialRank;
            AdministrationInterface.ItemStore.SaveAdditionalField(itemNewRank);

            focusedItem["Rank"] = rankToBeSet;
            AdministrationInterface.ItemStore.SaveAdditionalField(focusedItem);

            ReloadFields();

            // The grid is sorted by Rank, so after the swap the moved field sits one row above or
            // below its old row; focus follows it there.
            grvFields.FocusedRowHandle = initialRowHandle + (moveUp ? -1 : 1);
        }

        /// <summary>
        /// Keeps the user's grid state, such as the focused field, across a reload by matching rows
        /// on their ItemID GUID, since row handles can change when the rows are rebuilt.
        /// </summary>
        private void ReloadFields()
        {
            var gridGuidKeeper = new GenericGridUserStateKeeper<Guid>(grvFields, "ItemID");
            gridGuidKeeper.SaveGridUserState();

            LoadItems();

            gridGuidKeeper.RestoreGridUserState();
        }

        /// <summary>
        /// Handles Alt+Shift+Up and Alt+Shift+Down at form level for one window-message code.
        /// Returning true consumes the key; other keys and messages go to the base handling.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (msg.Msg == 0x104)
            {
                bool alt = (keyData & Keys.Alt) == Keys.Alt;
                bool shift = (keyData & Keys.Shift) == Keys.Shift;

                if (alt && shift)
                {
                    if ((keyData & Keys.KeyCode) == Keys.Up)
                    {
                        OnMoveItemUp();
                        return true;
                    }
                    if ((keyData & Keys.KeyCode) == Keys.Down)
                    {
                        OnMoveItemDown();
                        return true;
                    }
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Matches mapping entries whose Field ends with a dot plus the column name; for "af_7", a
        /// value such as "x.af_7" matches.
        /// </summary>
        private bool IsCustomFieldUsedInMappings(string additionalFieldColumnName)
        {
            return (AdministrationInterface.ItemStore.CountItems($"Field LIKE '%.{additionalFieldColumnName}'", "Mappings", null) > 0);
        }

        /// <summary>
        /// Uses the same pattern as IsCustomFieldUsedInMappings, so every entry that was counted is
        /// deleted, one item at a time.
        /// </summary>
        private void DeleteMappingItemsRelatedToCustomField(string additionalFieldColumnName)
        {
            var mappingItems = AdministrationInterface.ItemStore.SearchItems($"Field LIKE '%.{additionalFieldColumnName}'", "Mappings", null);

            foreach (var mappingItem in mappingItems)
            {
                AdministrationInterface.ItemStore.DeleteItem(mappingItem);
            }
        }
    }
}
