using System.Collections.Generic;
using System.Linq;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;


namespace jalsaRen.Core.GUI.BasicVersionDataImporter.Processors {
	/// <summary>
	/// Removes groups that have some equivalent in actual database (some 1:1 match was already found before).
	/// </summary>
	public class RemoveMappedGroupsProcessor : BaseProcessor {

		/// <summary>
		/// Groups whose guid is a key here already have an equivalent in the current database.
		/// </summary>
		private readonly Dictionary<System.Guid, System.Guid> groupPairs;

		/// <summary>
		/// Initializes a new instance of the <see cref="RemoveMappedGroupsProcessor"/> class.
		/// </summary>
		/// <param name="itemStore"></param>
		/// <param name="databaseTables"></param>
		/// <param name="groupPairs"></param>
		/// <exception cref="System.ArgumentNullException"></exception>
		public RemoveMappedGroupsProcessor(ILocalItemStore itemStore, Dictionary<string, Dictionary<System.Guid, DataImportOutlookItem>> databaseTables, Dictionary<System.Guid, System.Guid> groupPairs)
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
			if (!this.databaseTables.ContainsKey("Groups")) {
				return;
			}

			// Copied to an array so removal does not modify the dictionary being enumerated.
			OutlookItem[] groupItems = this.databaseTables["Groups"].Values.Where(x => this.groupPairs.ContainsKey(x.ItemGuid)).ToArray();
			if (!groupItems.Any()) {
				return;
			}

			foreach (OutlookItem groupItem in groupItems) {
				this.databaseTables["Groups"].Remove(groupItem.ItemGuid);
			}
		}
	}
}
