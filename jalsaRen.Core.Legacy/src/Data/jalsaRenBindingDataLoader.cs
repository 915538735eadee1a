/*
 * Loads a folder's rows into display and value pairs for data binding, with the filter and sort
 * order fixed at construction. LoadItems also reports the type of the value column so callers know
 * what the values hold.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Data
{
	public class jalsaRenBindingDataLoader
	{
		public jalsaRenBindingDataLoader(ILocalItemStore itemStore, string folder, string valueMember = "ItemID", string displayMember = "FileAs", string filter = null, string sortOrder = null)
		{
			if (itemStore == null)
			{
				throw new ArgumentNullException("itemStore");
			}

			if (string.IsNullOrEmpty(folder))
			{
				throw new ArgumentNullException("folder");
			}

			if (string.IsNullOrEmpty(valueMember))
			{
				throw new ArgumentNullException("valueMember");
			}

			if (string.IsNullOrEmpty(displayMember))
			{
				throw new ArgumentNullException("displayMember");
			}

			ItemStore = itemStore;
			Folder = folder;
			ValueMember = valueMember;
			DisplayMember = displayMember;
			SortOrder = sortOrder;
			Filter = filter;
		}

		public ILocalItemStore ItemStore { get; private set; }

		public string DisplayMember { get; private set; }

		public string ValueMember { get; private set; }

		public string Folder { get; private set; }

		public string Filter { get; private set; }

		public string SortOrder { get; private set; }

		/// <summary>
		/// Loads the items.
		/// </summary>
		/// <returns>
		/// The items as a array of <see cref="DataBindingItem"/> to be used as data source really
		/// </returns>
		public DataBindingItem[] LoadItems(out Type valueMemberType)
		{
			// valueMemberType stays null when no table comes back; a table without rows returns
			// null but still reports the column type.
			valueMemberType = null;
			var dataset = ItemStore.SearchItemsIntoDataSet(Filter, Folder, null, SortOrder, null);

			var type = dataset.GetDataTable();

			if (type == null)
			{
				return null;
			}

			// The value column has to exist in the result, since its type is read before any row
			// is looked at.
			valueMemberType = type.Columns[ValueMember].DataType;

			if (!dataset.DataSetHasData())
			{
				return null;
			}

			var itemsList = new List<DataBindingItem>(type.Rows.Count);

			foreach (DataRow result in type.Rows)
			{
				// Display text goes through Convert.ToString, so a database null becomes an empty
				// string; the value is kept as the raw cell object.
				string resultDisplayMember = Convert.ToString(result[DisplayMember]);
				object resultValueMember = result[ValueMember];

				itemsList.Add(new DataBindingItem(resultDisplayMember, resultValueMember));
			}

			return itemsList.ToArray();
		}
	}
}
