/*
 * Adapts a Word document to the ItemWrapper contract. It derives file extensions and save formats
 * from the document's SaveFormat and the Word version read late-bound. It picks SaveAs or a
 * reflected SaveAs2 call by Office version. Dispose releases the document.
 */
using System;
using System.IO;
using System.Reflection;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.Resources;
using Microsoft.Office.Interop.Word;

namespace jalsaRen.Core.DocumentStub
{
	public class WordWrapper : ItemWrapper
	{
		private readonly Document oDocument;

		public WordWrapper(object oDocument)
		{
			this.oDocument = (Document)oDocument;
		}

		/// <summary>
		/// Any failure to save is swallowed and reported as null rather than thrown.
		/// </summary>
		public override string SaveFile()
		{
			try
			{
				oDocument.Save();
			}
			catch
			{
				return null;
			}
			return oDocument.FullName;
		}

		/// <summary>
		/// Maps the current save format to an extension; the XML format and any unlisted format
		/// fall back on the Word version.
		/// </summary>
		public override string GetExtension()
		{
			switch (oDocument.SaveFormat)
			{
				case (int)WdSaveFormat.wdFormatDocument:
					return "doc";
				case (int)WdSaveFormat.wdFormatTemplate:
					return "dot";
				case (int)WdSaveFormat.wdFormatRTF:
					return "rtf";
				case (int)WdSaveFormat.wdFormatText:
				case (int)WdSaveFormat.wdFormatTextLineBreaks:
				case (int)WdSaveFormat.wdFormatDOSText:
				case (int)WdSaveFormat.wdFormatDOSTextLineBreaks:
				case (int)WdSaveFormat.wdFormatEncodedText:
					return "txt";
				case (int)WdSaveFormat.wdFormatHTML:
				case (int)WdSaveFormat.wdFormatFilteredHTML:
					return "html";
				case (int)WdSaveFormat.wdFormatWebArchive:
					return "mht";
				case (int)WdSaveFormat.wdFormatXML:
					return GetDefaultExtension();
				case (int)WdSaveFormat.wdFormatDocumentDefault:
					return "docx";
				case (int)WdSaveFormat.wdFormatPDF:
					return "pdf";
				case (int)WdSaveFormat.wdFormatXPS:
					return "xps";
				case (int)WdSaveFormat.wdFormatOpenDocumentText:
					return "odt";
				default:
					return GetDefaultExtension();
			}
		}

		/// <summary>
		/// Word above 11, or an unknown version, gives "docx"; version 11 or lower gives "doc".
		/// </summary>
		private string GetDefaultExtension()
		{
			var version = GetVersion();
			return version == null || version.Major > 11 ? "docx" : "doc";
		}

		public override string GetPath()
		{
			return oDocument.Path;
		}

		public override bool IsSaved()
		{
			return oDocument.Saved;
		}

		public override string GetFileName()
		{
			return oDocument.FullName;
		}

		public override string GetDocumentName()
		{
			return oDocument.Name;
		}

		/// <summary>
		/// Word below 11 shows an error and returns null. Any exception, including a failed
		/// directory creation, is wrapped with the target path. Office below 14 uses the typed
		/// SaveAs; newer versions use SaveAs2.
		/// </summary>
		public override string SaveFileAs(string strFileName)
		{
			try
			{
				FileSystem.CreateDirectoryForFile(strFileName);
			    var version = GetVersion();
			    if (version.Major < 11)
			    {
			        MessageBoxHelper.Error(StaticCachedResourceStringManager.GetResourceString(GetType().Assembly, "NOT_SUPPORTED_WORD"));
			        return null;
			    }

			    var fileFormat = GetCorrectSaveAsFileFormat(version);
			    if (OfficeUtils.OfficeMajorVersion < 14)
			    {
			        oDocument.SaveAs(strFileName, fileFormat, AddToRecentFiles: false); //< in case of Word2013 when we do saveas to "docx" it opens new empty document in newly created window
			    }
			    else
			    {
                    SaveAs2(strFileName, fileFormat);
			    }

			    return oDocument.FullName;
			}
			catch (Exception ex)
			{    
				throw new InvalidOperationException("Unable to save file into '" + strFileName + "'", ex);
			}
		}

	    /// <summary>
	    /// Seventeen positional arguments; the fifth, false, is AddToRecentFiles, matching the
	    /// typed SaveAs call.
	    /// </summary>
	    private void SaveAs2(string fileName, int fileFormat)
	    {
	        object[] oParams = new object[] { fileName, 
												fileFormat, 
												Type.Missing,
												Type.Missing,
												false,
												Type.Missing,
												Type.Missing,
												Type.Missing,
												Type.Missing,
												Type.Missing,
												Type.Missing,
												Type.Missing,
												Type.Missing,
												Type.Missing,
												Type.Missing,
												Type.Missing,
												Type.Missing };

            ReflectionHelper.CallPublicMethod(oDocument, "SaveAs2", oParams);
	    }

	    /// <summary>
	    /// Keeps the current format unless it is the XML format, which becomes wdFormatDocument on
	    /// Word 11 and wdFormatXMLDocument on later versions.
	    /// </summary>
	    private int GetCorrectSaveAsFileFormat(Version version)
	    {
	        if (oDocument.SaveFormat != (int) WdSaveFormat.wdFormatXML)
	        {
	            return oDocument.SaveFormat;
	        }

	        return version.Major == 11 ? (int) WdSaveFormat.wdFormatDocument : (int) WdSaveFormat.wdFormatXMLDocument;
	    }

	    /// <summary>
	    /// Reads Version late-bound with en-US culture and parses it, e.g. "14.0" gives Major 14.
	    /// </summary>
	    private Version GetVersion()
	    {
	        Application app = oDocument.Application;
	        string version = Convert.ToString(app.GetType().InvokeMember("Version", BindingFlags.GetProperty, null, app, null, new System.Globalization.CultureInfo("en-US")));
	        return version == null ? null : new Version(version);
	    }

	    public override void Dispose()
		{
			if (oDocument != null)
			{
				InteropUtils.ReleaseComObject(oDocument);
			}
		}
	}
}
