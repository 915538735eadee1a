/*
 * Wraps an Outlook item exactly as its base wrapper does and also keeps the container that owns
 * it, which the constructor requires and which cannot be changed afterwards.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess.Interfaces;
using jalsaRen.Core.OutlookStub.Helpers;
using System;

namespace jalsaRen.Core.GUI.Data
{
    /// <summary>
    /// Adds a required link back to the container that owns the wrapped item.
    /// </summary>
    public class LinkWithNewDataProviderOutlookItemWrapperWithParentContainer : LinkWithNewDataProviderOutlookItemWrapper
    {
        public ILinkableDataItemContainer ParentItem { get; }

        public LinkWithNewDataProviderOutlookItemWrapperWithParentContainer(jalsaRen.Core.Data.OutlookItem item, ILinkableDataItemContainer parentItem, ILocalItemStore itemStore) : base(item, itemStore)
        {
            // The base constructor runs before this check, so a null parent is reported only after
            // the base has already taken the item and store.
            if (parentItem == null)
                throw new ArgumentNullException(nameof(parentItem));

            ParentItem = parentItem;
        }
    }
}
