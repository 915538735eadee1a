/*
 * Builds the ordered list of header buttons for an item detail window the first time HeaderButtons
 * is read. The order is: the two relation buttons, categories, then PDF and Word only when XSLT
 * transformations exist, then reports, then the container's custom buttons, then additional
 * commands. Custom buttons are inserted at their OrderIndex or appended. Each relation menu entry
 * keeps a closure that recomputes its Enabled flag, and the window's RefreshWindowControlsStatus
 * event reruns those closures. After each rerun, a relation button is enabled only if at least one
 * of its entries is. Relation menu clicks go to the window's link handlers with LinkEventArgs
 * built from the entry's tag.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Extensions;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.WPF.Extensions;
using jalsaRen.Core.GUI.WPF.Forms;
using jalsaRen.Core.GUI.WPF.Forms.Models.HeaderObjectsDescriptors;
using jalsaRen.Core.GUI.WPF.Forms.Models.MenuItemDescriptors;
using jalsaRen.Core.GUI.WPF.Interfaces;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Xml.Base;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using System.Collections.Generic;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Managers;

namespace jalsaRen.Core.GUI.WPF.Forms.Models
{
    /// <summary>
    /// Item detail window header view model.
    /// </summary>
    /// <remarks>
    /// Handles the creation and initialization of the header panel.
    /// </remarks>
    internal partial class ItemDetailHeaderViewModel
    {
        /// <summary>
        /// Supplies the item store, folder name, relation rules and action handlers that every
        /// button relies on.
        /// </summary>
        private readonly ItemDetailWindow parentForm;
        /// <summary>
        /// Item detail container.
        /// </summary>
        /// <remarks>
        /// Used to initialize user's custom header buttons.
        /// </remarks>
        private readonly ItemDetailContainerBase itemDetailContainer;

        /// <summary>
        /// Stays null until HeaderButtons is first read, then holds the list built by
        /// CreateHeaderButtons.
        /// </summary>
        private List<HeaderButtonDescriptor> headerButtons;

        /// <summary>
        /// Both arguments are required; a null for either throws ArgumentNullException.
        /// </summary>
        public ItemDetailHeaderViewModel(ItemDetailWindow parentForm, ItemDetailContainerBase itemDetailContainer)
        {
            this.parentForm = parentForm ?? throw new ArgumentNullException(nameof(parentForm));
            this.itemDetailContainer = itemDetailContainer ?? throw new ArgumentNullException(nameof(itemDetailContainer));
        }

        /// <summary>
        /// Building the list once matters because each build subscribes another handler to the
        /// window's RefreshWindowControlsStatus event; later reads return the same list instance.
        /// </summary>
        public List<HeaderButtonDescriptor> HeaderButtons => this.headerButtons ?? (this.headerButtons = this.CreateHeaderButtons());

        /// <summary>
        /// Creates the list of header buttons.
        /// </summary>
        private List<HeaderButtonDescriptor> CreateHeaderButtons()
        {
            // The order of the adds below is the display order, and a custom button's OrderIndex
            // indexes into this list as it stands when custom buttons are added.
            var headerButtons = new List<HeaderButtonDescriptor>();
            InitializeRelationsHeaderButtons(headerButtons);

            // Categories button.
            headerButtons.Add(new CategorizeItemContextMenuHeaderButtonDescriptor(this.parentForm));

            // Transformations buttons.
            var transformationsManager = new XsltTransformationsManager(this.parentForm.ItemStore, this.parentForm.FolderName);

            // This changes the positions of later buttons. With transformations, reports sits at
            // index 5 (relations 0–1, categories 2, PDF 3, Word 4), so a custom OrderIndex of 3
            // lands before PDF. Without them, reports sits at index 3, so the same index lands
            // before reports.
            if (transformationsManager.HasTransformations())
            {
                // Both the PDF and Word menus are built from this one array, so they list the same
                // transformations in the same order.
                XsltTransformationItem[] transformations = transformationsManager.GetTransformations();

                headerButtons.Add(this.CreateSendAsPdfButton(transformations));
                headerButtons.Add(this.CreateExportToWordButton(transformations));
            }

            // Reports button.
            headerButtons.Add(new ReportsHeaderButtonDescriptor(this.parentForm));

            // Custom buttons
            this.InitialzeCustomHeaderButtons(headerButtons);

            // Additional commands.
            headerButtons.Add(new AdditionalCommandsContextMenuHeaderButtonDescriptor(parentForm, itemDetailContainer));

            return headerButtons;
        }

/// <summary>
        /// Initializes relations buttons of the item.
        /// </summary>
        private void InitializeRelationsHeaderButtons(List<HeaderButtonDescriptor> headerButtons)
        {
            var addNewRelationContextMenu = new List<MenuItemDescriptor>();
            var addExistingRelationsContextMenu = new List<MenuItemDescriptor>();
            // Gets one closure per created menu entry, so a refresh can recompute every entry's
            // Enabled flag with the arguments that entry was created with.
            var menuItemsEnabledUpdaters = new List<Action>();

            // A single relation item can add an entry to both menus when it allows both new and
            // existing links.
            this.parentForm.InitializeRelationsMenu(relationItem =>
            {
                if (relationItem.AddNewRelation)
                {
                    addNewRelationContextMenu.Add(CreateMenuItem(new RelationItemButtonTag(relationItem, true), this.OnAddNewRelationMenuItemClick));
                }

                if (relationItem.AddExistRelation)
                {
                    addExistingRelationsContextMenu.Add(CreateMenuItem(new RelationItemButtonTag(relationItem, false), this.OnAddExistRelationMenuItemClick));
                }
            });

            // Built after the callback has filled the entry lists, so the descriptor receives them
            // complete.
            var addNewRelationButtonDescriptor = new ContextMenuHeaderButtonDescriptor(
                "MI_AddNewLink",
                "AddNewRelation",
                addNewRelationContextMenu,
                toolTipResourceKey: "MI_AddNewLink_TOOLTIP");

            var addExistingRelationButtonDescriptor = new ContextMenuHeaderButtonDescriptor(
                "MI_AddExistLink",
                "AddExistingRelation",
                addExistingRelationsContextMenu,
                toolTipResourceKey: "MI_AddExistLink_TOOLTIP");

            // Captions come from the module resource keyed by the relation's table name. The click
            // handler receives this view model as the sender.
            MenuItemDescriptor CreateMenuItem(RelationItemButtonTag buttonTag, Action<object, RelationItemButtonTag> clickEventHandler)
            {
                var caption = this.parentForm.FormManager.GetModuleResourceString(buttonTag.TableName, "ITEM_OUTLOOK_CAPTION");
                var imageSourceName = jalsaRen.Resources.ResourceManager.GetModuleRelationImageSourceName(buttonTag.TableName, false);

                // Enabled is evaluated per entry at creation time and again on each refresh below,
                // before the parent buttons are recomputed.
                var menuItem = new MenuItemDescriptor(null, imageSourceName, () => clickEventHandler(this, buttonTag), null, null, null)
                {
                    Caption = caption,
                    Enabled = this.parentForm.CanAddRelationsWith(buttonTag.RelationItemInfo, buttonTag.IsAddNewRelationType, false),
                };
                // Captures menuItem itself, so running this closure updates the same descriptor
                // the menu shows.
                menuItemsEnabledUpdaters.Add(() => menuItem.Enabled = this.parentForm.CanAddRelationsWith(buttonTag.RelationItemInfo, buttonTag.IsAddNewRelationType, false));
                return menuItem;
            }

            // Entries are updated first so the parent buttons read fresh states. A parent with an
            // empty menu, or with every entry disabled, ends up disabled.
            void UpdateRelationsHeaderButtonsStatus()
            {
                menuItemsEnabledUpdaters.ForEach(updateEnabled => updateEnabled());
                addNewRelationButtonDescriptor.Enabled = addNewRelationButtonDescriptor.MenuItemsSource.Any(x => x.Enabled);
                addExistingRelationButtonDescriptor.Enabled = addExistingRelationButtonDescriptor.MenuItemsSource.Any(x => x.Enabled);
            }

            // Sets the parent buttons' Enabled before they are first shown; the entries' flags are
            // evaluated again here.
            UpdateRelationsHeaderButtonsStatus();

            headerButtons.AddRange(new[] { addNewRelationButtonDescriptor, addExistingRelationButtonDescriptor });

            // This handler captures the local lists and closures, keeping them alive for as long
            // as the window holds the subscription.
            this.parentForm.RefreshWindowControlsStatus += () => UpdateRelationsHeaderButtonsStatus();
        }

        /// <summary>
        /// One menu entry per transformation; a click sends the item data as PDF made with it.
        /// </summary>
        private HeaderButtonDescriptor CreateSendAsPdfButton(XsltTransformationItem[] transformations)
        {
            // The transformation name serves as both the visible caption and the key passed to
            // SendItemDataAsPdf.
            return new ContextMenuHeaderButtonDescriptor("MENU_ITEM_SEND_AS_PDF", "SendAsPdfAttachment",
                transformations.Select(x => new MenuItemDescriptor(captionResourceString: null, onClickAction: () => this.parentForm.SendItemDataAsPdf(x.Name)) { Caption = x.Name }).ToList());
        }

        /// <summary>
        /// One menu entry per transformation; a click creates the Word document and opens it.
        /// </summary>
        private HeaderButtonDescriptor CreateExportToWordButton(XsltTransformationItem[] transformations)
        {
            return new ContextMenuHeaderButtonDescriptor("MENU_ITEM_EXPORT_TO_WORD", "Word",
                transformations.Select(x => new MenuItemDescriptor(captionResourceString: null, onClickAction: () =>
                {
                    var filePath = this.parentForm.CreateXmlWordDocumentFromTemplate(x.Name, true);
                    // Opens the document only when a path was returned; a null result ends the
                    // click without any action.
                    if (filePath is object)
                    {
                        System.Diagnostics.Process.Start(filePath);
                    }
                }) { Caption = x.Name }).ToList());
        }

        /// <summary>
        /// Initializes the custom buttons.
        /// </summary>
        private void InitialzeCustomHeaderButtons(List<HeaderButtonDescriptor> headerButtons)
        {
            try
            {
                // Any exception from here down, including from the container, is caught and logged
                // below.
                var additionalHeaderCommands = this.itemDetailContainer.GetAdditionalHeaderCommands();

                if (additionalHeaderCommands.IsEmpty())
                {
                    return;
                }

                // OfType skips entries that are not HeaderButtonDescriptor, as well as nulls.
                foreach (var customHeaderButton in additionalHeaderCommands.OfType<HeaderButtonDescriptor>())
                {
                    if (customHeaderButton.OrderIndex.HasValue)
                    {
                        // Custom buttons are inserted one after another, so an earlier insert
                        // shifts the positions that later indexes refer to. An index larger than
                        // the list's count throws and skips the remaining custom buttons.
                        headerButtons.Insert(customHeaderButton.OrderIndex.Value, customHeaderButton);
                    }
                    else
                    {
                        headerButtons.Add(customHeaderButton);
                    }
                }
            }
            catch (Exception ex)
            {
                // Custom buttons added before the failure remain in the list, and the caller goes
                // on to add the additional commands button.
                Logger.LogError("Could not initialize custom header buttons.", ex);
            }
        }

        /// <summary>
        /// Differs from the add-new handler only in calling OnLinkWithExisting; both pass the tag's
        /// table name, relation type and filter.
        /// </summary>
        private void OnAddExistRelationMenuItemClick(object sender, RelationItemButtonTag buttonTag)
        {
            var linkEventArgs = new LinkEventArgs(this.parentForm, buttonTag.TableName, buttonTag.RelationType, buttonTag.Filter);
            this.parentForm.OnLinkWithExisting(sender, linkEventArgs);
        }

        private void OnAddNewRelationMenuItemClick(object sender, RelationItemButtonTag buttonTag)
        {
            var linkEventArgs = new LinkEventArgs(this.parentForm, buttonTag.TableName, buttonTag.RelationType, buttonTag.Filter);
            this.parentForm.OnLinkWithNew(sender, linkEventArgs);
        }
    }
}
