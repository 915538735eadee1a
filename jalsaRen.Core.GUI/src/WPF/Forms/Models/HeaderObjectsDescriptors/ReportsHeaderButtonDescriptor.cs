/*
 * Describes the reports header button of an item detail window, whose context menu has one item
 * per report the form supplies. Clicking an item opens a non-modal ReportDialog for the form's
 * current data item. The button collapses when there are no report items. Otherwise its enabled
 * state follows whether the data item has been created, and it is re-read on every
 * RefreshWindowControlsStatus event.
 */
namespace jalsaRen.Core.GUI.WPF.Forms.Models.HeaderObjectsDescriptors
{
    using System;
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Forms;

    using Data;

    using jalsaRen.Core.Extensions;
    using jalsaRen.Core.GUI.Dialogs;
    using jalsaRen.Core.GUI.Interfaces;
    using jalsaRen.Core.GUI.WPF.Forms.Models.MenuItemDescriptors;

    using Extensions;
    using jalsaRen.Core.GUI.Extensions;

    internal class ReportsHeaderButtonDescriptor : ContextMenuHeaderButtonDescriptor
    {
        private const string CAPTION_RESOURCE_KEY = "MI_Reports";

        private const string TOOLTIP_RESOURCE_KEY = "MI_Reports_TOOLTIP";

        /// <summary>
        /// Hides an inherited constant of the same name. This key is used both as the button icon
        /// and as the image of every report item.
        /// </summary>
        private new const string ICON_IMAGE_SOURCE_KEY = "Reports";

        public ReportsHeaderButtonDescriptor(ItemDetailWindow dataItemDetailForm)
        : base(CAPTION_RESOURCE_KEY, ICON_IMAGE_SOURCE_KEY, CreateContextMenu(dataItemDetailForm), TOOLTIP_RESOURCE_KEY)
        {
            if (dataItemDetailForm == null)
            {
                throw new ArgumentNullException(nameof(dataItemDetailForm));
            }

            if (this.MenuItemsSource == null || this.MenuItemsSource.IsEmpty())
            {
                this.Visibility = Visibility.Collapsed;

                return;
            }

            this.Enabled = dataItemDetailForm.DataItemCreated;
            // The state is re-evaluated on every status refresh, so an item that becomes created
            // later gets an enabled button.
            dataItemDetailForm.RefreshWindowControlsStatus += () => this.Enabled = dataItemDetailForm.DataItemCreated;
        }

        /// <summary>
        /// Collects descriptors through the form's InitializeReportsContextMenu callback. Each
        /// item's caption is the report's FileAs text, and false is passed as the ReportDialog's
        /// third argument.
        /// </summary>
        private static IEnumerable<MenuItemDescriptor> CreateContextMenu(IDataItemDetailForm dataItemDetailForm)
        {
            var menuItems = new List<MenuItemDescriptor>();

            dataItemDetailForm.InitializeReportsContextMenu(
                reportItem =>
                    {
                        menuItems.Add(
                            new MenuItemDescriptor(imageResourceName: ICON_IMAGE_SOURCE_KEY, onClickAction: () => new ReportDialog(reportItem, dataItemDetailForm.DataItem, false).Show())
                                {
                                    Caption = reportItem.FileAs
                                });
                    });

            return menuItems;
        }
    }
}
