/*
 * Signals that the related items in a folder cannot be removed for a parent item, and keeps both
 * values when the exception is serialized.
 */
using System;
using System.Runtime.Serialization;

namespace jalsaRen.Core.Exceptions
{
    [Serializable]
    public class RemoveRelatedItemsForbiddenException : Exception
    {
        public string RelatedFolderName { get; private set; }
        public Guid ParentItemGuid { get; private set; }

        /// <summary>
        /// Reads the values back under the same keys GetObjectData writes; the GUID uses the key
        /// "ParentItemId", so both methods must keep the key names in step.
        /// </summary>
        protected RemoveRelatedItemsForbiddenException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            ParentItemGuid = (Guid)info.GetValue("ParentItemId", typeof(Guid));
            RelatedFolderName = info.GetString("RelatedFolderName");
        }

        public RemoveRelatedItemsForbiddenException(Guid parentItemGuid, string relatedFolderName)
            : base("Unable to remove related items")
        {
            ParentItemGuid = parentItemGuid;
            RelatedFolderName = relatedFolderName;
        }

        /// <summary>
        /// Calls the base first so the standard exception data is kept, then adds the two extra
        /// values.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("RelatedFolderName", RelatedFolderName);
            info.AddValue("ParentItemId", ParentItemGuid);
        }
    }
}
