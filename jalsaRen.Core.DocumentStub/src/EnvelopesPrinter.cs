/*
 * Builds a Word mail-merge document, through COM, for printing address labels or envelopes from a
 * data file written beforehand. PrintItems creates the merge document and asks the user to confirm
 * label or envelope options. It then attaches the data file, inserts an address block mapped to
 * fixed column positions, and applies font settings from GlobalSettingsManager. Two specific COM
 * error codes are absorbed and any other COM error is rethrown. The finally block releases every
 * COM object held.
 */
using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Printing;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Resources;
using Microsoft.Office.Interop.Word;

namespace jalsaRen.Core.DocumentStub
{
	public static class EnvelopesPrinter
	{
		public static void PrintItems(IItemStore itemStore, string type, string tempDataFilePath, string tableName)
		{
			// type must be exactly "labels" or "envelopes", compared case-sensitively; null and
			// any other value are rejected before Word is started.
			if (type == null)
			{
				throw new ArgumentNullException("type");
			}
			if (!type.Equals("labels") && !type.Equals("envelopes"))
			{
				throw new ArgumentOutOfRangeException("type");
			}
			// Declared outside the try so the finally block can release whichever objects were
			// created before a failure; the rest stay null.
			Application wordApplication = null;
			Document doc = null;
			Document oDoc = null;
			try
			{
				object missing = Missing.Value;
				object objFalse = false;
				object objTrue = true;
				wordApplication = new ApplicationClass();
				object startDocument = WdDocumentType.wdTypeDocument;
				oDoc = wordApplication.Documents.Add(ref missing, ref missing, ref startDocument, ref objFalse);
				oDoc.ActiveWindow.Activate();
			    try
			    {
			        // The first attempt uses Word's default label settings; if it throws, the call
			        // is repeated with a fixed product code chosen by type.
			        doc = wordApplication.MailingLabel.CreateNewDocument(ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing);
			    }
			    catch (Exception)
			    {
					object productCode = type.Equals("labels") ? "C2160" : "C4";
					doc = wordApplication.MailingLabel.CreateNewDocument(ref productCode, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing);
			    }
			    oDoc.Close(ref objFalse, ref missing, ref missing);
				doc.ActiveWindow.Activate();
				doc.ActiveWindow.Visible = true;
				doc.ActiveWindow.SetFocus();
				APIWrapper.ShowWindow(APIWrapper.GetWordMainWindowHandle(doc.Application.Caption));

			    // Reopens the options dialog until it completes: the one recognised COM error code
			    // shows a message and loops again, and any other COM error is rethrown, so there
			    // is no retry limit.
			    for (; ; )
			    {
			        try
			        {
						if (type.Equals("labels"))
						{
							doc.MailMerge.MainDocumentType = WdMailMergeMainDocType.wdMailingLabels;
							doc.Application.MailingLabel.LabelOptions();
						}
						else
						{
							doc.MailMerge.MainDocumentType = WdMailMergeMainDocType.wdEnvelopes;
							doc.Envelope.Options();
						}
						break;
					}
			        catch (COMException ex)
			        {
			            if (ex.ErrorCode == -2146822725)
			            {
			                MessageBoxHelper.Inform(StaticCachedResourceStringManager.GetResourceString(typeof(OutlookFormPrintManager).Assembly, "PRINTING_WRONG_LABELTYPE"));
			                continue;
			            }

			            throw;
			        }
			    }

                // The query sorts by LastName then CompanyName, so the data file must have columns
                // with those names. Only version "11.0" gets unquoted names; every other version
                // gets backtick-quoted ones.
                object mergeSubType = WdMergeSubType.wdMergeSubTypeAccess;
				object openFormat = WdOpenFormat.wdOpenFormatAuto;
				object table = "TABLE " + tableName;
				object query;
				if (wordApplication.Application.Version == "11.0" /* MS Office 2003 */)
				{
				    query = "SELECT * FROM " + tableName + " ORDER BY LastName, CompanyName";
				}
				else
				{
				    query = "SELECT * FROM `" + tableName + "` ORDER BY `LastName` , `CompanyName`";
				}

			    // Arguments are positional in Word's OpenDataSource order; shifting one moves a
			    // flag or the query into a different parameter.
			    doc.MailMerge.OpenDataSource(tempDataFilePath,
					openFormat, objFalse, objTrue, objTrue, objFalse, missing, missing,
					objFalse, missing, missing, table, query,
					missing, missing, mergeSubType
				);

				object fieldType = WdFieldType.wdFieldAddressBlock;
				object fieldArgs = "\\f \"<<_TITLE0_ >><<_FIRST0_>><< _MIDDLE0_>><< _LAST0_>><< _SUFFIX0_>>\r<<_COMPANY_\r>><<_STREET1_\r>><<_STREET2_\r>><<_POSTAL_  >><<_CITY_>><<\r_COUNTRY_>>\" \\l 1029 \\c 0 \\e";
				// Labels take the address block at the selection. Envelopes take it in the first
				// frame only when exactly one frame exists (Frames is 1-based), otherwise also at
				// the selection.
				InteropUtils.ReleaseComObject(doc.Fields.Add(type.Equals("labels") ? doc.ActiveWindow.Selection.Range :
					doc.Frames.Count == 1 ? doc.Frames[1].Range :
					doc.ActiveWindow.Selection.Range, ref fieldType, ref fieldArgs, ref missing));

				// Binds address parts to fixed 1-based columns of the data source, e.g. column 5
				// supplies the last name, and column 1 is unmapped; the data file's column order
				// must match these numbers.
				MappedDataFields dataFields = doc.MailMerge.DataSource.MappedDataFields;
				dataFields[WdMappedDataFields.wdCourtesyTitle].DataFieldIndex = 2;
				dataFields[WdMappedDataFields.wdFirstName].DataFieldIndex = 3;
				dataFields[WdMappedDataFields.wdMiddleName].DataFieldIndex = 4;
				dataFields[WdMappedDataFields.wdLastName].DataFieldIndex = 5;
				dataFields[WdMappedDataFields.wdSuffix].DataFieldIndex = 6;
				dataFields[WdMappedDataFields.wdCompany].DataFieldIndex = 7;
				dataFields[WdMappedDataFields.wdAddress1].DataFieldIndex = 8;
				dataFields[WdMappedDataFields.wdPostalCode].DataFieldIndex = 9;
				dataFields[WdMappedDataFields.wdCity].DataFieldIndex = 10;
				dataFields[WdMappedDataFields.wdCountryRegion].DataFieldIndex = 11;
				InteropUtils.ReleaseComObject(dataFields);

				GlobalSettingsManager globalSettingsManager = new GlobalSettingsManager(itemStore, null);
				if (type.Equals("labels"))
				{
					SetLabelsFontProperties(doc, globalSettingsManager);
				}
				else
				{
					SetEnvelopesFontProperties(doc, globalSettingsManager);
				}

				if (type.Equals("labels"))
				{
					InteropUtils.ReleaseComObject(wordApplication.WordBasic.GetType().InvokeMember("MailMergePropagateLabel",
										   BindingFlags.InvokeMethod,
										   null, wordApplication.WordBasic, null, new CultureInfo("en-US")));
				}

				doc.MailMerge.ViewMailMergeFieldCodes = (int)WdConstants.wdToggle;
			}
			catch (COMException ex)
			{
				// One code is ignored silently and another shows the no-Word message; other codes
				// propagate after the finally block runs.
				switch (ex.ErrorCode)
				{
					case -2147418111:
						break;
					case -2147221164:
						MessageBoxHelper.Inform(StaticCachedResourceStringManager.GetResourceString(typeof(OutlookFormPrintManager).Assembly, "PRINTING_NO_WORD"));
						break;
					default:
						throw;
				}
			}
			finally
			{
				InteropUtils.ReleaseComObject(oDoc);
				InteropUtils.ReleaseComObject(doc);
				InteropUtils.ReleaseComObject(wordApplication);
			}
		}

		/// <summary>
		/// An empty name or a size below 1 leaves that property unchanged; any failure is logged
		/// and shown as a warning instead of aborting.
		/// </summary>
		private static void SetEnvelopesFontProperties(Document wordDocument, GlobalSettingsManager globalSettingsManager)
		{
			string envelopeFontName = globalSettingsManager.PrintEnvelopeFontName;
			decimal envelopeFontSize = globalSettingsManager.PrintEnvelopeFontSize;
			try
			{
				if (!string.IsNullOrEmpty(envelopeFontName))
				{
					wordDocument.Envelope.Address.Font.Name = envelopeFontName;
				}
				if (envelopeFontSize >= 1)
				{
					wordDocument.Envelope.Address.Font.Size = Convert.ToSingle(envelopeFontSize);
				}
			}
			catch (Exception ex)
			{
				Logger.LogError("Envelope font properties could not be set.", ex);
				MessageBoxHelper.Warn(StaticCachedResourceStringManager.GetResourceString(typeof(EnvelopesPrinter).Assembly, "EnvelopeCouldNotBeCreatedProperly"));
			}
		}
		/// <summary>
		/// Skips only when the name is null and the size is below 1; otherwise the whole document
		/// is selected so the font reaches every label. Exceptions here are not caught.
		/// </summary>
		private static void SetLabelsFontProperties(Document wordDocument, GlobalSettingsManager globalSettingsManager)
		{
			string labelFontName = globalSettingsManager.PrintLabelFontName;
			decimal labelFontSize = globalSettingsManager.PrintLabelFontSize;
			if (labelFontName == null && labelFontSize < 1)
			{
				return;
			}
			wordDocument.Select();
			if (!string.IsNullOrEmpty(labelFontName))
			{
				wordDocument.Application.Selection.Font.Name = labelFontName;
			}
			if (labelFontSize >= 1)
			{
				wordDocument.Application.Selection.Font.Size = Convert.ToSingle(labelFontSize);
			}
		}

		/// <summary>
		/// Overwrites tempDataFilePath as UTF-16 text: a header of column names joined by ';', then
		/// one line per row with each value quoted, e.g. "Smith";"Berlin". At least one column is
		/// expected, since the last one is read at Count - 1.
		/// </summary>
		private static void ExportDataIntoCsvFile(DataTable items, string tempDataFilePath)
		{
			using (StreamWriter sw = new StreamWriter(tempDataFilePath, false, System.Text.Encoding.Unicode))
			{
				// write column names
				int iColCount = items.Columns.Count;
				for (int i = 0; i < iColCount - 1; i++)
				{
					sw.Write(items.Columns[i].ColumnName);
					sw.Write(";");
				}
				//Now write last column name in the row without any separator in end
				sw.Write(items.Columns[iColCount - 1].ColumnName);
				//Write new line separator, which would be the first character of the new row
				sw.Write(Environment.NewLine);
				//Write all rows and columns of the specified DataTable
				for (int j = 0; j < items.Rows.Count; j++)
				{
					DataRow row = items.Rows[j];
					//Write all column data except the last one followed by the separator
					for (int i = 0; i < iColCount - 1; i++)
					{
						sw.Write("\"" + row[i] + "\"");
						sw.Write(";");
					}
					//Now write the last column followed by new line character. This character will be the first
					//character of the next row
					sw.Write("\"" + row[iColCount - 1] + "\"");
					//Write new line separator
					sw.Write(Environment.NewLine);
				}
				sw.Flush();
				sw.Close();
			}
		}
	}
}
