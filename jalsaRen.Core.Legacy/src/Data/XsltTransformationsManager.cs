/*
 * Serves the XSLT transformation list for a folder from a static cache shared by all instances.
 * Each folder's entry is filled on its first request by querying XsltTransformations for the
 * folder's object type and the language code read once when the type initializes. The whole cache
 * is cleared once ApplicationSettings.XsltTransformationsLastUpdate reaches the stamp kept in
 * _transformationsLastUpdate. Changes to the dictionary are made under a lock on the dictionary
 * itself.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;

// ReSharper disable once CheckNamespace
namespace jalsaRen.Core.Data
{
	public class XsltTransformationsManager
	{
		private static readonly Dictionary<string, XsltTransformationItem[]> _cache = new Dictionary<string, XsltTransformationItem[]>();

		private static readonly string _currentLanguageCode = ApplicationSettings.TwoLetterLangCode;

		/// <summary>
		/// Starts at the current time, so settings stamps older than that never clear the cache.
		/// </summary>
		private static long _transformationsLastUpdate = DateTime.Now.Ticks;

		private readonly IItemStore itemStore;

		private readonly string folderName;

		private static XsltTransformationItem[] CacheTransformations(IItemStore itemStore, string folderName)
		{
			lock (_cache)
			{
				string[] columns = new[] {
					"ItemID",
					"FileAs",
					"LangCode",
					"Namespace",
					"TransformationVersion"
				};

				string sqlFilter = string.Format("[ObjectTypeID] = @ObjectTypeID AND [LangCode] = @LangCode",
				_currentLanguageCode);

				var parameters = new[] {
					new DbQueryParameter("@ObjectTypeID", ObjectTypeItem.ObjectTypeId(itemStore, folderName)),
					new DbQueryParameter("@LangCode", _currentLanguageCode)
				};

				// Rows come sorted by FileAs, which fixes the order GetTransformations returns and
				// GetFirstTransformationName relies on.
				var data = itemStore.SearchItemsIntoDataSet(sqlFilter, "XsltTransformations", parameters, "FileAs ASC", columns);
				// An empty result still produces an empty array that is cached, so a folder
				// without transformations is not queried again until the cache is cleared.
				var transformations = new XsltTransformationItem[data.GetRowsCount()];
				if (data.DataSetHasData())
				{
					var index = 0;
					foreach (DataRow row in data.GetDataTable().Rows)
					{
						transformations[index++] = new XsltTransformationItem(row.GetGuid("ItemID").Value, row.GetString("FileAs"), row.GetString("LangCode"), row.GetString("Namespace"), row.GetInteger("TransformationVersion", 1).Value);
					}
				}

				// Assignment replaces any entry another thread cached for this folder between the
				// lookup and the lock.
				_cache[folderName] = transformations;
				return transformations;
			}
		}

		private static void CheckCacheUpdate()
		{
			// Example: with a stamp of 100, a setting of 90 keeps the cache, while 100 or 150
			// clears it and the stamp becomes that setting.
			if (_transformationsLastUpdate > ApplicationSettings.XsltTransformationsLastUpdate)
			{
				return;
			}

			lock (_cache)
			{
				_cache.Clear();
				_transformationsLastUpdate = ApplicationSettings.XsltTransformationsLastUpdate;
			}
		}

		public XsltTransformationsManager(jalsaRen.Core.Interfaces.ILocalItemStore itemStore, string folderName)
		{
			if (itemStore == null)
				throw new ArgumentNullException("itemStore");
			if (string.IsNullOrEmpty(folderName))
				throw new ArgumentNullException("folderName");
			this.itemStore = itemStore;
			this.folderName = folderName;
		}

		public bool HasTransformations()
		{
			return GetTransformations().Length > 0;
		}

		public XsltTransformationItem[] GetTransformations()
		{
			CheckCacheUpdate();

			// Read under the lock, so it cannot race with a concurrent Add or Clear.
			lock (_cache)
			{
				if (_cache.TryGetValue(folderName, out var data))
				{
					return data;
				}
			}

			return CacheTransformations(this.itemStore, folderName);
		}

		public XsltTransformationItem GetTransformation(string transformationName)
		{
			// Exact, case-sensitive name match; null when no transformation has that name.
			return GetTransformations().FirstOrDefault(x => x.Name == transformationName);
		}

		public string LoadTransformationDefinition(Guid itemGuid)
		{
			var item = this.itemStore.LoadItem(itemGuid, "XsltTransformations");
			// A null item gives a null definition.
			return item?.GetString("Definition");
		}

		public string GetFirstTransformationName()
		{
			var transformations = GetTransformations();

			var transformation = transformations.FirstOrDefault();

			return transformation?.Name;
		}
	}
}
