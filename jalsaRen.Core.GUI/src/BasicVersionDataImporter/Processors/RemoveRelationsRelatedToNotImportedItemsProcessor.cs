using System.Collections.Generic;
using System.Linq;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;


namespace jalsaRen.Core.GUI.BasicVersionDataImporter.Processors {
	/// <summary>
	/// Removes relations that for some reason could not be map 1:1 to current database.
	/// </summary>
	public class RemoveRelationsRelatedToNotImportedItemsProcessor : BaseProcessor {

		private readonly System.Guid userGuid;
		private readonly Dictionary<System.Guid, System.Guid> groupPairs;

		/// <summary>
		/// Initializes a new instance of the <see cref="RemoveRelationsRelatedToNotImportedItemsProcessor"/> class.
		/// </summary>
		/// <param name="itemStore"></param>
		/// <param name="databaseTables"></param>
		/// <param name="groupPairs"></param>
		/// <exception cref="System.ArgumentNullException"></exception>
		public RemoveRelationsRelatedToNotImportedItemsProcessor(ILocalItemStore itemStore, Dictionary<string, Dictionary<System.Guid, DataImportOutlookItem>> databaseTables, Dictionary<System.Guid, System.Guid> groupPairs, System.Guid userGuid)
			: base(itemStore, databaseTables) {
			if (groupPairs == null) {
				throw new System.ArgumentNullException(nameof(groupPairs));
			}

			this.groupPairs = groupPairs;
			this.userGuid = userGuid;
		}

		/// <summary>
		/// Used to process the database tables.
		/// </summary>
		public override void Process() {

			// An item counts as imported when it is the current user, a paired group, or a row in
			// any loaded table.
			HashSet<System.Guid> importedItemGuids = new HashSet<System.Guid>();
			importedItemGuids.Add(this.userGuid);
			// Paired groups are included even though their rows may already have been removed from
			// Groups.
			importedItemGuids.UnionWith(this.groupPairs.Keys);
			foreach (string tableName in this.databaseTables.Keys) {
				importedItemGuids.UnionWith(this.databaseTables[tableName].Keys);
			}

			// A relation is dropped if either end is unknown; Relations must be present and both
			// guids non-null.
			OutlookItem[] relationItems = this.databaseTables["Relations"].Values.Where(x => !importedItemGuids.Contains(x.GetGuid("ItemGUID1").Value) || !importedItemGuids.Contains(x.GetGuid("ItemGUID2").Value)).ToArray();
			if (!relationItems.Any()) {
				return;
			}

			foreach (OutlookItem relationItem in relationItems) {
				this.databaseTables["Relations"].Remove(relationItem.ItemGuid);
			}
		}
	}
}
