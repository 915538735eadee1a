/*
 * Generic failure outcome whose message embeds the application URL, read from ApplicationSettings,
 * as a link.
 */
using jalsaRen.Core.DataImporter.ImportResults.Base;
using jalsaRen.Core.Extensions;
using System;

namespace jalsaRen.Core.DataImporter.ImportResults
{
    public class UnknownReasonFailImportResult : InvalidImportResultBase
    {
        public UnknownReasonFailImportResult()
        {
        }

        public override string GetResultMessage()
        {
            // The URL serves as both the href target and the visible text, and this markup becomes
            // argument {0} of the resource format.
            var applicationUrl = "<href=\"" + ApplicationSettings.ApplicationUrl + "\">" + ApplicationSettings.ApplicationUrl + "</href>";
            var resultFormat = this.GetResourceString("Import_ImportFailedResultMessage");
            return String.Format(resultFormat, applicationUrl);
        }
    }
}
