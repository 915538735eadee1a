/*
 * Resolves a duplicate goods code by giving the local item a new code and putting a warning for
 * the user in Message. The conflicting GUID is looked up in the remote store. If nothing comes
 * back, the warning names the new alias and the owner of the conflicting item; otherwise it names
 * only the alias.
 */
using jalsaRen.Core.CachedDataInterface.Interfaces;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI;
using jalsaRen.Core.Interfaces;
using System;

namespace jalsaRen.Core.CachedDataInterface.WebServiceExceptionResolvers
{
    internal class GoodsDuplicityResolver : ExceptionResolverBase, IMessageAfterDuplicityResolved, IItemUploadedAfterConflictResolved
    {
        private readonly IItemStore remoteStore;

        private readonly Guid conflictedItemGuid;

        private readonly Guid conflictedItemOwnerGuid;

        private readonly string conflictedFieldValue;

        public string Message { get; private set; }

        public GoodsDuplicityResolver(CachedItemStore localStore, IItemStore remoteStore, OutlookItem localItem, Guid conflictedItemGuid, Guid conflictedItemOwnerGuid, string conflictedFieldValue)
            : base(localStore, localItem)
        {            
            if (remoteStore == null)
            {
                throw new ArgumentNullException("remoteStore");
            }
            
            this.remoteStore = remoteStore;
            this.conflictedItemGuid = conflictedItemGuid;
            this.conflictedItemOwnerGuid = conflictedItemOwnerGuid;
            this.conflictedFieldValue = conflictedFieldValue;
        }

        public override bool Resolve()
        {
            OutlookItem foundRemoteItem = remoteStore.LoadItem(conflictedItemGuid, "Goods");
            OutlookItem itemOwner = localStore.LoadItem(conflictedItemOwnerGuid, "Users");

            string uniqueAlias;
            // CreateNewCode builds a new code from the current one and returns through uniqueAlias
            // the alias that the warning shows.
            localItem["Code"] = GoodsHelper.CreateNewCode(localItem.GetString("Code", null), out uniqueAlias);

            // A null remote result selects the permissions wording, which also uses the FileAs of
            // the owner loaded from the local Users folder.
            Message = foundRemoteItem == null
                ? string.Format(jalsaRen.Core.GUI.ResourceManager.GetResourceString("Duplicate_GoodsItem_Permissions_Warning"), uniqueAlias, itemOwner.FileAs)
                : string.Format(jalsaRen.Core.GUI.ResourceManager.GetResourceString("Duplicate_GoodsItem_Warning"), uniqueAlias);

            return true;
        }
    }
}
