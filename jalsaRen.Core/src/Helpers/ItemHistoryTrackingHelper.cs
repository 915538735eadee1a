/*
 * Collapses bursts of edits to the same field within a set of history entries, changing the
 * entries in place. Only entries marked IsMergeAble take part, grouped per field name. Two
 * neighbouring entries at most HISTORY_MERGE_THRESHOLD_SECONDS apart are merged: the older one
 * keeps the newer value and the newer one is hidden.
 */
using System.Collections.Generic;
using System.Linq;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Helpers
{
	public class ItemHistoryTrackingHelper
	{
		public const int HISTORY_MERGE_THRESHOLD_SECONDS = 30;

		#region Methods

		public static void MergeHistoryRecords(IEnumerable<HistoryEntry> historyEntries)
		{
			if (historyEntries.IsEmpty())
			{
				return;
			}

			// change tracking
			foreach (var columnName in historyEntries.Where(x => x.IsMergeAble).Select(x => x.FieldName).Distinct())
			{
				var fieldHistoryEntries = historyEntries.Where(x => x.IsMergeAble && x.FieldName == columnName).OrderBy(x => x.ServerItemChanged).ToArray();
				if (fieldHistoryEntries.IsEmpty())
				{
					continue;
				}

				// Pairs are walked from newest to oldest, so a chain collapses into its oldest
				// entry. With entries at 0 s, 20 s and 40 s, the 20 s entry first takes the 40 s
				// value and that entry is hidden. Then the 0 s entry takes that value and the 20 s
				// entry is hidden. Entries are ordered by ServerItemChanged but spaced by
				// ItemChanged.
				for (var i = fieldHistoryEntries.Length - 1; i > 0; i--)
				{
					var higherIndexHistoryEntry = fieldHistoryEntries[i]; // newest history entry go first
					var lowerIndexHistoryEntry = fieldHistoryEntries[i - 1]; // older history entry
					var timeDistance = higherIndexHistoryEntry.ItemChanged - lowerIndexHistoryEntry.ItemChanged;

					if (timeDistance.TotalSeconds <= HISTORY_MERGE_THRESHOLD_SECONDS)
					{
						// update value of history entry child
						lowerIndexHistoryEntry.SetNewValue(higherIndexHistoryEntry.NewValue);
						higherIndexHistoryEntry.IsVisible = false;
					}
				}
			}
		}

		#endregion
	}
}
