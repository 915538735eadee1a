using System;
using System.IO;

namespace jalsaRen.Core
{
	// The implementation of operations above is based on MSDN article "How Do I: Handle an I/O Exception?" 
	// https://msdn.microsoft.com/en-us/library/vstudio/y973hetf(v=vs.100).aspx
	public class SafeFileOperations : SafeFileSystemOperations
	{
		private const int BASE_WAITING_DELAY = 500;

		public SafeFileOperations(string filePath) : base(filePath)
		{ }

		/// <summary>
		/// Overwrites this file with the source, retrying while either file is locked.
		/// </summary>
		public bool TryRewriteWithFile(string sourceFilePath, int timeout, out IOException lastBreakingException)
		{
			if (string.IsNullOrEmpty(sourceFilePath))
			{
				throw new ArgumentNullException(nameof(sourceFilePath));
			}

			return TryRepeatAction(timeout, () => { File.Copy(sourceFilePath, FilePath, true); }, out lastBreakingException);
		}
	}
}
