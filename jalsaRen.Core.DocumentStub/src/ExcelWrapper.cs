/*
 * Adapts an Excel workbook to the ItemWrapper contract by reading and invoking workbook members
 * late-bound through Library.InvokeExcelMember. The file name it reports after any save comes from
 * the workbook's FullName. Dispose releases the workbook.
 */
using System;
using System.IO;
using System.Reflection;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.OutlookAccess;
using jalsaRen.Core.Resources;
using Microsoft.Office.Interop.Excel;

namespace jalsaRen.Core.DocumentStub
{
	public class ExcelWrapper : ItemWrapper
	{
		readonly Workbook oWorkbook;
		public ExcelWrapper(object oWorkbook)
		{
			this.oWorkbook = (Workbook)oWorkbook;
		}
		
		public object InvokeWorkbookMember(string name, BindingFlags bindingFlags)
		{
			return Library.InvokeExcelMember(oWorkbook, name, bindingFlags);
		}

		/// <summary>
		/// Saves in place and returns the full path reported afterwards.
		/// </summary>
		public override string SaveFile()
		{
			InvokeWorkbookMember("Save", BindingFlags.Public | BindingFlags.InvokeMethod);
			return GetFileName();
		}
		
		public override string GetPath()
		{
			return InvokeWorkbookMember("Path", BindingFlags.GetProperty) as string;
		}

		public override bool IsSaved()
		{
			return (bool)InvokeWorkbookMember("Saved", BindingFlags.GetProperty);
		}

		/// <summary>
		/// Prefers the extension already in FullName; an unsaved workbook such as "Book1" falls
		/// back on the Excel major version, e.g. "11.0" gives xls and "16.0" gives xlsx.
		/// </summary>
		public override string GetExtension()
		{
			string fileName = GetFileName();
			if (Path.HasExtension(fileName))
			{
				return Path.GetExtension(fileName).TrimStart('.');
			}
			
			if(new Version(GetExcelVersion()).Major < 12)
			{
				return "xls";
			}
			
			return "xlsx";
		}
		
		public override string GetFileName()
		{
			return InvokeWorkbookMember("FullName", BindingFlags.GetProperty) as string;
		}
		
		public override string GetDocumentName()
		{
			return InvokeWorkbookMember("Name", BindingFlags.GetProperty) as string;
		}

		/// <summary>
		/// Ensures the target directory exists before saving. A null version or one starting with
		/// "9." shows an error and returns null without saving.
		/// </summary>
		public override string SaveFileAs(string fileName)
		{
			object missing = Missing.Value;
			FileSystem.CreateDirectoryForFile(fileName);

			Microsoft.Office.Interop.Excel.Application app = oWorkbook.Application;
			object version = app.GetType().InvokeMember("Version",
								BindingFlags.GetProperty, null, app, null, new System.Globalization.CultureInfo("en-US"));

			if (version == null || version.ToString().StartsWith("9."))
			{
				MessageBoxHelper.Error(StaticCachedResourceStringManager.GetResourceString(GetType().Assembly, "NOT_SUPPORTED_EXCEL"));
				return null;
			}
			
			// Twelve positional SaveAs arguments: the file name, five defaults, the xlNoChange
			// access mode, then five more defaults.
			object[] oParams = {fileName,
								missing, missing, missing, missing, missing,
								XlSaveAsAccessMode.xlNoChange,
								missing, missing, missing, missing, missing};
			
			oWorkbook.GetType().InvokeMember("SaveAs",
							BindingFlags.Public | BindingFlags.InvokeMethod,
							null, oWorkbook, oParams, new System.Globalization.CultureInfo("en-US"));

			return InvokeWorkbookMember("FullName", BindingFlags.GetProperty) as string;
		}

		public override void Dispose()
		{
			if (oWorkbook != null)
			{
				InteropUtils.ReleaseComObject(oWorkbook);
			}
		}

		private string GetExcelVersion()
		{
			return Library.InvokeExcelMember(oWorkbook.Application, "Version", BindingFlags.GetProperty) as string;
		}
	}
}
