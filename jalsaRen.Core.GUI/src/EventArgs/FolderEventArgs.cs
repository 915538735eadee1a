/*
 * Carries a grid row handle fixed at construction and a folder name that handlers may set.
 */
namespace jalsaRen.Core.GUI.EventArgs
{
	public class FolderEventArgs : System.EventArgs
	{
		public FolderEventArgs(int rowHandle)
		{
			RowHandle = rowHandle;
		}

		public int RowHandle { get; private set; }
		public string FolderName { get; set; }
	}
}
