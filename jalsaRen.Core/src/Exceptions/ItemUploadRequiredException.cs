/*
 * Signals that a local item is newer than the server copy, and keeps that item so the handler can
 * upload it.
 */
using System;
using jalsaRen.Core.Data;

namespace jalsaRen.Core.Exceptions
{
    [Serializable]
    public class ItemUploadRequiredException : Exception
    {
        private readonly OutlookItem localItem;

        public OutlookItem LocalItem
        {
            get { return localItem; }
        }

        /// <summary>
        /// localItem must not be null, because the message reads its ItemGuid and FolderName before
        /// the constructor body runs.
        /// </summary>
        public ItemUploadRequiredException(OutlookItem localItem)
            : base(string.Format("Local item '{0}' from folder '{1}' is newer than server item", localItem.ItemGuid, localItem.FolderName))
        {
            this.localItem = localItem;
        }
    }
}
