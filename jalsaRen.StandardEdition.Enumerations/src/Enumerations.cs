/*
 * Loads the captions of a named enumeration from a local item store and keeps them in a
 * lock-guarded table keyed by enum name. The query joins the value folder to the type folder and
 * picks the caption column from the culture's two-letter language code. GetEnumValue finds a
 * caption through the same path. A sync change in either folder clears the table, so the next load
 * queries the store again.
 */
using System;
using System.Collections;
using System.Data;
using System.Globalization;
using jalsaRen.Core;
using jalsaRen.Core.Data;
using jalsaRen.Core.DataInterface;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Threading;
using ILocalItemStore = jalsaRen.Core.Interfaces.ILocalItemStore;
using OutlookItem = jalsaRen.Core.Data.OutlookItem;

namespace jalsaRen.StandardEdition.Enumerations
{
	public class Enumerations : MarshalByRefObject, IEnumerations, ICacheable, IDisposable
	{
		private const string VALUES_FOLDER = "EnumValues";
		private const string TYPES_FOLDER = "EnumTypes";

		private readonly SyncLock			_syncObject = new SyncLock("EnumerationsLock");
		private readonly Hashtable			cachedEnums = new Hashtable(20);
		private readonly ILocalItemStore	itemStore	= DataStorage.CreateLocalItemStore();

		public Enumerations()
		{
			PluginManager.SynchronizationInterface.ItemChanged += new ItemChangedDelegate(SynchronizationInterface_ItemChanged);
		}

		private void SynchronizationInterface_ItemChanged(ILocalItemStore itemStore, OutlookItem diItem, OutlookItem previousVersion)
		{
			// Any change in either folder can alter captions, ranks or type names, so the whole
			// table is cleared.
			if (diItem.ParentID.Equals(VALUES_FOLDER) || diItem.ParentID.Equals(TYPES_FOLDER))
			{
				PurgeCache();
			}
		}
		
		public DataBindingItem[] LoadEnumerations(string enumName, CultureInfo culture)
		{
            using (_syncObject.Lock())
			{
				// The key is the enum name alone, so a cached array is returned for any culture.
				if (cachedEnums.ContainsKey(enumName))
				{
					return cachedEnums[enumName] as DataBindingItem[];
				}
				DataBindingItem[] items = new DataBindingItem[0];
				string lang = culture.TwoLetterISOLanguageName;
				// Doubling single quotes keeps the name inside the quoted SQL literal: it's
				// becomes it''s.
				string safeEnumName = enumName.Replace("'", "''");
				string query = String.Format(@"SELECT val.ItemID, val.{2} as Caption, val.Rank FROM {0} val INNER JOIN {1} types ON types.ItemID = val.EnumType AND types.EnumName = '{3}' ORDER BY val.Rank",VALUES_FOLDER,TYPES_FOLDER,lang,safeEnumName);
				DataSet dataSet = itemStore.SearchItemsIntoDataSet(query);
				// If no table comes back, the empty array is returned and nothing is cached, so
				// the next call queries again.
				if (dataSet != null && dataSet.Tables.Count > 0)
				{
					items = GetItems(dataSet);
					cachedEnums.Add(enumName, items);
				}
				return items;
			}
		}

		private DataBindingItem[] GetItems(DataSet dataSet)
		{
			DataBindingItem[] items = new DataBindingItem[0];
			if (dataSet != null && dataSet.Tables.Count > 0)
			{
				DataTable itemsDataTable = dataSet.Tables[0];
				items = new DataBindingItem[itemsDataTable.Rows.Count];
				for(int i=0; i<items.Length; i++)
				{
					string text = null;
					// A null ItemID gives Guid.Empty and a null Caption gives null text, so each
					// row still yields one item.
					Guid key = Guid.Empty;
					if (!itemsDataTable.Rows[i].IsNull("ItemID"))
					{
						key = (Guid)itemsDataTable.Rows[i]["ItemID"];
					}
					if (!itemsDataTable.Rows[i].IsNull("Caption"))
					{
						text = itemsDataTable.Rows[i]["Caption"].ToString();
					}
					items[i] = new DataBindingItem(text,key);
				}
			}
			return items;
		}

		public string GetEnumValue(string itemId, string enumName, CultureInfo culture)
		{
			DataBindingItem[] items = LoadEnumerations(enumName,culture);
			foreach (DataBindingItem item in items)
			{
				// itemId must match the Guid's default hyphenated form; with no match, an empty
				// string is returned.
				if(item.Key.ToString() == itemId)
					return item.Text;
			}
			return String.Empty;
		}

		public void PurgeCache()
		{
			using (_syncObject.Lock())
			{
				cachedEnums.Clear();
			}
		}


		#region IDisposable Members

		public void Dispose()
		{
		}

		#endregion

	}
}
