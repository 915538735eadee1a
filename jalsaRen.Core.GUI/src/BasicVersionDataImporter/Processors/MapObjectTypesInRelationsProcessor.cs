/*
 * Rewrites ObjectTypeID1 and ObjectTypeID2 on each row of the Relations table through a
 * byte-to-byte lookup given at construction. Process needs a "Relations" table and a pair for
 * every id found there; one unpaired id throws and stops the run, leaving earlier rows already
 * rewritten.
 */
using System;
using System.Collections.Generic;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;


namespace jalsaRen.Core.GUI.BasicVersionDataImporter.Processors {
	/// <summary>
	/// Maps object type ids in Relations table.
	/// </summary>
	public class MapObjectTypesInRelationsProcessor : BaseProcessor {

		/// <summary>
		/// Keys are ids as read from the rows, values are the ids written back; a pair mapping an
		/// id to itself leaves it unchanged.
		/// </summary>
		private readonly Dictionary<byte, byte> objectTypeIdPairs;

		/// <summary>
		/// Initializes a new instance of the <see cref="MapObjectTypesInRelationsProcessor"/> class.
		/// </summary>
		/// <param name="itemStore"></param>
		/// <param name="databaseTables"></param>
		/// <exception cref="System.ArgumentNullException"></exception>
		public MapObjectTypesInRelationsProcessor(ILocalItemStore itemStore, Dictionary<string, Dictionary<System.Guid, DataImportOutlookItem>> databaseTables, Dictionary<byte, byte> objectTypeIdPairs) : base(itemStore, databaseTables) {
			if (objectTypeIdPairs == null) {
				throw new System.ArgumentNullException(nameof(objectTypeIdPairs));
			}

			this.objectTypeIdPairs = objectTypeIdPairs;
		}

		/// <summary>
		/// Used to process the database tables.
		/// </summary>
		public override void Process() {
			foreach (OutlookItem relationItem in this.databaseTables["Relations"].Values) {
				byte objectTypeId1 = relationItem.GetByte("ObjectTypeID1").Value;
				byte objectTypeId2 = relationItem.GetByte("ObjectTypeID2").Value;
				byte newObjectTypeId1;
				byte newObjectTypeId2;

				// Both lookups succeed before anything is written, so a row never gets only one
				// side translated. With pairs {3→5, 4→4}, row (3,4) becomes (5,4), while (7,4)
				// throws.
				if (!this.objectTypeIdPairs.TryGetValue(objectTypeId1, out newObjectTypeId1)) {
					throw new InvalidOperationException(string.Format("Unable to pair object type id '{0}'", objectTypeId1));
				}
				if (!this.objectTypeIdPairs.TryGetValue(objectTypeId2, out newObjectTypeId2)) {
					throw new InvalidOperationException(string.Format("Unable to pair object type id '{0}'", objectTypeId2));
				}

				// Rows are written only when at least one id differs, and then both ids are set
				// together.
				if (objectTypeId1 != newObjectTypeId1 || objectTypeId2 != newObjectTypeId2) {
					relationItem.SetByte("ObjectTypeID1", newObjectTypeId1);
					relationItem.SetByte("ObjectTypeID2", newObjectTypeId2);
				}
			}
		}
	}
}
