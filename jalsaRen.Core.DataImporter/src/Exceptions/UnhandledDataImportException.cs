/*
 * Builds one message from three parts: a fixed prefix, the failure reason of the repeated attempt
 * when that attempt failed, and the field, folder, new value and spreadsheet value of the original
 * failed result. For example, a repeated result that is not an ImportProcessFailedResultBase adds
 * no reason. The message is then the prefix followed by FieldName = 'X', FolderName = 'Y',
 * NewValue = '', ExcelValue = ''.
 */
using System;
using System.Linq;
using System.Text;

using jalsaRen.Core.DataImporter.ImportItemResults;
using jalsaRen.Core.DataImporter.Interfaces;

namespace jalsaRen.Core.DataImporter.Exceptions
{
    internal class UnhandledDataImportException : Exception
    {
        private const string message = "Data import from excel file finished with unhandled error.";

        public UnhandledDataImportException(
            ImportProcessFailedResultBase originalImportResult,
            IImportItemProcessorResult repeatedImportResult)
            : base(GetMessage(originalImportResult, repeatedImportResult))
        {
        }

        private static string GetMessage(
            ImportProcessFailedResultBase originalImportResult,
            IImportItemProcessorResult repeatedImportResult)
        {
            var messageBuilder = new StringBuilder(UnhandledDataImportException.message);
            // Any other result type, including null, skips the reason part.
            var failedImportResult = repeatedImportResult as ImportProcessFailedResultBase;
            if (failedImportResult != null)
            {
                messageBuilder.AppendFormat(" Reason: {0}, ", failedImportResult.ErrorDescription);
            }

            messageBuilder.Append(
                "FieldName = '" + originalImportResult.FieldDefinition.InternalName + "', FolderName = '"
                + originalImportResult.ProcessedItem.FolderName + "', "
                + $"NewValue = '{originalImportResult.NewValue}', " + "ExcelValue = '"
                + originalImportResult.OriginalExcelValue + "'");
            return messageBuilder.ToString();
        }
    }
}
