/*
 * Builds the additional-commands header button of an item detail window. Its menu holds a fixed
 * Print item, a PrivateMenuItemDescriptor and a GdprMenuItemDescriptor, followed by any menu item
 * descriptors the item detail container adds. The list is built lazily the first time
 * MenuItemsSource is read. The button is shown only while at least one of those items is visible,
 * and printing is handed to the parent form.
 */
namespace jalsaRen.Core.GUI.WPF.Forms.Models.HeaderObjectsDescriptors
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;

    using jalsaRen.Core.Extensions;
    using jalsaRen.Core.GUI.Base;
    using jalsaRen.Core.GUI.Extensions;
    using jalsaRen.Core.GUI.WPF.Forms.Models.MenuItemDescriptors;

    internal class AdditionalCommandsContextMenuHeaderButtonDescriptor : ContextMenuHeaderButtonDescriptor
    {
        #region Fields

        private readonly ItemDetailWindow parentForm;

        private readonly ItemDetailContainerBase itemDetailContainer;

        /// <summary>
        /// Holds the sequence returned by CreateMenuItems. Because that method is an iterator, each
        /// enumeration runs it again, building new descriptors and asking the container for its
        /// commands again.
        /// </summary>
        private IEnumerable<MenuItemDescriptor> menuItems;

        #endregion

        #region Constructors and Destructors

        public AdditionalCommandsContextMenuHeaderButtonDescriptor(ItemDetailWindow parentForm, ItemDetailContainerBase itemDetailContainer)
        {
            if (parentForm == null)
            {
                throw new ArgumentNullException(nameof(parentForm));
            }

            if (itemDetailContainer == null)
            {
                throw new ArgumentNullException(nameof(itemDetailContainer));
            }

            this.parentForm = parentForm;
            this.itemDetailContainer = itemDetailContainer;

            this.imageResourceKey = "AdditionalOptions";
        }

        #endregion

        #region Public Properties

        public override bool ColorizeImage
        {
            get
            {
                return false;
            }
        }

        #endregion

        #region Methods

        protected override Visibility GetVisibility()
        {
            if (this.MenuItemsSource.IsEmpty())
            {
                return Visibility.Collapsed;
            }

            // The button is visible as soon as any one item reports Visible. Items that are Hidden
            // or Collapsed both count as not shown.
            return this.MenuItemsSource.Any(x => x.Visibility == Visibility.Visible) ? Visibility.Visible : Visibility.Collapsed;
        }

        public override IEnumerable<MenuItemDescriptor> MenuItemsSource
        {
            get
            {
                return this.menuItems ?? (this.menuItems = this.CreateMenuItems());
            }
        }

        private IEnumerable<MenuItemDescriptor> CreateMenuItems()
        {
            yield return new MenuItemDescriptor("MI_Print", "Print", this.OnPrintMenuItemClick);
            yield return new PrivateMenuItemDescriptor(this.parentForm, this.itemDetailContainer);
            yield return new GdprMenuItemDescriptor(this.parentForm);

            // Commands from the container come after the three fixed items. A null result ends the
            // list after those three.
            IEnumerable<Interfaces.IHeaderObjectDescriptor> additionalCommands = this.itemDetailContainer.GetAdditionalHeaderCommands();
            if (additionalCommands == null)
            {
                yield break;
            }

            // Only entries that are MenuItemDescriptor instances are added. Other header object
            // descriptors are dropped.
            if (additionalCommands.Any(x => x is MenuItemDescriptor))
            {
                foreach (var commands in additionalCommands.OfType<MenuItemDescriptor>())
                {
                    yield return commands;
                }
            }
        }

        #endregion

        #region Methods

        private void OnPrintMenuItemClick()
        {
            this.parentForm.PrintForm();
        }

        #endregion
    }
}
