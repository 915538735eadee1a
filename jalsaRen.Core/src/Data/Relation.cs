/*
 * Models a relation between two items, each given by a guid and a folder name, with an upper-case
 * relation type and an owning user, and turns it into a record in the "UnifiedRelations" folder
 * stored through an IItemStore. The constructors and Change methods validate and set the in-memory
 * fields. SaveRelation then builds the record with CreateOutlookItems and asks
 * IsRelationItemPresent whether the same stored combination exists. If it does not, it saves the
 * new record; if it does, it loads the existing one. In both cases the record's relation data guid
 * is copied back onto the instance. Undirected types are stored with their guids ordered, so both
 * orders of one pair map to one record, and equality and hashing cover every field, including the
 * guid that only saving sets.
 */
using jalsaRen.Core.Enums;
using System;
using System.Collections.Generic;
using jalsaRen.Core.Constants;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Data
{
    /// <summary>
    ///     Relation between 2 items which can be of the same or different item types.
    ///     Relation between two items (<see cref="ItemGuid1" /> and <see cref="ItemGuid2" />) has always its relation type
    ///     (<see cref="RelationType" />) and some related item info (<see cref="FolderName1" /> and
    ///     <see cref="FolderName2" />).
    ///     Used also for relations of enum values, in that case it points on double object types.
    ///     <para>
    ///         Examples of <see cref="RelationType" />: 'GENERAL', 'GROUP', 'CONTACT', 'TEAM'. (
    ///         <see cref="RelationType" /> is always upper case)
    ///     </para>
    /// </summary>
    [Serializable]
    public class Relation : IEquatable<Relation>
    {
        /// <summary>
        ///     Additional field relation type prefix. This is used for relations between 2 items to connect one of 1st item's
        ///     additional fields to the other items of 2nd item's object type. The format is:
        ///     (ADDITIONAL_FIELD_RELATION_TYPE_PREFIX)(Additional field guid).
        ///     Example: AF_1a24d258c4e64d6c89f38200f2e20388
        /// </summary>
        internal const string ADDITIONAL_FIELD_RELATION_TYPE_PREFIX = "AF_";

        /// <summary>
        /// Prime multiplier that GetHashCode applies before XOR-ing in each field, so the order of
        /// the fields changes the result.
        /// </summary>
        private const int HASH_MULTIPLIER = 31;

        /// <summary>
        ///     Default relation folder names - {UnifiedRelations, EnumValuesRelations}
        /// </summary>
        public static readonly string[] RelationsFolderNames = new[]
            { "UnifiedRelations", "EnumValuesRelations" };

        /// <summary>
        ///     All not directional relation type names.
        /// </summary>
        private static readonly HashSet<string> _undirectionalRelationTypes = new HashSet<string>
        {
            "GENERAL",
            "GROUP",
            "TEAM",
            "MEETING_ACCEPTED",
            "MEETING_DECLINED",
            "MEETING_TENTATIVE",
            "MEETING_NONE"
        };

        /// <summary>
        ///     Relation constructor.
        /// </summary>
        protected Relation()
        {
        }

        /// <summary>
        ///     Constructor for Relations between two items.
        /// </summary>
        /// <param name="itemGuid1">First item identifier.</param>
        /// <param name="itemGuid2">Second item identifier.</param>
        /// <param name="folderName1">First item's folder name/object type.</param>
        /// <param name="folderName2">Second item's folder name/object type.</param>
        /// <param name="userGuid">User identifier.</param>
        /// <param name="relationType">Relation type - should be always upper case.</param>
        /// <exception cref="ArgumentNullException"><paramref name="folderName1" /> is <c>null</c></exception>
        /// <exception cref="ArgumentNullException"><paramref name="folderName2" /> is <c>null</c></exception>
        /// <exception cref="ArgumentException"><paramref name="relationType" /> is not upper case</exception>
        public Relation(Guid itemGuid1, Guid itemGuid2, string folderName1, string folderName2, Guid userGuid,
            string relationType = "GENERAL")
        {
            // IsNullOrEmpty is used, so an empty folder name is rejected with
            // ArgumentNullException just like null.
            if (string.IsNullOrEmpty(folderName1))
            {
                throw new ArgumentNullException(nameof(folderName1));
            }

            if (string.IsNullOrEmpty(folderName2))
            {
                throw new ArgumentNullException(nameof(folderName2));
            }

            // Compares against the invariant upper-case form, so "General" is rejected while
            // "GENERAL" passes; characters with no case, such as digits and underscores, never
            // cause a rejection.
            if (relationType != relationType.ToUpperInvariant())
            {
                throw new ArgumentException("RelationType should be always UPPER CASE", nameof(relationType));
            }


            // All checks run before any field is assigned, so a rejected argument leaves nothing
            // half-set; RelationDataGuid is not set here and stays Guid.Empty until a save assigns
            // it.
            ItemGuid1 = itemGuid1;
            ItemGuid2 = itemGuid2;
            FolderName1 = folderName1;
            FolderName2 = folderName2;
            UserGuid = userGuid;
            RelationType = relationType;
        }

        /// <summary>
        ///     Constructor for Relations between two items.
        /// </summary>
        /// <param name="item1">First item.</param>
        /// <param name="item2">Second item.</param>
        /// <param name="userGuid">User identifier.</param>
        /// <param name="relationType">Relation type - should be always upper case.</param>
        /// <exception cref="ArgumentException"><paramref name="relationType" /> is not upper case</exception>
        public Relation(IItemIdentificator item1, IItemIdentificator item2, Guid userGuid,
            string relationType = "GENERAL")
            : this(item1.ItemGuid, item2.ItemGuid, item1.FolderName, item2.FolderName, userGuid, relationType)
        {
        }

        #region Public properties

        /// <summary>
        ///     Gets first item identifier. Read-write for serialization.
        /// </summary>       
        public Guid ItemGuid1 { get; protected set; }

        /// <summary>
        ///     Gets second item identifier. Read-write for serialization.
        /// </summary>       
        public Guid ItemGuid2 { get; protected set; }

        /// <summary>
        ///     Gets first item's folder name. Read-write for serialization.
        /// </summary>       
        public string FolderName1 { get; protected set; }

        /// <summary>
        ///     Gets second item's folder name. Read-write to serializer.
        /// </summary>       
        public string FolderName2 { get; protected set; }

        /// <summary>
        ///     Relation type - should be always upper case.
        /// </summary>
        /// <remarks>
        ///     Should read-write access because of serialization.
        /// </remarks>
        public string RelationType { get; protected set; }

        /// <summary>
        ///     Gets user identifier.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public Guid UserGuid { get; protected set; }

        /// <summary>
        ///     Gets relation data guid.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public Guid RelationDataGuid { get; protected set; }

        #endregion


        /// <summary>
        ///     Gets company relation type for the given folder name.
        /// </summary>
        /// <param name="folderName">Folder name.</param>
        /// <returns>Company relation type or <c>null</c> if there's no type for the given folder name.</returns>
        public static string GetCompanyRelationType(string folderName)
        {
            // Maps the folder of an item linked to a company onto the relation type of that link;
            // the match is case-sensitive, so "contacts" gets no type.
            switch (folderName)
            {
                case "Contacts":
                case "Documents":
                case "Journal":
                case "Tasks":
                    return "COMPANY";
                case "Carts":
                case "Leads":
                case "Projects":
                    return "CUSTOMER";
            }

            // Any other folder, including null, falls through to null, since a switch on a null
            // string matches no case; callers must handle the null result.
            return null;
        }

        /// <summary>
        ///     Gets contact relation type for the given folder name.
        /// </summary>
        /// <param name="folderName">Folder name.</param>
        /// <returns>Contact relation type or <c>null</c> if there's no type for the given folder name.</returns>
        public static string GetContactRelationType(string folderName)
        {
            // Same folder split as GetCompanyRelationType, except that "Contacts" has no contact
            // relation type and gets null.
            switch (folderName)
            {
                case "Documents":
                case "Journal":
                case "Tasks":
                    return "CONTACT";
                case "Carts":
                case "Leads":
                case "Projects":
                    return "CONTACTPERSON";
            }

            return null;
        }

        /// <summary>
        ///     Gets superior item relation type od child item folder name.
        /// </summary>
        /// <param name="folderName">Child item folder name.</param>
        /// <returns>Superior item relation type or <c>null</c> if there's no type for the given folder name.</returns>
        public static string GetSuperiorItemRelationType(string folderName)
        {
            // Each child folder has exactly one superior relation type, while several folders
            // share one: Calendar and Tasks share TASKPARENT, Documents and Journal share
            // SUPERIORITEM, and GoodsInCart and WorkReports share PROJECT.
            switch (folderName)
            {
                case "Bonuses":
                    return "BONUSPROJECT";
                case "Calendar":
                case "Tasks":
                    return "TASKPARENT";
                case "Carts":
                    return "CART";
                case "Emails":
                    return "OUTLOOKPROJECT";
                case "Documents":
                case "Journal":
                    return "SUPERIORITEM";
                case "GoodsInCart":
                case "WorkReports":
                    return "PROJECT";
            }

            return null;
        }

        /// <summary>
        ///     Determines if the current relation type is directional (meaning <see cref="FolderName1" /> is a master and
        ///     <see cref="FolderName2" />
        ///     is a slave), or not (meaning the relation contains only one relation from item1 to item2; item2 misses a relation
        ///     to item1)
        /// </summary>
        /// <seealso cref="Constants.RelationNames" />
        public bool IsRelationTypeDirectional()
        {
            // Guards the instance form, so an unset type, as after the protected constructor,
            // surfaces as InvalidOperationException rather than the static overload's
            // ArgumentNullException.
            if (string.IsNullOrEmpty(RelationType))
            {
                throw new InvalidOperationException("RelationType is not set");
            }

            return IsRelationTypeDirectional(RelationType);
        }

        /// <summary>
        ///     Determines if the provided relation type is directional (meaning <see cref="FolderName1" /> is a master and
        ///     <see cref="FolderName2" />
        ///     is a slave), or not (meaning the relation contains only one relation from item1 to item2; item2 misses a relation
        ///     to item1)
        /// </summary>
        /// <exception cref="System.ArgumentNullException"><paramref name="relationType" /> is <c>null</c></exception>
        /// <seealso cref="Constants.RelationNames" />
        public static bool IsRelationTypeDirectional(string relationType)
        {
            if (string.IsNullOrEmpty(relationType))
            {
                throw new ArgumentNullException(nameof(relationType));
            }

            // Directionality is the complement of the fixed set: any type not listed, including
            // "AF_" additional-field types and CONTACT or COMPANY, counts as directional. The set
            // uses the default ordinal comparer, so a lower-case "general" would be treated as
            // directional.
            return !_undirectionalRelationTypes.Contains(relationType);
        }

        /// <summary>
        ///     Changes type of relation.
        /// </summary>
        /// <param name="relationType">New relation type - should be always upper case.</param>
        /// <exception cref="ArgumentException"><paramref name="relationType" /> is not upper case</exception>
        public void ChangeRelationType(string relationType)
        {
            // Applies the same upper-case rule as the constructor. Only the in-memory type
            // changes: nothing is written to the store, and RelationDataGuid keeps whatever value
            // an earlier save gave it.
            if (relationType != relationType.ToUpperInvariant())
            {
                throw new ArgumentException("RelationType should be always UPPER CASE", nameof(relationType));
            }

            RelationType = relationType;
        }

        /// <summary>
        ///     Changes first item of the relation. Use this method only if you dont want to save changes to the database but only
        ///     use in RAM.
        /// </summary>
        /// <param name="itemGuid">Item unique identifier.</param>
        /// <param name="folderName">Item's folder name.</param>
        /// <exception cref="ArgumentNullException"><paramref name="folderName" /> is <c>null</c></exception>
        public void ChangeFirstItem(Guid itemGuid, string folderName)
        {
            // Only the in-memory first item changes. A later SaveRelation builds and looks up a
            // record for the new pair rather than editing the record stored for the old one.
            if (string.IsNullOrEmpty(folderName))
            {
                throw new ArgumentNullException(nameof(folderName));
            }

            ItemGuid1 = itemGuid;
            FolderName1 = folderName;
        }

        /// <summary>
        ///     Changes second item of the relation. Use this method only if you dont want to save changes to the database but only
        ///     use in RAM.
        /// </summary>
        /// <param name="itemGuid">Item unique identifier.</param>
        /// <param name="folderName">Item's folder name.</param>
        /// <exception cref="ArgumentNullException"><paramref name="folderName" /> is <c>null</c></exception>
        public void ChangeSecondItem(Guid itemGuid, string folderName)
        {
            // Mirrors ChangeFirstItem for the second item, with the same empty-name check, so the
            // pair can be rebuilt one side at a time.
            if (string.IsNullOrEmpty(folderName))
            {
                throw new ArgumentNullException(nameof(folderName));
            }

            ItemGuid2 = itemGuid;
            FolderName2 = folderName;
        }

        /// <summary>
        ///     Saves relation. Use this method if you do not need to access the relation as an item.
        /// </summary>
        /// <param name="itemStore">Adapter to a databse.</param>
        /// <param name="relationDataGuid">Unique identifier for the relation.</param>
        /// <param name="itemCreated">Item created datetime. The value will be converted to UTC.</param>
        /// <exception cref="ArgumentNullException"><paramref name="itemStore" /> is <c>null</c></exception>
        public virtual void SaveRelation(IItemStore itemStore, Guid? relationDataGuid = null,
            DateTimeOffset? itemCreated = null)
        {
            OutlookItem relation;
            // The record built by the save is discarded; callers that need the stored item's
            // additional fields use the overload with the out parameter.
            SaveRelation(itemStore, out relation, relationDataGuid, itemCreated);
        }

        /// <summary>
        ///     Saves relation to the database. Use this method if you need to access item instance (if you need to use its
        ///     additional fields and so).
        /// </summary>
        /// <param name="itemStore">Null if <paramref name="relation" />.</param>
        /// <param name="relation">Outlook item which represents the relation.</param>
        /// <param name="desiredRelationDataGuid">Unique identifier for the relation.</param>
        /// <param name="itemCreated">Item created datetime. The value will be converted to UTC.</param>
        /// <exception cref="ArgumentNullException"><paramref name="itemStore" /> is <c>null</c></exception>
        /// <exception cref="InvalidOperationException">
        ///     <para>
        ///         <paramref name="desiredRelationDataGuid" /> is specified and the relation is already present but with different
        ///         <see cref="Relation.RelationDataGuid" />.
        ///     </para>
        ///     -or-
        ///     <para>
        ///         Relation can not be loaded from the database.
        ///     </para>
        ///     -or-
        ///     <para>
        ///         Directional relation type is provided and there is already another related item to
        ///         <see cref="Relation.ItemGuid1" />
        ///         using <see cref="Relation.RelationType" />.
        ///     </para>
        /// </exception>
        public virtual void SaveRelation(IItemStore itemStore, out OutlookItem relation,
            Guid? desiredRelationDataGuid = null, DateTimeOffset? itemCreated = null)
        {
            if (itemStore == null)
            {
                throw new ArgumentNullException(nameof(itemStore));
            }

            // When no guid is requested, a fresh one is generated; it only becomes
            // RelationDataGuid if the relation turns out to be new.
            var relationDataGuid = desiredRelationDataGuid ?? OutlookItem.CreateNewGuid();
            // The record is built first because the presence check below must use its normalized
            // ItemGUID1, ItemGUID2 and Direction, which may be swapped relative to ItemGuid1 and
            // ItemGuid2.
            CreateOutlookItems(itemStore, relationDataGuid, out relation, itemCreated);

            // Direction is always written by CreateOutlookItems, so reading its Value here cannot
            // hit an empty nullable.
            if (!IsRelationItemPresent(itemStore, (Guid)relation["ItemGUID1"], (Guid)relation["ItemGUID2"],
                relation.GetString("RelationType", null), relation.GetInteger("Direction", null).Value))
            {
                // For directional types, an item may hold only one relation of a given type
                // towards a given object type. If ItemGuid1 already has such a relation to any
                // other item of FolderName2's type, the save is refused before anything is
                // written.
                if (IsRelationTypeDirectional(RelationType))
                {
                    // Object type ids are resolved from the folder names through the store on
                    // every call.
                    var objectType1 = ObjectTypeItem.ObjectTypeId(itemStore, FolderName1);
                    var objectType2 = ObjectTypeItem.ObjectTypeId(itemStore, FolderName2);

                    if (itemStore.IsRelationPresent(ItemGuid1, objectType1, objectType2, RelationType))
                    {
                        throw new InvalidOperationException(
                            $"There is already another related item to item '{ItemGuid1}' using '{RelationType}' relation type. The relation between '{ItemGuid1}' and '{ItemGuid2}' couldn't be created.");
                    }
                }

                // Only this branch writes to the store; the other branch reuses an existing record
                // unchanged.
                itemStore.SaveItem(relation);

                // Copies the guid written by CreateOutlookItems back onto this instance; from here
                // on, Equals and GetHashCode include it.
                RelationDataGuid = relation.GetGuid("RelationDataGUID", null).Value;
            }
            else
            {
                /*
                 *  Prirozene ostatni vlastnosti nemusi odpovidat a mened se povazuje za OK, protoze to stejne neni primo pristupne dal - odtud se nelze na vztahy odkazovat.
                 */
                relation = LoadRelationFromDatabase(itemStore, relation);
                // Null means the search found no record matching the built record's pair, type and
                // direction; the error text comes from ToString.
                if (relation == null)
                {
                    throw new InvalidOperationException($"Unable to load relation: {this}");
                }

                // The instance adopts the stored record's guid before the comparison below, so
                // RelationDataGuid already holds the stored value even when the exception is
                // thrown.
                RelationDataGuid = relation.GetGuid("RelationDataGUID", null).Value;

                // Without a desired guid, any existing guid is accepted. In this branch the out
                // relation is always the loaded record, not the one built above.
                if (desiredRelationDataGuid.HasValue && RelationDataGuid != desiredRelationDataGuid.Value)
                {
                    throw new InvalidOperationException(
                        "The relation was already present in the database but with different relation data guid than you desired.");
                }
            }
        }

        /// <summary>
        ///     Check if the relation is already present in the database.
        /// </summary>
        /// <returns><c>true</c> if relation is already present, othervise <c>false</c></returns>
        /// <exception cref="ArgumentNullException"><paramref name="relationType" /> is <c>null</c></exception>
        public bool IsRelationItemPresent(IItemStore itemStore, Guid itemGuid1, Guid itemGuid2, string relationType,
            int direction)
        {
            // An empty type is rejected as well as null, because GetRelationTypeId needs a real
            // type name.
            if (string.IsNullOrEmpty(relationType))
            {
                throw new ArgumentNullException(nameof(relationType));
            }

            // Rows whose ItemState is 3 are excluded, so a record in that state does not count as
            // present, and SaveRelation will create a new one beside it.
            var filter =
                "ItemGUID1 = @ItemGUID1 AND ItemGUID2 = @ItemGUID2 AND RelationTypeID = @RelationTypeID AND Direction = @Direction AND ItemState <> 3";

            // The type text is turned into its id for the query, and the values go in as
            // parameters. The method returns true only when the count is exactly one.
            return itemStore.CountItems(filter, "Relations", new[] { new DbQueryParameter("@ItemGUID1", itemGuid1),
                new DbQueryParameter("@ItemGUID2", itemGuid2),
                new DbQueryParameter("@RelationTypeID", RelationTypes.GetRelationTypeId(relationType)),
                new DbQueryParameter("@Direction", direction) }) == 1;
        }

        /// <summary>
        ///     Creates outlook item which represents the relation. Use this method if needed to convert relation to outlook item
        ///     in order to save it to the database. Note that you have to save it
        ///     to the database your self!
        /// </summary>
        /// <param name="itemStore">Data source.</param>
        /// <param name="relation">Item containing the relation.</param>
        /// <param name="relationDataGuid">Guid of the relation.</param>
        /// <param name="itemCreated">Item created datetime. The value will be converted to UTC.</param>
        public void CreateOutlookItems(IItemStore itemStore, Guid relationDataGuid, out OutlookItem relation,
            DateTimeOffset? itemCreated = null)
        {
            // The record always goes to "UnifiedRelations", the first of RelationsFolderNames,
            // whatever the folder names of the two items.
            relation = new OutlookItem("UnifiedRelations");

            var objectTypeId1 = ObjectTypeItem.ObjectTypeId(itemStore, FolderName1);
            var objectTypeId2 = ObjectTypeItem.ObjectTypeId(itemStore, FolderName2);

            // Computed once and reused below, both to order the pair and to set Direction, so the
            // two always agree.
            var isRelationTypeDirectional = IsRelationTypeDirectional(RelationType);
            // For undirected types, the pair is ordered by SQL Server's guid ordering, in which
            // SqlGuid compares the last byte group first. If ItemGuid1 sorts lower, the fields
            // keep their slots; otherwise they swap. Either way, A-B and B-A produce the same
            // stored record.
            if (!isRelationTypeDirectional && new System.Data.SqlTypes.SqlGuid(ItemGuid1) < new System.Data.SqlTypes.SqlGuid(ItemGuid2))
            {
                relation["ItemGUID1"] = ItemGuid1;
                relation["ItemGUID2"] = ItemGuid2;
                relation["ObjectTypeID1"] = objectTypeId1;
                relation["ObjectTypeID2"] = objectTypeId2;
            }
            else
            {
                // Directional types always land here, as do undirected pairs whose first guid does
                // not sort lower. The stored ItemGUID1 then holds ItemGuid2 and ItemGUID2 holds
                // ItemGuid1, and the object type ids swap together with their guids.
                relation["ItemGUID2"] = ItemGuid1;
                relation["ItemGUID1"] = ItemGuid2;
                relation["ObjectTypeID2"] = objectTypeId1;
                relation["ObjectTypeID1"] = objectTypeId2;
            }

            // The type is stored both as text and as its id; SaveRelation reads the text back for
            // the presence check, and the lookups filter on the id.
            relation["RelationDataGUID"] = relationDataGuid;
            relation["RelationType"] = RelationType;
            relation["RelationTypeID"] = RelationTypes.GetRelationTypeId(RelationType);
            // A newly built record always starts at version 1, even when an existing record is
            // later loaded in its place.
            relation["ItemVersion"] = 1;
            // The created and changed times both come from itemCreated; the changed time receives
            // only its DateTime part, which drops the offset.
            ItemManager.SetItemCreatedTime(relation, itemCreated);
            ItemManager.SetItemChangedTime(relation, itemCreated?.DateTime);
            ItemManager.SetOwnerGuid(relation, UserGuid);
            // ParentToChild is stored for directional types and Bidirectional otherwise. Both the
            // presence count and the database lookup filter on this value, so it must match how
            // the pair was ordered above.
            relation["Direction"] = isRelationTypeDirectional
                ? (int)RelationDirection.ParentToChild
                : (int)RelationDirection.Bidirectional;
        }

        /// <summary>
        /// Builds a message naming a relation record whose counterpart is missing; each object type
        /// id is converted to a byte and resolved back to its folder name through the store.
        /// </summary>
        private string GetOnePartWarnMessage(IItemStore itemStore, OutlookItem item)
        {
            return $@"Only one part of the relation 'ItemGUID: {item.ItemGuid}, ItemGUID1: {
                    item["ItemGUID1"]
                }, ItemGUID2: {
                        item["ItemGUID2"]
                    }, FolderName1: {
                            ObjectTypeItem.ObjectTypeName(itemStore, Convert.ToByte(item["ObjectTypeID1"]))
                        }, FolderName2: {
                                ObjectTypeItem.ObjectTypeName(itemStore, Convert.ToByte(item["ObjectTypeID2"]))
                            }, RelationType: {
                                    item["RelationType"]
                                }' is present";
        }

        private OutlookItem LoadRelationFromDatabase(IItemStore itemStore, OutlookItem relation)
        {
            // Matches on the guid pair, the relation type id and the direction taken from the
            // record that CreateOutlookItems built, so it finds the stored record in the same
            // normalized order.
            var filter =
                $"ItemGUID1 = '{relation["ItemGUID1"]}' AND ItemGUID2 = '{relation["ItemGUID2"]}' AND RelationTypeID = {
                        RelationTypes.GetRelationTypeId(relation.GetString("RelationType", null))
                    } AND Direction = '{relation["Direction"]}'";

            var relationItems = itemStore.SearchItems(filter, "Relations");
            // An empty result gives null, which SaveRelation turns into an exception; when several
            // records match, the first one returned is used.
            return relationItems.IsEmpty() ? null : relationItems[0];
        }

        /// <summary>
        ///     Removes relation from the database.
        /// </summary>
        /// <remarks>
        ///     Removing  reverse relation
        ///     only if this relation does not exist for a contact/contact person in case of CompanyRelation /
        ///     ContactCompanyRelation
        /// </remarks>
        /// <param name="itemStore">Data source</param>
        /// <returns><c>true</c> if the relation was removed, <c>false</c> otherwise</returns>
        public virtual bool RemoveRelation(IItemStore itemStore)
        {
            // Finds the stored records by the in-memory guids, the type and its directionality,
            // then removes whatever was found in one call.
            var relationsManager = new RelationsManager(itemStore);
            var relation = relationsManager.GetRelationItems(ItemGuid1, ItemGuid2, RelationType,
                IsRelationTypeDirectional(RelationType));
            relationsManager.RemoveRelations(relation);
            // Returns true whenever RemoveRelations completes, whether or not any record was
            // found.
            return true;
        }

        #region IEquatable methods

        /// <summary>
        ///     Determines whether the specified <see cref="Relation" /> is equal to the current <see cref="Relation" />.
        /// </summary>
        /// <param name="other">The relation to compare with the current relation.</param>
        /// <returns>
        ///     <c>true</c> if the specified relation is equal to the current relation; otherwise, <c>false</c>.
        /// </returns>
        public virtual bool Equals(Relation other)
        {
            if (other == null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            // Compares all seven fields, with ordinal string equality. A saved instance whose
            // RelationDataGuid is set is therefore not equal to an otherwise identical unsaved
            // one.
            return (ItemGuid1 == other.ItemGuid1 && ItemGuid2 == other.ItemGuid2 &&
                    FolderName1 == other.FolderName1 &&
                    FolderName2 == other.FolderName2 && RelationType == other.RelationType &&
                    UserGuid == other.UserGuid && RelationDataGuid == other.RelationDataGuid);
        }

        /// <summary>
        ///     Determines whether the specified object is equal to the current <see cref="Relation" />.
        /// </summary>
        /// <param name="obj">
        ///     The object to compare with the current <see cref="Relation" />.
        /// </param>
        /// <returns>
        ///     <c>true</c> if the specified object is equal to the current <see cref="Relation" />; otherwise, <c>false</c>.
        /// </returns>
        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            var objAsRelation = obj as Relation;
            // Requires the exact same runtime type, so a derived relation never equals a base
            // Relation with the same fields; the typed Equals then compares the fields.
            return objAsRelation != null && GetType().Equals(objAsRelation.GetType()) && Equals(objAsRelation);
        }

        /// <summary>
        ///     Serves as a hash function for a particular type.
        /// </summary>
        /// <returns>
        ///     A hash code for the current <see cref="Relation" />.
        /// </returns>
        public override int GetHashCode()
        {
            // Seeding with the runtime type's hash keeps the hash consistent with the exact-type
            // check in Equals(object), so equal objects give equal hashes.
            var hashCode = GetType().GetHashCode();

            // Each step multiplies the running value by 31 and XORs in the next field's hash; any
            // overflow wraps around in the default unchecked context.
            hashCode = (hashCode*HASH_MULTIPLIER) ^ ItemGuid1.GetHashCode();
            hashCode = (hashCode*HASH_MULTIPLIER) ^ ItemGuid2.GetHashCode();

            // A null RelationType is skipped instead of hashed, leaving the running value as it
            // was.
            hashCode = RelationType != null ? (hashCode*HASH_MULTIPLIER) ^ RelationType.GetHashCode() : hashCode;
            hashCode = (hashCode*HASH_MULTIPLIER) ^ UserGuid.GetHashCode();
            hashCode = (hashCode*HASH_MULTIPLIER) ^ RelationDataGuid.GetHashCode();
            hashCode = (hashCode*HASH_MULTIPLIER) ^ FolderName1.GetHashCode();
            hashCode = (hashCode*HASH_MULTIPLIER) ^ FolderName2.GetHashCode();

            return hashCode;
        }

        /// <summary>
        ///     Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        ///     A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            // UserGuid and RelationDataGuid are left out of this text; SaveRelation uses it in its
            // load-failure message.
            return
                $"(ItemGuid1={ItemGuid1}) (ItemGuid2={ItemGuid2}) (FolderName1={FolderName1}) (FolderName2={FolderName2}) (RelationType='{RelationType}')";
        }

        #endregion
    }
}
