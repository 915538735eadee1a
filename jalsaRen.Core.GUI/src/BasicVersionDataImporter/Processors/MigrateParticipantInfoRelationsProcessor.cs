using System;
using System.Collections.Generic;
using System.Linq;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;


namespace jalsaRen.Core.GUI.BasicVersionDataImporter.Processors {
	/// <summary>
	/// Migrate relations of type "PARTICIPANTINFO" that are part of marketing list.
	/// </summary>
	public class MigrateParticipantInfoRelationsProcessor : BaseProcessor {

		/// <summary>
		/// Initializes a new instance of the <see cref="MigrateParticipantInfoRelationsProcessor"/> class.
		/// </summary>
		/// <param name="itemStore"></param>
		/// <param name="databaseTables"></param>
		/// <exception cref="System.ArgumentNullException"></exception>
		public MigrateParticipantInfoRelationsProcessor(ILocalItemStore itemStore, Dictionary<string, Dictionary<System.Guid, DataImportOutlookItem>> databaseTables) : base(itemStore, databaseTables) {
		}

		/// <summary>
		/// Used to process the database tables.
		/// </summary>
		public override void Process() {
			// skip processing if not needed
			if (!this.databaseTables.ContainsKey("Relations") || !this.databaseTables.ContainsKey("MarketingList")) {
				// Without MarketingList the PARTICIPANTINFO relations are kept as they are.
				return;
			}

			// Materialized so the relations can be removed later without changing the dictionary
			// while it is enumerated.
			OutlookItem[] outlookItems = this.databaseTables["Relations"].Values.Where(x => x.GetString("RelationType") == "PARTICIPANTINFO").ToArray();
			if (!outlookItems.Any()) {
				return;
			}

			// migrate the data to marketing list table
			foreach (OutlookItem relationItem in outlookItems.Where(x => x.GetByte("ObjectTypeID1") == ObjectTypeItem.ObjectTypeId(this.itemStore, "MarketingList"))) {
				// ItemGUID1 is the marketing list and ItemGUID2 the participant.
				System.Guid itemGuid = relationItem.GetGuid("ItemGUID1").Value;
				System.Guid participantGuid = relationItem.GetGuid("ItemGUID2").Value;

				string objectType = ObjectTypeItem.ObjectTypeName(this.itemStore, relationItem.GetByte("ObjectTypeID2").Value);
				string columnName;
				// Only leads, companies and contacts can be participants; any other type aborts
				// the pass.
				switch (objectType) {
					case "Leads": {
						columnName = "LeadGUID";
						break;
					}
					case "Companies": {
						columnName = "CompanyGUID";
						break;
					}
					case "Contacts": {
						columnName = "ContactGUID";
						break;
					}
					default: {
						throw new InvalidOperationException("Unsupported folder name '" + objectType + "'");
					}
				}
				// Relations whose list is missing from the table are dropped without being
				// migrated.
				if (this.databaseTables["MarketingList"].TryGetValue(itemGuid, out DataImportOutlookItem marketingListItem)) {
					// we are not using typed methods like SetGuid, cuz ObjectTypesToColumns does not rely only on used columns
					marketingListItem[columnName] = participantGuid;
				}
			}

			// remove migrated relations
			foreach (OutlookItem relationItem in outlookItems) {
				// Every PARTICIPANTINFO relation is removed, including those not starting from a
				// marketing list.
				this.databaseTables["Relations"].Remove(relationItem.ItemGuid);
			}
		}
	}
}
