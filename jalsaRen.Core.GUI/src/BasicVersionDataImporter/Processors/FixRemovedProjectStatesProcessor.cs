using System.Collections.Generic;
using System.Linq;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.GUI.BasicVersionDataImporter.Processors {
	/// <summary>
	/// Some DB connectors might not have a StateEn column filled with the proper Guids. This attempts to use the Workflow History to help resolve this.
	/// </summary>
	public class FixRemovedProjectStatesProcessor : BaseProcessor {

		/// <summary>
		/// Initializes a new instance of the <see cref="FixRemovedProjectStatesProcessor"/> class.
		/// </summary>
		/// <param name="itemStore"></param>
		/// <param name="databaseTables"></param>
		/// <exception cref="System.ArgumentNullException"></exception>
		public FixRemovedProjectStatesProcessor(ILocalItemStore itemStore, Dictionary<string, Dictionary<System.Guid, DataImportOutlookItem>> databaseTables) : base(itemStore, databaseTables) {
		}

		/// <summary>
		/// Used to process the database tables.
		/// </summary>
		public override void Process() {
			// Both tables are needed: states are recovered only from history rows, so a database
			// without either is left unchanged.
			if (!this.databaseTables.ContainsKey("Projects") || !this.databaseTables.ContainsKey("WorkflowHistory")) {
				return;
			}

			// projects with null state Guid
			var null_states = this.databaseTables["Projects"].Values.Where(x => !x.GetGuid("StateEn").HasValue);

			// skip processing if not needed
			if (!null_states.Any()) {
				// The query is deferred, so this check and the loop below each re-run the filter
				// over Projects.
				return;
			}

			// Relations is read without a ContainsKey check, so it must be present once Projects
			// and WorkflowHistory are.
			foreach (var project in null_states) {
				// find all workflow history items related with the problematic project
				var related_workflow_history = this.databaseTables["Relations"].Values
					.Where(x => x.GetGuid("ItemGUID1").Value == project.ItemGuid && x.GetByte("ObjectTypeID2").Value == ObjectTypeItem.ObjectTypeId(this.itemStore, "WorkflowHistory"))
					.Select(x => x.GetGuid("ItemGUID2").Value);

				// skip processing if this project has no history
				if (related_workflow_history.IsEmpty()) {
					// Projects with no linked history keep their null StateEn.
					continue;
				}

				// Only the last history row lacking ChildStatusGUID sets this, so with several
				// such rows the later one wins.
				System.Guid? parent_status_guid = null;

				// first, fetch the Guid based on ChildStatusGUID
				foreach (var wh in related_workflow_history) {
					if (this.databaseTables["WorkflowHistory"].TryGetValue(wh, out var workflow_history)) {
						// try to fix the StateEn (Guid) with the ChildStatusGUID + StatusFieldName info
						if (!workflow_history.GetGuid("ChildStatusGUID").HasValue) {
							// this might not provide anything still, backup to ParentStatusGUID
							parent_status_guid = workflow_history.GetGuid("ParentStatusGUID");
						}
					}
				}

				// if parent status guid is not null, update all with it instead
				if (parent_status_guid != null) {
					// A second pass finds the row whose ChildStatusGUID equals that parent status;
					// if several match, the last one sets the project state.
					foreach (var wh in related_workflow_history) {
						if (this.databaseTables["WorkflowHistory"].TryGetValue(wh, out var workflow_history)) {
							// Both sides are nullable, so rows with a missing ChildStatusGUID
							// never match a non-null parent.
							System.Guid? ws = workflow_history.GetGuid("ChildStatusGUID"); // because GetGuid returns a nullable variable, we need to convert it for comparison with parent
							if (ws == parent_status_guid) {
								// i think we can not assume that the prev state is null, but it seems like a reasonable assumption in the current scope
								System.Guid? prev_state = workflow_history.GetGuid("ParentStatusGUID");

								// StateEn gets the matching child status and PrevStateEn that
								// row's own parent status.
								project.SetGuid("StateEn", ws); // ws is acutally correct, it got converted from ChildStatusGUID above
								project.SetGuid("PrevStateEn", prev_state);
							}
						}
					}
				}
			}
		}
	}
}
