/*
 * Builds a plain-text summary of the journal entries related to an item. It asks RelationsManager
 * for related Journal rows, passing a "System = 0" filter and an "[EventStart] DESC" sort. It then
 * writes one block per row: a bullet, the event date, the FileAs text, then in parentheses the
 * type, creation time and author, with the note text on the following line.
 */
using System;
using System.Data;
using System.Globalization;
using System.Text;
using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.OutlookAccess
{
    public class OutlookItemNoteGenerator
    {
        public static string GetRelatedJournalsInNote(ILocalItemStore itemStore, Guid itemGuid)
        {
            StringBuilder strTemp = new StringBuilder();
            EnumerationsManager enumManager = new EnumerationsManager(itemStore, true, null);
            Data.RelationsManager relationsManager = new Data.RelationsManager(itemStore);
            DataSet journalDataSet = relationsManager.GetAnyRelationTypeRelatedItems(itemGuid,"Journal", null, "System = 0", "[EventStart] DESC");

            // When there are no related rows, the result is an empty string rather than null.
            if (journalDataSet.DataSetHasData() == false)
            {
                return string.Empty;
            }

            // These are composite format strings built from the current culture's patterns. Under
            // en-US the first becomes "{0:M/d/yyyy}" and the second "{0:M/d/yyyy h:mm tt}".
            string shortDateFormat = "{0:" + CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + "}";
            string longDateFormat = "{0:" + CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " " + CultureInfo.CurrentCulture.DateTimeFormat.ShortTimePattern + "}";

            foreach (DataRow dataRow in journalDataSet.Tables[0].Rows)
            {
                // Each block already ends with a line break, so this extra one leaves a blank line
                // between entries but none before the first.
                if (strTemp.Length != 0)
                {
                    strTemp.AppendLine();
                }

                // Datum
                strTemp.Append("• ");
                strTemp.Append(string.Format(shortDateFormat, dataRow.GetColumnValueNormalized("EventStart")));

                // Heslo
                strTemp.Append(" - ");
                strTemp.Append(dataRow.GetColumnValueNormalized("FileAs"));

                // Typ a jméno
                strTemp.Append(" (");
                // The type text is added only when the row has a TypeEn value. That value is
                // looked up in the JournalType enumeration.
                Guid? journalType = dataRow.GetGuid("TypeEn");
                if (journalType != null)
                {
                    string enumText = Utility.IsNullOrEmpty(string.Empty, enumManager.GetEnumValue((Guid)journalType, "JournalType"), "; ");
                    strTemp.Append(enumText);
                }
                strTemp.Append(string.Format(longDateFormat, dataRow.GetColumnValueNormalized("ItemCreated")));
                string author = Utility.IsNullOrEmpty(string.Empty, "; ", itemStore.LoadItem((Guid)dataRow["OwnerGUID"], "Users").FileAs);
                strTemp.Append(author);
                strTemp.Append(")");
                strTemp.AppendLine();

                // Trimming means a note made only of whitespace is left out entirely.
                string note = Convert.ToString(dataRow.GetColumnValueNormalized("Note")).Trim();
                if (string.IsNullOrEmpty(note) == false)
                {
                    strTemp.Append(note);
                    strTemp.AppendLine();
                }
            }
            return strTemp.ToString();
        }
    }
}
