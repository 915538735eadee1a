using System;
using System.Collections.Generic;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;


namespace jalsaRen.Core.GUI.BasicVersionDataImporter.Processors {
	/// <summary>
	/// Map group guids based on name and code. They might be different on new database.
	/// </summary>
	public class MapGroupGuidsProcessor : BaseProcessor {

		/// <summary>
		/// Keys are group guids from the imported database, values the equivalent guids already in
		/// the current database.
		/// </summary>
		private readonly Dictionary<System.Guid, System.Guid> groupPairs;

		/// <summary>
		/// Initializes a new instance of the <see cref="MapGroupGuidsProcessor"/> class.
		/// </summary>
		/// <param name="itemStore"></param>
		/// <param name="databaseTables"></param>
		/// <param name="groupPairs"></param>
		/// <exception cref="System.ArgumentNullException"></exception>
		public MapGroupGuidsProcessor(ILocalItemStore itemStore, Dictionary<string, Dictionary<System.Guid, DataImportOutlookItem>> databaseTables, Dictionary<System.Guid, System.Guid> groupPairs)
			: base(itemStore, databaseTables) {
			if (groupPairs == null) {
				throw new System.ArgumentNullException(nameof(groupPairs));
			}

			this.groupPairs = groupPairs;
		}

		/// <summary>
		/// Used to process the database tables.
		/// </summary>
		public override void Process() {
			// With no pairs nothing can be remapped, so both tables stay untouched.
			if (this.groupPairs.Count == 0) {
				return;
			}

			if (this.databaseTables.ContainsKey("TeamRoles")) {
				foreach (OutlookItem teamRoleItem in this.databaseTables["TeamRoles"].Values) {
					// Every team role must carry a GroupGUID; a null value throws here.
					System.Guid groupGuid = teamRoleItem.GetGuid("GroupGUID").Value;
					System.Guid newGroupGuid;
					if (this.groupPairs.TryGetValue(groupGuid, out newGroupGuid)) {
						teamRoleItem.SetGuid("GroupGUID", newGroupGuid);
					}
				}
			}

			// Relations is assumed present; either end may be a group, so both sides are checked
			// independently and unmatched guids are kept.
			foreach (OutlookItem relationItem in this.databaseTables["Relations"].Values) {
				System.Guid item1Guid = relationItem.GetGuid("ItemGUID1").Value;
				System.Guid item2Guid = relationItem.GetGuid("ItemGUID2").Value;
				System.Guid newItemGuid;
				if (this.groupPairs.TryGetValue(item1Guid, out newItemGuid)) {
					relationItem.SetGuid("ItemGUID1", newItemGuid);
				}
				if (this.groupPairs.TryGetValue(item2Guid, out newItemGuid)) {
					relationItem.SetGuid("ItemGUID2", newItemGuid);
				}
			}
		}
	}
}
