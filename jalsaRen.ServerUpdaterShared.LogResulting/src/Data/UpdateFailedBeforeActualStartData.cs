/*
 * Turns a backup path and a web service path into "key=value" strings and back, so they can travel
 * as the data records of a status message. Serialize emits one record for each non-empty property.
 * Deserialize tests every incoming record against both key prefixes, and the last match for each
 * key wins.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace jalsaRen.ServerUpdaterShared.LogResulting.Data
{
    public class UpdateFailedBeforeActualStartData : IMessageData
    {
        #region Serialization

        const string BACKUP_KEY = "UpdateFailedBeforeActualStartData.BackupPath";
        const string WS_KEY = "UpdateFailedBeforeActualStartData.WebServicePath";

        public string BackupPath { get; set; }
        public string WebServicePath { get; set; }

        public string[] Serialize()
        {
            var list = new List<string>(2);
            AddRecord(BACKUP_KEY, BackupPath, list);
            AddRecord(WS_KEY, WebServicePath, list);
            return list.ToArray();
        }

        public static UpdateFailedBeforeActualStartData Deserialize(string[] source)
        {
            var result = new UpdateFailedBeforeActualStartData();
            // A null or empty array gives an instance with both paths null.
            if (source == null || source.Length == 0) return result;

            foreach (var record in source)
            {
                ReadRecord(record, BACKUP_KEY, v => result.BackupPath = v);
                ReadRecord(record, WS_KEY, v => result.WebServicePath = v);
            }

            return result;
        }

        private static void AddRecord(string key, string value, List<string> data)
        {
            // Null or empty values are skipped, so an empty path reads back as null rather than as
            // an empty string.
            if (string.IsNullOrEmpty(value)) return;
            data.Add(key + "=" + value);
        }

        private static void ReadRecord(string record, string key, Action<string> readingAction)
        {
            // Only the key and its first "=" are cut off, so a value that contains "=" survives:
            // the record "…BackupPath=a=b" yields "a=b".
            if(record.StartsWith(key+"="))
                readingAction(record.Substring(key.Length+1));
        }

        #endregion
    }
}
