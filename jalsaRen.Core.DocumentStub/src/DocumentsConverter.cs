/*
 * Converts a Word file to PDF in two stages. Word, driven through COM, opens the input and saves
 * it as a .docx copy. DevExpress's RichEditDocumentServer then loads that copy and exports it to
 * the output path. The finally block closes the document, quits Word and releases both COM objects
 * whether or not the conversion succeeded.
 */
using DevExpress.XtraPrinting;
using DevExpress.XtraRichEdit;
using Microsoft.Office.Interop.Word;
using System;
using System.IO;
using WdSaveFormat = Microsoft.Office.Interop.Word.WdSaveFormat;

namespace jalsaRen.Core.DocumentStub
{
    public class DocumentsConverter
    {
        public static void ConvertWordDocumentToPdf(string inputFilePath, string outputFilePath)
        {
            ApplicationClass app = null;
            Microsoft.Office.Interop.Word.Document doc = null;

            try
            {
                object missing = Type.Missing;
                // Each call starts its own Word instance, which is quit in the finally block.
                app = new ApplicationClass();
                Documents docs = app.Documents;

                object fileName = inputFilePath;

                // Open the source document.               
                doc = docs.Open(ref fileName, ref missing, ref missing, ref missing,
                                ref missing, ref missing, ref missing, ref missing,
                                ref missing, ref missing, ref missing, ref missing,
                                ref missing, ref missing, ref missing, ref missing);

                object format = WdSaveFormat.wdFormatXMLDocument;
                // The intermediate copy is named from the output path, so C:\Out\Report.pdf gives
                // C:\Out\Report.docx; the method does not delete this copy afterwards.
                object newFileName = outputFilePath.Replace(".pdf", ".docx");

                // Save the document in Word format
                doc.SaveAs(ref newFileName, ref format, ref missing, ref missing,
                           ref missing, ref missing, ref missing, ref missing,
                           ref missing, ref missing, ref missing, ref missing,
                           ref missing, ref missing, ref missing, ref missing);

                using (var server = new RichEditDocumentServer())
                {
                    // The copy is saved and loaded as OpenXml. A failed load is logged and
                    // thrown, so no PDF is written.
                    if (!server.LoadDocument((string)newFileName, DevExpress.XtraRichEdit.DocumentFormat.OpenXml))
                    {
                        string message = string.Format("Document could not be loaded and therefore converted to pdf. Document file path = '{0}'.", newFileName);
                        Logger.LogError(message);
                        throw new InvalidOperationException(message);
                    }

                    // FileMode.Create overwrites any existing file at the output path.
                    using (FileStream stream = new FileStream(outputFilePath, FileMode.Create))
                    {
                        // Uncompressed output with the highest JPEG quality trades file size for
                        // image quality.
                        PdfExportOptions options = new PdfExportOptions
                        {
                            Compressed = false,
                            ImageQuality = PdfJpegImageQuality.Highest
                        };

                        server.ExportToPdf(stream, options);
                    }
                }
            }
            finally
            {
                // Close the Word document
                if (doc != null)
                {
                    object missing = Type.Missing;
                    object missing1 = Type.Missing;
                    ((_Document)doc).Close(ref missing, ref missing1, ref missing);
                }

                InteropUtils.FinalReleaseComObject(doc);

                // Word is quit only after the document is closed and released; without Quit the
                // automation instance started above would stay running.
                if (app != null)
                {
                    object missing = Type.Missing;
                    object missing1 = Type.Missing;
                    app.Quit(ref missing, ref missing1, ref missing);
                }

                InteropUtils.FinalReleaseComObject(app);
            }
        }
    }
}
