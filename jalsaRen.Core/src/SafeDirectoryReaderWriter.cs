/*
 * Deletes a directory's files and subdirectories, optionally filtered by predicates, retrying
 * through the base class while the failure is an IOException it accepts for retry.
 */
using System;
using System.IO;

namespace jalsaRen.Core
{
	public class SafeDirectoryReaderWriter : SafeFileSystemOperations
	{
		public SafeDirectoryReaderWriter(string dirPath) : base(dirPath)
		{ }

		public bool TryDeleteContent(int timeout, out IOException lastException, Predicate<FileInfo> filesToDeletePredicate = null, Predicate<DirectoryInfo> directoriesToDeletePredicate = null)
		{
			return TryRepeatAction(timeout, () => { DeleteDirectoryContent(FilePath, filesToDeletePredicate, directoriesToDeletePredicate); }, out lastException);
		}

		/// <summary>
		/// Files are deleted first, then subdirectories with all their content, and a null
		/// predicate deletes every entry of that kind. A missing directory throws
		/// DirectoryNotFoundException, an IOException, so it reaches TryRepeatAction's catch.
		/// </summary>
		static private void DeleteDirectoryContent(string dirPath, Predicate<FileInfo> filesToDeletePredicate = null, Predicate<DirectoryInfo> directoriesToDeletePredicate = null)
		{
			if (!Directory.Exists(dirPath))
			{
				throw new DirectoryNotFoundException("Unable to delete content of directory '" + dirPath + "'. The directory does not exist.");
			}

			var directoryInfo = new DirectoryInfo(dirPath);
			foreach (var fileInfo in directoryInfo.EnumerateFiles())
			{
				if (filesToDeletePredicate == null || filesToDeletePredicate(fileInfo))
				{
					fileInfo.Delete();
				}
			}

			foreach (var dirInfo in directoryInfo.EnumerateDirectories())
			{
				if (directoriesToDeletePredicate == null || directoriesToDeletePredicate(dirInfo))
				{
					dirInfo.Delete(true);
				}
			}
		}
	}
}
