/*
 * Prints Outlook-style forms and prints address labels or envelopes. Single forms or lists of
 * forms become DevExpress print documents, which are then shown in a preview or sent to a print
 * dialog. For labels and envelopes, PrintItems copies an empty Access database from an embedded
 * resource to a temporary file and imports the DataSet into it. It then has Word build a label or
 * envelope document that uses that file as its mail merge source, and merges to the printer once
 * the user confirms Word's print dialog. COM references are released through the nested
 * InteropUtils helper.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Microsoft.Office.Interop.Word;

using jalsaRen.Core;
using jalsaRen.Core.GUI;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.Exceptions;
using jalsaRen.Core.AccessDataInterface;
using jalsaRen.Core.DataInterface;
using jalsaRen.Core.Interfaces;

using DevExpress.XtraPrinting;
using System.Reflection;
using System.IO;
using System.Text;
using System.Globalization;
using ILocalItemStore = jalsaRen.Core.Interfaces.ILocalItemStore;

namespace jalsaRen.StandardEdition.Printing
{

    /// <summary>
    /// Because it derives from MarshalByRefObject, callers in another application domain reach an
    /// instance through a proxy rather than a copy.
    /// </summary>
    public class OutlookFormPrintManager : MarshalByRefObject,
		jalsaRen.Core.Interfaces.IPrintInterface
	{
        public OutlookFormPrintManager(){}

        #region IPrintInterface Members

        /// <summary>
        /// Always throws, so items can only be printed through the form or DataSet methods.
        /// </summary>
        public bool PrintItem(OutlookItem diItem, bool preview)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Returns false without printing for a null form or one that is not an OutlookForm; any
        /// failure while building or printing is wrapped with the inner exception kept.
        /// </summary>
        public bool PrintForm(Form form, bool preview)
        {
            if (form == null) return false;

            if (!(form is OutlookForm)) return false;
            
            try
            {
                OutlookFormLink fl = new OutlookFormLink(form as OutlookForm);
                // The document must be generated before either dialog is opened, so the link has
                // pages to show.
                fl.CreateDocument(new PrintingSystem());

                if (preview)
                {
                    fl.ShowPreviewDialog();
                }
                else
                {
                    // True is returned once this call comes back without an exception; its own
                    // result is not inspected.
                    fl.PrintDlg();
                }
            }
            catch (Exception e)
            {
                throw new Exception("PrintingLibrary: can't print.", e);
            }

            return true;
        }

        /// <summary>
        /// Prints list of forms.
        /// </summary>
        /// <param name="forms">List of forms to be printed. All forms must be instances of jalsaRen.Core.GUI.Forms.OutlookForm.</param>
        /// <param name="eachFormOnNewPage">Indicates if each form should be printed on new page starting from the new one</param>
        /// <param name="preview">Indicates if only preview must be shown instead of actual printing</param>
        /// <returns>True, if document was printed or preview was shown. False - in other cases.</returns>
        public bool PrintForms(IList<Form> forms, bool eachFormOnNewPage, bool preview)
        {
            // A null or empty list returns false; a single non-OutlookForm throws
            // ArgumentException before anything prints, and it is raised outside the try, so it is
            // not wrapped.
            if (forms == null || forms.Count < 1) return false;
            foreach (Form form in forms)
            {
                if (!(form is OutlookForm))
                    throw new System.ArgumentException("Collection should contain only OutlookForms", "forms");
            }

            try
            {
                // All forms go into one document; eachFormOnNewPage is passed to the link
                // unchanged.
                OutlookFormListLink fl = new OutlookFormListLink(forms, eachFormOnNewPage);
                fl.CreateDocument(new PrintingSystem());

                if (preview)
                {
                    fl.ShowPreviewDialog();
                }
                else
                {
                    fl.PrintDlg();
                }
            }
            catch (Exception e)
            {
                throw new jalsaRenGeneralException("PrintingLibrary: can't print.", e);
            }

            return true;
        }

        /// <summary>
        /// The type must be exactly "labels" or "envelopes" (a case-sensitive comparison); a bad
        /// type throws to the caller, but failures inside the try are reported to the user and not
        /// rethrown.
        /// </summary>
        public void PrintItems(string type, DataSet items)
        {
            if (type == null)
                throw new ArgumentNullException("type");

            if (!type.Equals("labels") && !type.Equals("envelopes"))
                throw new ArgumentOutOfRangeException("type");

            // Word interop parameters are ref object, so Missing and the two booleans are boxed
            // once and reused by reference.
            object missing = Missing.Value;
            object numFalse = false;
            object numTrue = true;

            // Create the Word application we'll be opening the document in
            Microsoft.Office.Interop.Word.Application application = null;
            // Create the Word document we'll then merge our data with
            Document document = null;

            string tempMdbFilePath = null;

            try
            {
                tempMdbFilePath = PrepareEmptyMdb();
                
                // The store is disposed before Word opens the same file as its data source.
                ILocalItemStore store = new AccessItemStore(tempMdbFilePath);
                store.ImportData(items);
                store.Dispose();

                application = new Microsoft.Office.Interop.Word.ApplicationClass();
                object documentType = Microsoft.Office.Interop.Word.WdDocumentType.wdTypeDocument;
                // A blank document is opened and activated while the label document is created,
                // then closed without saving at the next close call below.
                Document doc = application.Documents.Add(ref missing, ref missing, ref documentType, ref numFalse);
                doc.ActiveWindow.Activate();
                try
                {
                    // The default label is tried first; only if that throws is a fixed label name,
                    // chosen by type, passed instead.
                    document = application.MailingLabel.CreateNewDocument(ref missing, ref missing, ref missing, ref missing,
                       ref missing, ref missing, ref missing);
                }
                catch (Exception e)
                {
                    e.ToString(); //make warning warning gone.
                    object labelName = "";
                    if (type.Equals("labels"))
                        labelName = "C2160";
                    else
                        labelName = "C4";

                    document = application.MailingLabel.CreateNewDocument(ref labelName, ref missing, ref missing,
                       ref missing, ref missing, ref missing, ref missing);
                }
                doc.Close(ref numFalse, ref missing, ref missing);
                InteropUtils.ReleaseComObject(doc);
                doc = null;

                document.ActiveWindow.Activate();

                // set mail merge options
                document.ActiveWindow.Visible = true;
                document.ActiveWindow.SetFocus();

                // Repeats the options dialog until it completes. For a COMException with this one
                // error code, a message is shown and the dialog opens again. Any other
                // COMException goes to the outer catch.
                while (true)
                {
                    try
                    {
                        if (type.Equals("labels"))
                        {
                            document.MailMerge.MainDocumentType = WdMailMergeMainDocType.wdMailingLabels;
                            document.Application.MailingLabel.LabelOptions();
                        }
                        else
                        {
                            document.MailMerge.MainDocumentType = WdMailMergeMainDocType.wdEnvelopes;
                            document.Envelope.Options();
                        }
                        break;
                    }
                    catch (COMException exc)
                    {
                        if (exc.ErrorCode == -2146822725)
                        {
                            jalsaRen.Core.GUI.MessageBox.Show("PRINTING_WRONG_LABELTYPE");
                            continue;
                        }
                        else
                            throw;
                    }
                }

                object mergeTest = WdMergeSubType.wdMergeSubTypeAccess;
                object format = WdOpenFormat.wdOpenFormatAuto;

                // The connection string opens the temporary file read-only through the Jet OLE DB
                // provider.
                string strProv = "Microsoft.Jet.OLEDB.4.0";
                // Open the MDB file
                object strCon = @"Provider=" + strProv + ";User ID=Admin;Data Source=" + tempMdbFilePath + ";Mode=Read";
                // Reads every row of the imported table named DataTable, sorted by LastName and
                // then CompanyName, so merged pages print in that order.
                object strSQL = @"SELECT * FROM `DataTable` ORDER BY `LastName` , `CompanyName`";

                // Positional arguments: Name, Format, ConfirmConversions false, ReadOnly false,
                // LinkToSource true, AddToRecentFiles false, two passwords skipped, Revert false,
                // two write passwords skipped, Connection, SQLStatement, SQLStatement1 and
                // OpenExclusive skipped, SubType Access.
                document.MailMerge.OpenDataSource(tempMdbFilePath, ref format, ref numFalse, ref numFalse, ref numTrue, ref numFalse, ref missing, ref missing, ref numFalse, ref missing, ref missing, ref strCon, ref strSQL, ref missing, ref missing, ref mergeTest);
                // Add an address block field
                object fieldType = WdFieldType.wdFieldAddressBlock;
                // The \f switch holds the layout of the address block; its placeholders take their
                // values from the field mappings set below.
                object fieldText = "\\f \"<<_TITLE0_ >><<_FIRST0_>><< _MIDDLE0_>><< _LAST0_>><< _SUFFIX0_>>\r<<_COMPANY_\r>><<_STREET1_\r>><<_STREET2_\r>><<_POSTAL_  >><<_CITY_>><<\r_COUNTRY_>>\" \\l 1029 \\c 0 \\e";

                // Labels get the field at the current selection. Envelopes get it inside the frame
                // when the document has exactly one (Word's Frames collection is 1-based), and at
                // the selection otherwise.
                Field field1 = document.Fields.Add(type.Equals("labels") ? document.ActiveWindow.Selection.Range :
                    (document.Frames.Count == 1 ? document.Frames[1].Range : document.ActiveWindow.Selection.Range),  
                    ref fieldType, ref fieldText, ref missing);

                InteropUtils.ReleaseComObject(field1);

                // Map "from" mail merge fields ids to "to" Access table column indexes
                MappedDataFields mdf = document.MailMerge.DataSource.MappedDataFields;
                // DataFieldIndex is the 1-based column position in the merge source, so the
                // table's first column is left unmapped and columns 2 through 11 fill title,
                // names, suffix, company, address, postal code, city and country, in that order.
                mdf[WdMappedDataFields.wdCourtesyTitle].DataFieldIndex = 2;
                mdf[WdMappedDataFields.wdFirstName].DataFieldIndex = 3;
                mdf[WdMappedDataFields.wdMiddleName].DataFieldIndex = 4;
                mdf[WdMappedDataFields.wdLastName].DataFieldIndex = 5;
                mdf[WdMappedDataFields.wdSuffix].DataFieldIndex = 6;
                mdf[WdMappedDataFields.wdCompany].DataFieldIndex = 7;
                mdf[WdMappedDataFields.wdAddress1].DataFieldIndex = 8;
                mdf[WdMappedDataFields.wdPostalCode].DataFieldIndex = 9;
                mdf[WdMappedDataFields.wdCity].DataFieldIndex = 10;
                mdf[WdMappedDataFields.wdCountryRegion].DataFieldIndex = 11;
                InteropUtils.ReleaseComObject(mdf);
                mdf = null;

                
                // Font settings use "null" and "-1" as absent-value defaults, so a missing setting
                // leaves the font unchanged. Any exception in this block is swallowed and printing
                // continues.
                try
                {
                    if (type.Equals("labels"))
                    {
                        string strFontName = jalsaRen.Core.PluginManager.GlobalSettingsInterface.GetSetting("PrintLabelFontName", "null").ToString();
                        // float.Parse uses the current culture. For example, if the stored size
                        // does not parse, the exception comes here, before the name is applied, so
                        // neither font property changes.
                        float strFontSize = float.Parse(jalsaRen.Core.PluginManager.GlobalSettingsInterface.GetSetting("PrintLabelFontSize", "-1").ToString());

                        if (strFontName != "null")
                            document.Envelope.Address.Font.Name = strFontName;

                        if (strFontSize != -1)
                            document.Envelope.Address.Font.Size = strFontSize;
                    }
                    else
                    {
                        string strFontName = jalsaRen.Core.PluginManager.GlobalSettingsInterface.GetSetting("PrintEnvelopeFontName", "null").ToString();
                        float strFontSize = float.Parse(jalsaRen.Core.PluginManager.GlobalSettingsInterface.GetSetting("PrintEnvelopeFontSize", "-1").ToString());

                        // The envelope branch sets the same Envelope.Address font as the label
                        // branch; only the setting keys differ.
                        if (strFontName != "null")
                            document.Envelope.Address.Font.Name = strFontName;

                        if (strFontSize != -1)
                            document.Envelope.Address.Font.Size = strFontSize;
                    }
                }
                catch (Exception ex)
                {
                    ex.ToString(); // To get file without warnings.
                }

                // Propagate label.
                if (type.Equals("labels"))
                {
                    // WordBasic is reached as an untyped object, so MailMergePropagateLabel is
                    // invoked late-bound through reflection with an en-US culture; it copies the
                    // first label's contents to the other labels.
                    object objResult = application.WordBasic.GetType().InvokeMember(
                            "MailMergePropagateLabel",
                            BindingFlags.InvokeMethod,
                            null,
                            application.WordBasic,
                            null, new CultureInfo("en-US"));
                    InteropUtils.ReleaseComObject(objResult);
                }
                // Toggle view field codes/values.
                document.MailMerge.ViewMailMergeFieldCodes = 9999998;
                // Show print dialog.
                Dialog dialog = application.Dialogs[WdWordDialog.wdDialogFilePrint];
                // Display returns -1 when the user confirms the dialog; only then is the merge
                // run, so a cancel prints nothing.
                if (dialog.Display(ref missing) == -1)
                {
                    document.MailMerge.Destination = WdMailMergeDestination.wdSendToPrinter;
                    document.MailMerge.SuppressBlankLines = true;
                    document.MailMerge.DataSource.FirstRecord = 1;
                    // The record range runs from the first record to Word's default last record,
                    // so every imported row is merged.
                    document.MailMerge.DataSource.LastRecord = (int)WdMailMergeDefaultRecord.wdDefaultLastRecord;
                    
                    // Execute is called with Pause set to false.
                    document.MailMerge.Execute(ref numFalse);
                }

                // Document and application are released only on this path, after the merge has
                // run.
                InteropUtils.ReleaseComObject(document);
                InteropUtils.ReleaseComObject(application);
            }
            catch (Exception exc)
            {
                // The COMException carrying this code is shown as the PRINTING_NO_WORD message;
                // all other failures go to the error form.
                if (exc is COMException)
                {
                    COMException e = (COMException)exc;
                    if (e.ErrorCode == -2147221164)
                    {
                        jalsaRen.Core.GUI.MessageBox.Show("PRINTING_NO_WORD");
                    }
                    else
                    {
                        ErrorForm.DumpException(null, "Failed to print!", exc);
                    }
                }
                else
                {
                    ErrorForm.DumpException(null, "Failed to print!", exc);
                }
            }
        }

        /// <summary>
        /// Copies the empty Access database template into a new temporary file for the mail merge data.
        /// </summary>
        /// <returns>Path to the created temporary database file.</returns>
        private string PrepareEmptyMdb()
        {
            #region установка волшебной пыли
            // Estimate a path to temporary file - set data path
            // Generate temp path for output files
            string tempPath = Environment.GetEnvironmentVariable("TEMP", EnvironmentVariableTarget.User); // Check the TEMP - user environment variable.
            // Uses the user-scope TEMP variable when it names an existing folder; otherwise it
            // falls back to the application's upload path and creates that folder if needed.
            if (tempPath == null || !Directory.Exists(tempPath))
            {
                tempPath = ApplicationSettings.UploadPath;
                if (!Directory.Exists(tempPath))
                {
                    Directory.CreateDirectory(tempPath);
                }
            }
            //Copy empty DB from our assembly here
            Stream empty = Assembly.GetAssembly(typeof(jalsaRen.Core.AccessDataInterface.AccessItemStore)).GetManifestResourceStream("jalsaRen.Core.AccessDataInterface.empty.mdb");
            // The name is the first eight characters of a new GUID's default text form plus
            // ".mdb", which are the hex digits before its first hyphen, e.g. "3f2a9c1b.mdb".
            string tmpfile = Path.Combine(tempPath, Guid.NewGuid().ToString().Substring(0, 8)
                + ".mdb");
            FileStream outstream = File.Create(tmpfile);
            try
            {
                // Copies byte by byte until ReadByte returns -1 at the end of the resource stream.
                int b = empty.ReadByte();
                while (b != -1)
                {
                    outstream.WriteByte((byte)b);
                    b = empty.ReadByte();
                }
                outstream.Close();
            }
            finally
            {
                // Make sure the temp file is closed.
                if (outstream != null)
                    outstream.Dispose();
            }
            #endregion
            return tmpfile;
        }

        /// <summary>
        /// Writes a header of column names separated by semicolons, then one line per row with each
        /// value in double quotes. For columns A and B and a row holding 1 and x, it writes A;B and
        /// then "1";"x". The file is overwritten and written as UTF-16 (Encoding.Unicode).
        /// </summary>
        private void ExportDataIntoCsvFile(DataTable items, string tempDataFilePath)
        {
            using (StreamWriter sw = new StreamWriter(tempDataFilePath,false,Encoding.Unicode))
            {
                int columnCount = items.Columns.Count;
                // The last column is written outside the loop so no trailing semicolon is written
                // on the line.
                for (int c = 0; c < columnCount-1; c++)
                {
                    sw.Write(items.Columns[c].ColumnName);
                    sw.Write(";");
                }
                sw.Write(items.Columns[columnCount-1].ColumnName);
                sw.Write(Environment.NewLine);
                for (int i = 0; i < items.Rows.Count; i++)
                {
                    DataRow row = items.Rows[i];
                    for (int c = 0; c < columnCount-1; c++)
                    {
                        sw.Write("\"" + row[c].ToString() + "\"");
                        sw.Write(";");
                    }
                    sw.Write("\"" + row[columnCount-1].ToString() + "\"");
                    sw.Write(Environment.NewLine);
                }
                sw.Flush();
                sw.Close();
            }
            
        }
		#endregion

        public static class InteropUtils
        {
            /// <summary>
            /// Null is ignored. Otherwise ReleaseComObject is called until the runtime wrapper's
            /// count reaches zero, dropping every reference it holds. Clearing the parameter does
            /// not clear the caller's variable, which is why callers set their own variables to
            /// null.
            /// </summary>
            public static void ReleaseComObject(object com)
            {
                if (com == null)
                    return;

                do { } while (Marshal.ReleaseComObject(com) > 0);
                com = null;
            }
        }
    }
}
