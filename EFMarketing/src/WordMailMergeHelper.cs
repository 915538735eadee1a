/*
 * Helps run a Word mail merge. It builds the data source query in the SQL dialect the running Word
 * version expects, and it maps Word's standard merge fields to column positions in that data
 * source.
 */
using System;
using System.Collections.Generic;

using Microsoft.Office.Interop.Word;

namespace EFMarketing
{
	internal static partial class WordMailMergeHelper
	{
		/// <summary>
		/// Holds Word Application instances by string key. Because the field is static, they are
		/// shared by all calls in the process.
		/// </summary>
		private static readonly Dictionary<string, Application> _wordApplications = new();

		private static string CreateSqlStatement(string tableName, Application wrdApp)
		{
			// When Word reports version 11.0, names are left unquoted. Every other version gets
			// backtick-quoted table and column names.
			if (wrdApp.Application.Version == "11.0")
			{
				return string.Format("SELECT * FROM {0} ORDER BY Contact, Company", 
					tableName);
			}

			return string.Format("SELECT * FROM `{0}` ORDER BY `Contact` , `Company`", 
				tableName);
		}

		/// <summary>
		/// The indexes are positions in the data source, which is selected with SELECT *, so they
		/// depend on the table's column order. Positions 5, 8 and 9 are left unmapped.
		/// </summary>
		private static void WordMapData(_Document wrdDoc)
		{
			MappedDataFields mappedDataFields = wrdDoc.MailMerge.DataSource.MappedDataFields;
			mappedDataFields[WdMappedDataFields.wdMappedUniqueIdentifier].DataFieldIndex = 1;
			mappedDataFields[WdMappedDataFields.wdMappedCompany].DataFieldIndex = 2;
			mappedDataFields[WdMappedDataFields.wdMappedEmailAddress].DataFieldIndex = 3;
			mappedDataFields[WdMappedDataFields.wdMappedBusinessPhone].DataFieldIndex = 4;
			mappedDataFields[WdMappedDataFields.wdMappedFirstName].DataFieldIndex = 6;
			mappedDataFields[WdMappedDataFields.wdMappedLastName].DataFieldIndex = 7;
			mappedDataFields[WdMappedDataFields.wdMappedCity].DataFieldIndex = 10;		
		}
	}
}
