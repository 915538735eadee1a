using System;

using DevExpress.Data;

using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Data;
using jalsaRen.Core.GUI.Enums;

namespace jalsaRen.Core.GUI.Data
{
    /// <summary>
    /// Represents a user view in a grid.
    /// </summary>
    public class GridUserViewDescriptor
    {
        /// <summary>
        /// Suffix for marking a changed view's text; it is internal so other grid code can add or
        /// strip it consistently.
        /// </summary>
        internal const string IS_CHANGED_SUFFIX = " *";

        private readonly GridViewType gridViewType;
        private readonly ILocalItemStore itemStore;

        private int order;

        private string sharedUserViewDisplayTextFormat; // keeps resource "SharedUserViewDisplayTextFormat" once loaded. Always use DisplayText property.
        private UsersManager usersManager; // keeps UsersManager instance placed on demand. Always use UsersManager property when working with the storage.

        #region Construction

        /// <summary>
        /// Creates a new descriptor of a user view.
        /// </summary>
        /// <param name="itemGuid">User view item GUID.</param>
        /// <param name="ownerGuid">User view item owner GUID.</param>
        /// <param name="order">User view item order.</param>
        /// <param name="name">User view name.</param>
        /// <param name="gridViewType">Type of the user views.</param>
        /// <param name="itemStore">The store where the <paramref name="itemGuid"/> is placed.</param>
        /// <exception cref="ArgumentNullException"><paramref name="itemStore"/> is null.</exception>
        public GridUserViewDescriptor(Guid itemGuid, Guid ownerGuid, int order, string name, GridViewType gridViewType, ILocalItemStore itemStore)
        {
            if (itemStore == null) throw new ArgumentNullException("itemStore");

            ItemGuid = itemGuid;
            OwnerGuid = ownerGuid;
            this.order = order;
            Name = name;
            this.gridViewType = gridViewType;
            // Sharing is fixed from the view type at construction and cannot change afterwards.
            IsShared = gridViewType == GridViewType.SharedUserViews;
            this.itemStore = itemStore;
        }

        #endregion

        /// <summary>
        /// Gets GUID of a user view item.
        /// </summary>
        public Guid ItemGuid { get; private set; }

        /// <summary>
        /// Gets GUID of the user view item's owner.
        /// </summary>
        public Guid OwnerGuid { get; private set; }

        /// <summary>
        /// Gets or sets order of a user view.
        /// </summary>
        public int Order
        {
            get { return order; }
            set
            {
                // Setting the same value does not mark the view as changed, so only real reorders
                // make it dirty.
                if (Order == value) return;

                order = value;
                IsChanged = true;
            }
        }

        /// <summary>
        /// Gets name of a user view.
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets a value determining whether the user view is a shared user view.
        /// </summary>
        public bool IsShared { get; private set; }

        /// <summary>
        /// Gets a value determining whether the user view has been changed.
        /// </summary>
        public bool IsChanged { get; private set; }

        /// <summary>
        /// Gets a text to be be displayed in a grid as a descriptor of the user view.
        /// </summary>
        public string DisplayText
        {
            get
            {
                if (!IsShared)
                    return Name;

                // The owner may no longer exist, in which case the owner name passed to the format
                // is null.
                string ownerName = UsersManager.GetUser(OwnerGuid)?.FileAs; // null check because the user may have been deleted by another user

                // The format resource is loaded once and cached; it receives the view name as {0}
                // and the owner name as {1}.
                return string.Format(sharedUserViewDisplayTextFormat ?? (sharedUserViewDisplayTextFormat = this.GetResourceString("SharedUserViewDisplayTextFormat")), Name, ownerName);
            }
        }

        private UsersManager UsersManager
        {
            // Created lazily, so a private view that never shows an owner name never builds a
            // UsersManager.
            get { return usersManager ?? (usersManager = new UsersManager(itemStore)); }
        }

        public override string ToString()
        {
            return DisplayText;
        }
    }
}
