using System;

namespace jalsaRen.Core.OutlookAccess
{
    /// <summary>
    /// A class representing a mailbox (i.e a primary and "stores" folders).
    /// </summary>
    public class Mailbox
    {
        /// <summary>
        /// Constructs a <see cref="Mailbox"/> instance.
        /// </summary>
        /// <param name="entryId">EntryID of primary mailbox folder.</param>
        /// <param name="storeId">EntryID of store root folder.</param>
        /// <param name="name">Name of mailbox.</param>
        public Mailbox(string entryId, string storeId, string name)
        {
            // An empty string counts as missing, so these checks throw ArgumentNullException for
            // both null and empty input.
            if (String.IsNullOrEmpty(entryId))
            {
                throw new ArgumentNullException("entryId");
            }
            if (String.IsNullOrEmpty(storeId))
            {
                throw new ArgumentNullException("storeId");
            }
            if (String.IsNullOrEmpty(entryId))
            {
                throw new ArgumentNullException("name");
            }
            this.Name = name;
            this.EntryId = entryId;
            this.StoreId = storeId;
        }
        /// <summary>
        /// Gets name of a mailbox.
        /// </summary>
        public string Name { get; private set; }
        /// <summary>
        /// Gets folder id of primary mailbox folder.
        /// </summary>
        public string EntryId { get; private set; }
        /// <summary>
        /// Gets folder id of store root folder.
        /// </summary>
        public string StoreId { get; private set; }
        /// <summary>
        /// Determines whether the specified Object is equal to the current Object.
        /// </summary>
        /// <param name="obj">The Object to compare with the current Object.</param>
        /// <returns></returns>
        public override bool Equals(object obj)
        {
            // Two mailboxes are equal when EntryId and StoreId match, whatever their Name. Any
            // other object falls back to reference equality.
            if (obj is Mailbox)
            {
                return this.EntryId == ((Mailbox)obj).EntryId && this.StoreId == ((Mailbox)obj).StoreId;
            }
            return base.Equals(obj);
        }
        /// <summary>
        /// Returns the hash code for this Mailbox.
        /// </summary>
        /// <returns></returns>
        public override int GetHashCode()
        {
            // Must agree with Equals: only EntryId and StoreId go into the hash, so Name is left
            // out.
            return this.EntryId.GetHashCode() ^ this.StoreId.GetHashCode();
        }
    }
}
