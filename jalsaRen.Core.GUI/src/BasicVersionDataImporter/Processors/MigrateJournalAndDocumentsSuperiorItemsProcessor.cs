using System;
using System.Collections.Generic;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;
using OutlookItem = jalsaRen.Core.Data.OutlookItem;


namespace jalsaRen.Core.GUI.BasicVersionDataImporter.Processors {


	/// <summary>
	/// Processor to migrate the superior items of journal and document records to the Relations table.
	/// </summary>
	public class MigrateJournalAndDocumentsSuperiorItemsProcessor : BaseProcessor {
		/// <summary>
		/// mapping of objects and their superior registered type of relation
		/// basically, the column names are {KEY}_SUPERIORITEM
		/// this table holds them all
		/// </summary>
		private static readonly Dictionary<string, string> _relations = new Dictionary<string, string> {
			{ "Projects", "SUPERIORITEM" },
			{ "Leads", "SUPERIORITEM" },
			{ "Marketing", "SUPERIORITEM" },
			{ "Companies", "COMPANY" },
			{ "Contacts", "CONTACT" }
		};

		/// <summary>
		/// PermissionsManager instance used to get User Guid of the current user
		/// </summary>
		private readonly PermissionsManager permissionsManager;
		
		/// <summary>
		/// Creates new MigrateJournalAndDocumentsSuperiorItemsProcessor
		/// </summary>
		/// <param name="itemStore">Current ItemStore</param>
		/// <param name="databaseTables">Sets of records from imported database file</param>
		public MigrateJournalAndDocumentsSuperiorItemsProcessor(IUserLicenseLocalItemStore itemStore, Dictionary<string, Dictionary<System.Guid, DataImportOutlookItem>> databaseTables)
			: base(itemStore, databaseTables) {
			// Created once so every generated relation records the same current user guid.
			this.permissionsManager = PermissionsManager.Create(itemStore);
		}

		/// <summary>
		/// Used to process the database tables.
		/// </summary>
		public override void Process() {
			// These locals are reused across iterations and carry no state between rows.
			string relationName;
			string columnName;
			System.Guid? superiorItemGuid;
			OutlookItem outlookItem = null;
			
			// cycle through the expected tables
			foreach (string tableName in new[] { "Journal", "Documents" }) {
				// first check if the desired table is actually present in the database
				if (databaseTables.ContainsKey(tableName)) {
					// step through all the rows
					// (datedItems represent the whole set of all the rows)
					foreach (OutlookItem datedItem in this.databaseTables[tableName].Values) {
						// cycle through the remaining
						foreach (string superiorItemObjectTypeName in _relations.Keys) {
							// Projects, Leads and Marketing share the SUPERIORITEM relation name,
							// while Companies and Contacts use their own.
							relationName = _relations[superiorItemObjectTypeName];

							// get the Guid column value for the given table
							columnName = $"{superiorItemObjectTypeName}_SUPERIORITEM";
							// For example, a journal row with Companies_SUPERIORITEM set yields
							// one COMPANY relation; every non-null column yields its own relation.
							superiorItemGuid = datedItem.GetGuid(columnName);

							// then it should be migrated to the new Relations table
							// by creating the proper Relation instance
							if (superiorItemGuid.HasValue) {

								// The journal or document row is the first end and the superior
								// item the second.
								UniqueRelation relation = new UniqueRelation(datedItem.ItemGuid, superiorItemGuid.Value,
									tableName, superiorItemObjectTypeName, this.permissionsManager.UserGuid, relationName);

								// A fresh guid per relation keeps Add below from throwing on a
								// duplicate key; Relations must already exist.
								relation.CreateOutlookItems(this.itemStore, OutlookItem.CreateNewGuid(), out outlookItem);
								
								// add relation to the Relations table
								this.databaseTables["Relations"].Add(outlookItem.ItemGuid, new DataImportOutlookItem(outlookItem));
							}
						}

					}
				}
			}
		}
	}
}
