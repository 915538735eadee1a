/*
 * Event data for a grid row handle that is fixed at construction, plus a folder name that handlers
 * may fill in afterwards.
 */
using System;
using System.Windows.Forms;

namespace jalsaRen.Core.GUI.Grid
{
	public class FolderEventArgs : System.EventArgs
	{
		private int rowHandle;
		private string folderName;

		public int RowHandle
		{
			get { return rowHandle; }
		}

		public string FolderName
		{
			get { return folderName; }
			set { folderName = value; }
		}

		public FolderEventArgs(int rowHandle)
		{
			this.rowHandle = rowHandle;
		}

		public static FolderEventArgs New(int rowHandle)
		{
			return new FolderEventArgs(rowHandle);
		}

		/// <summary>
		/// Uses row handle 0; the folder name stays null until set.
		/// </summary>
		public static FolderEventArgs New()
		{
			return new FolderEventArgs(0);
		}
	}
}
