/*
 * Defines the save and query operations that WordWrapper and ExcelWrapper implement over an open
 * document. GetDocumentTitle is built on GetDocumentName.
 */
using System;
using System.IO;

namespace jalsaRen.Core.DocumentStub
{
	public abstract class ItemWrapper : IDisposable
	{
		public abstract string SaveFile();
		public abstract string SaveFileAs(string FileName);
		public abstract string GetFileName();
		public abstract string GetDocumentName();
		public abstract void Dispose();
		public abstract string GetPath();
		public abstract bool IsSaved();
		public abstract string GetExtension();

		/// <summary>
		/// Strips the extension, so "Report.docx" gives "Report"; null, empty or dot-less names
		/// such as "Book1" come back unchanged.
		/// </summary>
		public string GetDocumentTitle()
		{
			string filename = GetDocumentName();
			if (string.IsNullOrEmpty(filename))
			{
				return filename;
			}

			if (filename.LastIndexOf(".") == -1)
			{
				return filename;
			}

			return Path.GetFileNameWithoutExtension(filename);
		}
	}
}
