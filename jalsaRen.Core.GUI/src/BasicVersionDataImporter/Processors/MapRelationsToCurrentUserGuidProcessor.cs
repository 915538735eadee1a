using System;
using System.Collections.Generic;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;


namespace jalsaRen.Core.GUI.BasicVersionDataImporter.Processors {
	/// <summary>
	/// Maps relations for a user to the current user.
	/// </summary>
	public class MapRelationsToCurrentUserGuidProcessor : BaseProcessor {

		private readonly System.Guid userGuid;

		/// <summary>
		/// Initializes a new instance of the <see cref="MapRelationsToCurrentUserGuidProcessor"/> class.
		/// </summary>
		/// <param name="itemStore"></param>
		/// <param name="databaseTables"></param>
		/// <param name="userGuid"></param>
		/// <exception cref="System.ArgumentNullException"></exception>
		public MapRelationsToCurrentUserGuidProcessor(ILocalItemStore itemStore, Dictionary<string, Dictionary<System.Guid, DataImportOutlookItem>> databaseTables, System.Guid userGuid)
			: base(itemStore, databaseTables) {
			this.userGuid = userGuid;
		}

		public override void Process() {
			// Resolved once from the current store, so it matches ids only after object types in
			// Relations have been remapped.
			byte user_object_type_id = ObjectTypeItem.ObjectTypeId(this.itemStore, "Users");

			// Every user-typed end of every relation is pointed at the current user, whichever
			// user it named before.
			foreach (OutlookItem relation in this.databaseTables["Relations"].Values) {
				if (relation.GetByte("ObjectTypeID1").Value == user_object_type_id) {
					relation.SetGuid("ItemGUID1", userGuid);
				}
				if (relation.GetByte("ObjectTypeID2").Value == user_object_type_id) {
					relation.SetGuid("ItemGUID2", userGuid);
				}
			}
		}
	}
}
