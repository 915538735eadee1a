/*
 * Sorts a drop's data object into dragged Outlook messages or dragged attachments and reads either
 * kind. For messages, the private format only signals the drop; the items themselves come from the
 * selection of Outlook's active explorer. Attachments are read by parsing the file names from the
 * group descriptor, then asking the data object for each file's contents by index and writing them
 * into a new temporary folder. Contents come through the COM IDataObject when it is available.
 * They are copied out of a stream or out of global memory, and the storage medium is released
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using jalsaRen.Core.Data;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.OutlookAccess.Interfaces;
using ComTypes = System.Runtime.InteropServices.ComTypes;

namespace jalsaRen.Core.GUI.Grid.Helpers
{
	/// <summary>
	/// Reads what is dragged from Outlook: e-mails (the selection of the active explorer) or
	/// attachments (virtual files, described by FileGroupDescriptorW and delivered as FileContents).
	/// </summary>
	public class OutlookDragDropHelper
	{
		private const string MESSAGES_FORMAT = "RenPrivateMessages";
		private const string FILE_GROUP_DESCRIPTOR_FORMAT = "FileGroupDescriptorW";
		private const string FILE_CONTENTS_FORMAT = "FileContents";

		// FILEDESCRIPTORW: 72 bytes of flags, ids, sizes and times, then 260 wide characters of name.
		private const int FILE_DESCRIPTOR_SIZE = 592;
		private const int FILE_NAME_OFFSET = 72;

		private readonly DataObjectWrapper data;

		public OutlookDragDropHelper(DataObjectWrapper data)
		{
			this.data = data ?? throw new ArgumentNullException(nameof(data));
		}

		public bool IsOutlookMailMessageDrop()
		{
			return data.GetDataPresent(MESSAGES_FORMAT);
		}

		/// <summary>
		/// A drop carrying the message format is never treated as attachments, even when the other
		/// two formats are present; both of those are required.
		/// </summary>
		public bool IsOutlookAttachmentDrop()
		{
			return !data.GetDataPresent(MESSAGES_FORMAT) && data.GetDataPresent(FILE_GROUP_DESCRIPTOR_FORMAT) && data.GetDataPresent(FILE_CONTENTS_FORMAT);
		}

		/// <summary>
		/// The dragged e-mails: Outlook drags the selection of its active explorer.
		/// </summary>
		public MailItem[] GetMailItems(IOutlookApplication outlookApplication)
		{
			var explorer = outlookApplication.GetActiveExplorer();
			// Without an active explorer an empty array is returned instead of failing.
			if (explorer == null)
			{
				return new MailItem[0];
			}
			return new ItemBaseCollection<MailItem>(outlookApplication, explorer.Selection, false).ToArray();
		}

		/// <summary>
		/// Saves the dragged attachments into a new temporary folder and returns their paths.
		/// </summary>
		public string[] GetFiles()
		{
			string[] fileNames = GetFileNames();
			// A new guid-named folder on each call keeps the files of separate drops apart.
			string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			Directory.CreateDirectory(folder);

			var paths = new List<string>();
			for (int index = 0; index < fileNames.Length; index++)
			{
				// Only the last segment of the descriptor name is used, so any directory parts in
				// it are dropped.
				string path = Path.Combine(folder, Path.GetFileName(fileNames[index]));
				// Contents index i belongs to descriptor entry i. Each stream is copied and
				// disposed before the next one is requested.
				using (Stream contents = GetFileContents(index))
				using (var file = File.Create(path))
				{
					contents.CopyTo(file);
				}
				paths.Add(path);
			}
			return paths.ToArray();
		}

		private string[] GetFileNames()
		{
			var descriptor = (MemoryStream)data.GetData(FILE_GROUP_DESCRIPTOR_FORMAT);
			byte[] bytes = descriptor.ToArray();
			// The first four bytes hold the number of entries, and the entries follow back to
			// back.
			int count = BitConverter.ToInt32(bytes, 0);
			var names = new string[count];
			for (int index = 0; index < count; index++)
			{
				// Example: entry 1 starts at 4 + 592 = 596, so its name starts at 668. The 520
				// bytes decoded are the 260 wide characters of the name field.
				int nameStart = 4 + index * FILE_DESCRIPTOR_SIZE + FILE_NAME_OFFSET;
				string name = Encoding.Unicode.GetString(bytes, nameStart, FILE_DESCRIPTOR_SIZE - FILE_NAME_OFFSET);
				// The name is cut at the first null character, or kept whole when the field has
				// none.
				names[index] = name.Substring(0, name.IndexOf('\0') < 0 ? name.Length : name.IndexOf('\0'));
			}
			return names;
		}

		/// <summary>
		/// The content of the n-th file; only the COM data object can deliver more than the first.
		/// </summary>
		private Stream GetFileContents(int index)
		{
			// Without the COM interface only the managed GetData path remains, and it has no index
			// argument.
			if (!(data.DataObject is ComTypes.IDataObject comDataObject))
			{
				if (index != 0)
				{
					throw new NotSupportedException("Only the first dragged file can be read from this data object");
				}
				return (Stream)data.GetData(FILE_CONTENTS_FORMAT);
			}

			// lindex selects which file's contents come back. Both stream and global memory media
			// are accepted, and the returned tymed tells which one arrived.
			var format = new ComTypes.FORMATETC
			{
				cfFormat = (short)System.Windows.Forms.DataFormats.GetFormat(FILE_CONTENTS_FORMAT).Id,
				dwAspect = ComTypes.DVASPECT.DVASPECT_CONTENT,
				lindex = index,
				tymed = ComTypes.TYMED.TYMED_ISTREAM | ComTypes.TYMED.TYMED_HGLOBAL
			};
			comDataObject.GetData(ref format, out ComTypes.STGMEDIUM medium);
			try
			{
				return medium.tymed == ComTypes.TYMED.TYMED_ISTREAM
					? ReadComStream((ComTypes.IStream)Marshal.GetObjectForIUnknown(medium.unionmember))
					: ReadGlobalMemory(medium.unionmember);
			}
			finally
			{
				// Runs after any read, successful or failed; on success the data has already been
				// copied into a MemoryStream.
				ReleaseStgMedium(ref medium);
			}
		}

		private static Stream ReadComStream(ComTypes.IStream stream)
		{
			// The reported stream size sets the buffer length, and the whole buffer is read in one
			// call.
			stream.Stat(out ComTypes.STATSTG stat, 1);
			var buffer = new byte[stat.cbSize];
			stream.Read(buffer, buffer.Length, IntPtr.Zero);
			return new MemoryStream(buffer);
		}

		private static Stream ReadGlobalMemory(IntPtr handle)
		{
			// The global block's size gives the byte count. The block is locked only while copying
			// and is unlocked even if the copy fails.
			var size = (int)GlobalSize(handle).ToUInt64();
			IntPtr pointer = GlobalLock(handle);
			try
			{
				var buffer = new byte[size];
				Marshal.Copy(pointer, buffer, 0, size);
				return new MemoryStream(buffer);
			}
			finally
			{
				GlobalUnlock(handle);
			}
		}

		[DllImport("ole32.dll")]
		private static extern void ReleaseStgMedium(ref ComTypes.STGMEDIUM medium);

		[DllImport("kernel32.dll")]
		private static extern IntPtr GlobalLock(IntPtr handle);

		[DllImport("kernel32.dll")]
		private static extern bool GlobalUnlock(IntPtr handle);

		[DllImport("kernel32.dll")]
		private static extern UIntPtr GlobalSize(IntPtr handle);
	}
}
