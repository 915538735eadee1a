/*
 * Stores one update status in a text file and reads it back. WriteStatus replaces the file with
 * the message type name, a "###" line, an optional human-readable message, and then each data
 * record after its own "###" line. ReadStatus opens the file through SafeFileReaderWriter and
 * splits it into the same segments with ReadMessage. A segment is everything up to the next "###"
 * line. A message line that is exactly "###" would therefore start a new segment.
 */
using jalsaRen.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

namespace jalsaRen.ServerUpdaterShared.LogResulting
{
    public class LogResultFile
    {
        /// <summary>
        /// Timeout passed to TryReadFileStream when opening the file for reading.
        /// </summary>
        const int IO_TIMEOUT = 3000;
        const string MESSAGE_DELIMITER = "###";

        private readonly string readonlyLogResultFilePath;

        /// <summary>
        /// Вызывать ТОЛЬКО из AeroServiceUpdater!
        /// AeroServer - только чтение!
        /// </summary>
        public LogResultFile(string readonlyLogResultFilePath)
        {
            this.readonlyLogResultFilePath = readonlyLogResultFilePath;
        }

        public void WriteStatus(MessageType messageType, string humanReadableMessage, string[] data = null)
        {
            // FileMode.Create truncates any earlier content, so the file holds only the latest
            // status.
            using (var fileStream = File.Open(this.readonlyLogResultFilePath, FileMode.Create, FileAccess.Write))
            using (var sw = new StreamWriter(fileStream))
            {
                sw.WriteLine(messageType.ToString());
                sw.WriteLine(MESSAGE_DELIMITER);

                // With no message the next delimiter follows at once, and ReadStatus returns ""
                // for it. With no message and no data, the file ends after the first delimiter,
                // and ReadStatus returns a null message and an empty data array.
                if (!string.IsNullOrEmpty(humanReadableMessage))
                {
                    sw.WriteLine(humanReadableMessage);
                }

                if (data != null && data.Length > 0)
                {
                    foreach (var record in data)
                    {
                        sw.WriteLine(MESSAGE_DELIMITER);
                        sw.WriteLine(record);
                    }
                }
            }
        }

        public MessageType? ReadStatus(out string humanReadableMessage, out string[] data)
        {
            var fileReader = new SafeFileReaderWriter(this.readonlyLogResultFilePath, FileMode.Open, FileAccess.Read);
            FileStream stream = null;
            try
            {
                // Failing to open the file within IO_TIMEOUT raises an IOException rather than
                // returning null.
                if (!fileReader.TryReadFileStream(IO_TIMEOUT, out stream))
                {
                    throw new IOException(string.Format("Unable to read file '{0}'.", this.readonlyLogResultFilePath));
                }

                using (var sr = new StreamReader(stream)) //closes stream
                {
                    var typeString = ReadMessage(sr);
                    // An empty file, or one that starts with a delimiter, gives null with both
                    // outputs null.
                    if (string.IsNullOrEmpty(typeString))
                    {
                        humanReadableMessage = null;
                        data = null;
                        return null;
                    }

                    // Enum.Parse throws if the stored name is not a MessageType member.
                    var result = (MessageType)Enum.Parse(typeof(MessageType), typeString);
                    humanReadableMessage = ReadMessage(sr);

                    var list = new List<string>();
                    // Each remaining segment becomes one record.
                    while (!sr.EndOfStream)
                    {
                        list.Add(ReadMessage(sr));
                    }
                    data = list.ToArray();

                    return result;
                }
            }
            finally
            {
                // Disposes the stream when an exception occurs before the StreamReader owns it. A
                // repeated dispose after the reader has closed it has no effect.
                if (stream != null) stream.Dispose();
            }
        }

        private static string ReadMessage(StreamReader streamReader)
        {
            // Returns null only at end of stream. A delimiter read at once gives an empty string.
            if (streamReader.EndOfStream) return null;
            var sb = new StringBuilder();
            while (!streamReader.EndOfStream)
            {
                var s = streamReader.ReadLine();
                if (s == MESSAGE_DELIMITER)
                {
                    break;
                }
                sb.AppendLine(s);
            }

            // AppendLine adds a line break after each line, so the trailing CR/LF characters are
            // trimmed. Breaks between the lines of a multi-line message are kept.
            while (sb.Length > 0 && (sb[sb.Length - 1] == '\n' || sb[sb.Length - 1] == '\r'))
                sb.Remove(sb.Length - 1, 1);
            return sb.ToString();
        }
    }
}
