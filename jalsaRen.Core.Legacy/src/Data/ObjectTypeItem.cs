/*
 * Caches the ObjectTypes table as a two-way map between folder names and byte type IDs, loaded
 * from the item store on the first lookup. Both lookup methods lock on the ID map only to run that
 * one-time load, then read the dictionaries outside the lock. Once loaded, the item store passed
 * to later calls is not used.
 */
using System;
using System.Collections.Generic;
using System.Data;
using jalsaRen.Core.DataInterface;
using jalsaRen.Core.Exceptions;

namespace jalsaRen.Core.Data
{
	public static class ObjectTypeItem
	{
		static ObjectTypeItem()
		{
			objectTypeItemsCacheByFolderName = new Dictionary<string, byte>(100);
			objectTypeItemsCacheById = new Dictionary<byte, string>(100);
		}
		/// <summary>
		/// Set only at the end of Init, so a load that throws leaves it false.
		/// </summary>
		private static bool init;
		
		private static readonly IDictionary<string, byte> objectTypeItemsCacheByFolderName;
		private static readonly IDictionary<byte, string> objectTypeItemsCacheById;
		
		private static void Init(ILocalItemStore itemStore)
		{
			if (itemStore == null)
			{
				throw new ArgumentNullException("itemStore", "You must supply instance of itemstore.");
			}
			
			DataSet dataSet = itemStore.SearchItemsIntoDataSet("SELECT ObjectTypeID, FolderName FROM ObjectTypes");
			
			// An empty or missing result still sets init, leaving both maps empty so that every
			// lookup throws KeyNotFoundException.
			if (dataSet != null && dataSet.Tables.Count > 0 && dataSet.Tables[0].Rows.Count > 0)
			{
				foreach (DataRow row in dataSet.Tables[0].Rows)
				{
					string folderName = row["FolderName"].ToString();
					// The cast unboxes directly, so it works only when the column arrives as a
					// byte, as SQL tinyint does.
					byte objectTypeId = (byte)row["ObjectTypeID"];
					
					try
					{
						// A duplicate folder name or ID makes Add throw, and the error is wrapped
						// in jalsaRenGeneralException.
						objectTypeItemsCacheByFolderName.Add(folderName, objectTypeId);
						objectTypeItemsCacheById.Add(objectTypeId, folderName);
					}
					catch (Exception ex)
					{
						throw new jalsaRenGeneralException("Failed to add an object type item into cache", ex);
					}
				}
			}
			
			init = true;
		}
		
		public static byte ObjectTypeId(ILocalItemStore itemStore, string folderName)
		{
			lock (objectTypeItemsCacheById)
			{
				if (init == false)
				{
					Init(itemStore);
				}
			}
			
			// An unknown folder name throws KeyNotFoundException.
			return objectTypeItemsCacheByFolderName[folderName];
		}
		
		public static string ObjectTypeName(ILocalItemStore itemStore, byte id)
		{
			lock (objectTypeItemsCacheById)
			{
				if (init == false)
				{
					Init(itemStore);
				}
			}
			
			return objectTypeItemsCacheById[id];
		}
	}
}
