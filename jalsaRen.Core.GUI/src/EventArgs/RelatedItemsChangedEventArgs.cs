/*
 * Names the folder whose related items changed; a null or empty name throws. Unlike its
 * neighbours, it does not derive from EventArgs.
 */
using System;

namespace jalsaRen.Core.GUI.EventArgs
{
	public class RelatedItemsChangedEventArgs
	{
		public RelatedItemsChangedEventArgs(string folderName)
		{
			if (string.IsNullOrEmpty(folderName))
				throw new ArgumentNullException(nameof(folderName));

			FolderName = folderName;
		}

		public string FolderName { get; }
	}
}
