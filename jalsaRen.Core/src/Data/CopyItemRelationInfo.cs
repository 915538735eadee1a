using System;
using System.Collections;
using System.Collections.Generic;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Data
{
    /// <summary> Class is used for transfer information about copy of single item between layers </summary>
    [Serializable] // need to be serializable because of web service
    public class CopyItemRelationInfo : ICopyItemInfo, IItemIdentificator
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CopyItemRelationInfo" /> class.
        /// </summary>
        protected CopyItemRelationInfo()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CopyItemRelationInfo" /> class.
        /// </summary>
        /// <param name="itemIdentificator">The item identificator.</param>
        /// <param name="relationType">Type of the relation.</param>
        /// <param name="isChildInRelationship">if set to <c>true</c> [is child in relationship].</param>
        public CopyItemRelationInfo(ItemIdentificator itemIdentificator, string relationType, bool isChildInRelationship = false)
            : this(itemIdentificator.ItemGuid, itemIdentificator.FolderName, relationType, isChildInRelationship)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CopyItemRelationInfo" /> class.
        /// </summary>
        /// <param name="itemGuid">The item unique identifier.</param>
        /// <param name="folderName">Name of the folder.</param>
        /// <param name="relationType">Type of the relation.</param>
        /// <param name="isChildInRelationship">if set to <c>true</c> [is child in relationship].</param>
        /// <exception cref="ArgumentNullException">
        /// folderName
        /// or
        /// relationType
        /// </exception>
        public CopyItemRelationInfo(Guid itemGuid, string folderName, string relationType, bool isChildInRelationship = false)
        {
            // An empty string is rejected like null. The ItemIdentificator overload reads ItemGuid
            // and FolderName before this check, so a null identificator throws there.
            if (string.IsNullOrEmpty(folderName))
            {
                throw new ArgumentNullException(nameof(folderName));
            }

            if (string.IsNullOrEmpty(relationType))
            {
                throw new ArgumentNullException(nameof(relationType));
            }

            // All properties are read-only after construction.
            this.ItemGuid = itemGuid;
            this.FolderName = folderName;
            this.RelationType = relationType;
            this.IsChildInRelationship = isChildInRelationship;
        }

        /// <summary>
        /// Gets the name of the folder.
        /// </summary>
        public string FolderName { get; }

        /// <summary>
        /// Gets the item unique identifier.
        /// </summary>
        public Guid ItemGuid { get; }

        /// <summary>
        /// Gets the type of the relation.
        /// </summary>
        public string RelationType { get; }

        /// <summary>
        /// Gets the if copier item is child in a relationship.
        /// </summary>
        public bool IsChildInRelationship { get; }

        /// <summary>
        /// Adds to TreeNode instance or store procedure parameters.
        /// </summary>
        /// <param name="parameters">Hashtable of parameters</param>
        public void AddToParameters(Hashtable parameters)
        {
            if (parameters == null)
            {
                throw new ArgumentNullException(nameof(parameters));
            }

            // Every relation info shares one list under the key "Relations". An existing entry of
            // another type makes the cast on the next line throw.
            if (!parameters.Contains("Relations"))
            {
                parameters.Add("Relations", new List<CopyItemRelationInfo>());
            }

            ((IList<CopyItemRelationInfo>)parameters["Relations"]).Add(this);
        }
    }
}
