/*
 * Finds pending upload temp files for documents and emails, and owns the item store it uses for
 * lookups. GetData scans the upload folder and matches each file, whose name is a GUID, to a
 * folder through vw_DocumentsEmails. GetCorrespondingData filters by folder and offline settings
 * and sorts the result oldest first. Dispose disposes the item store passed to the constructor.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.Data
{
	public class TempDataStorage : IDisposable
	{
		readonly ILocalItemStore itemStore;

		public TempDataStorage(ILocalItemStore itemStore)
		{
			this.itemStore = itemStore;
		}

		public List<FileInfo> GetCorrespondingData()
		{
			var result = GetData((info, folderName) =>
			{
				// Files with no matching row have no folder name and are dropped; Documents and
				// Emails files are kept only while offline work for them is enabled, and files
				// from any other folder are kept.
				if (string.IsNullOrEmpty(folderName))
				{
					return false;
				}

				switch (folderName)
				{
					case "Documents":

						if (!ApplicationSettings.OfflineWorkWithDocumentsEnabled)
						{
							return false;
						}
						break;

					case "Emails":

						if (!ApplicationSettings.OfflineWorkWithEmailsEnabled)
						{
							return false;
						}
						break;
				}

				return true;
			});

			result.Sort((x, y) => x.CreationTime.CompareTo(y.CreationTime));

			return result;
		}

		/// <summary>
		/// Determines whether provider should return file data and filename according to criteria
		/// </summary>
		/// <param name="info">Selected temp information.</param>
		/// <param name="folderName">Folder name of selected docupage.</param>
		delegate bool Filter(FileInfo info, string folderName);

		List<FileInfo> GetData(Filter filter)
		{
			var result = new List<FileInfo>();
			var di = new DirectoryInfo(ApplicationSettings.UploadPath);
			// The wildcard also matches longer extensions such as .tmpa, so the check below keeps
			// only .tmp and .tmpx.
			FileInfo[] tempFiles = di.GetFiles("*.tmp*");

			foreach (FileInfo info in tempFiles)
			{
				if (info.Extension != ".tmp" && info.Extension != ".tmpx")
				{
					continue;
				}

				if ((info.Attributes & FileAttributes.Hidden) == FileAttributes.Hidden)
				{
					continue;
				}

				Guid? transferId = GetTempFileId(info);
				const string Sql = "SELECT FolderName FROM vw_DocumentsEmails WHERE [ItemID] = @ItemGUID";

				var query = new[] { new DbQueryParameter("@ItemGUID", transferId) };
				DataSet ds = itemStore.SearchItemsIntoDataSet(Sql, query);

				string folderName = null;
				if (ds.DataSetHasData())
				{
					folderName = ds.GetFirstRow().GetString("FolderName");
				}

				if (filter(info, folderName))
				{
					result.Add(info);
				}
			}

			return result;
		}

		public static Guid GetTempFileId(FileInfo fileInformation)
		{
			// The file name without its extension has to parse as a GUID; otherwise the Guid
			// constructor throws FormatException, which ends the scan in GetData.
			return new Guid(Path.GetFileNameWithoutExtension(fileInformation.Name));
		}

		public void Dispose()
		{
			if (itemStore != null)
			{
				itemStore.Dispose();
			}
		}
	}
}
