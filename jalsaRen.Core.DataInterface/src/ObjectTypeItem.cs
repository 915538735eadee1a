/*
 * Maps a byte type identifier to its folder name.
 */
namespace jalsaRen.Core.DataInterface
{
	public class ObjectTypeItem
	{
		public byte Id;
		public string FolderName;
	}
}
