/*
 * Reads a delimited text file through the ACE OLE DB text driver and turns its first row into the
 * column captions of a single table named after the file. Before connecting, it writes a
 * schema.ini beside the file that gives the delimiter guessed from the first line, no header row,
 * text-only columns and a character set found from a byte order mark, a byte scan or the
 * application culture. If that directory cannot be written, the file is copied to a new temporary
 * directory and the shared path fields are switched to the copy. The BOM flag is only cleared
 * while schema.ini is written, so GetDataSchema relies on that step having run first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Text;
using jalsaRen.Core.DataImporter.Data;

namespace jalsaRen.Core.DataImporter
{
    public class CsvDataReader : ExcelDataReader
    {
        private string fileName;
        private string dataSource;
        private string tableName;
        /// <summary>
        /// Starts true and is cleared only in GetFileEncodingCodePage's no-BOM branch; while it
        /// stays true, GetDataSchema drops the first character of the first caption.
        /// </summary>
        private bool isEncodingBomIncluded = true;

        public CsvDataReader(string fileName)
            : base(fileName)
        {
            // Sets fileName, dataSource (the directory) and tableName (the file name), which the
            // text driver and schema.ini both use.
            SetDataSource(fileName);
        }

        protected override string CreateConnectionString()
        {
            try
            {
                CreateDataDriverConfigurationInitializationFile();
            }
            catch (UnauthorizedAccessException)
            {
                // Writing schema.ini into the file's own directory was refused, so the file is
                // copied to a writable temporary directory; the retry then writes schema.ini and
                // builds the connection string for the copy.
                CopyDataFileToTemporaryDirectory();
                return CreateConnectionString();
            }
            catch (Exception e)
            {
                // Other failures are only logged, and a connection string is still returned, so
                // the driver reads the file without the generated schema.ini.
                Logger.LogError("Data driver configuration initialization file colud not be created.", e);
            }

            // The text driver treats the directory as the database and each file in it as a table;
            // HDR=NO keeps the first row as data so its cells can become captions.
            return "Provider=Microsoft.ACE.OLEDB.12.0;"
                + $"Data Source=\"{dataSource}\";"
                + "Extended Properties='Text;HDR=NO;IMEX=1;FMT=Delimited;'";
        }

        protected override int GetDataOffset(string workSheetName)
        {
            // No rows are skipped, because the header row is read as ordinary data.
            return 0;
        }

        public override Dictionary<string, ImportDataColumn[]> GetDataSchema()
        {
            Dictionary<string, ImportDataColumn[]> tablesWithColumns = null;

            ExecuteWithConnection(connection =>
            {
                tablesWithColumns = new Dictionary<string, ImportDataColumn[]>
                {
                    { tableName, null }
                };

                List<ImportDataColumn> columnsList = new List<ImportDataColumn>();

                using (OleDbDataAdapter adapter = new OleDbDataAdapter($"SELECT TOP 1 * FROM [{tableName}]", connection))
                {
                    DataTable table = new DataTable();

                    // Fill(0, 1, table) loads at most one row; an empty file leaves the table's
                    // entry null in the returned dictionary.
                    if (adapter.Fill(0, 1, table) == 0 || table.Rows.Count == 0)
                    {
                        return;
                    }

                    DataRow row = table.Rows[0];

                    foreach (DataColumn tableColumn in row.Table.Columns)
                    {
                        // The column name is the name the driver generated; the caption comes from
                        // the cell, and empty or non-text cells give no column.
                        string caption = row[tableColumn.ColumnName] as string;

                        if (string.IsNullOrEmpty(caption))
                        {
                            continue;
                        }

                        if (isEncodingBomIncluded && tableColumn == row.Table.Columns[0]) //Check if this is first record - it may contain Encoding BOM
                        {
                            // Removes the byte order mark character that the driver leaves at the
                            // start of the first cell.
                            caption = caption.Remove(0, 1);
                        }

                        string uniqueCaption = GetUniqueColumnCaption(caption, columnsList);

                        columnsList.Add(new ImportDataColumn(tableColumn.ColumnName, uniqueCaption));
                    }

                    tablesWithColumns[tableName] = columnsList.ToArray();
                }
            });

            return tablesWithColumns;
        }

        private void CreateDataDriverConfigurationInitializationFile()
        {
            // Only the first line is used to guess the delimiter.
            string firstRecord = File.ReadLines(fileName).FirstOrDefault();

            if (firstRecord == null)
            {
                return;
            }

            var delimiters = new[]
            {
                new { DelimiterChar = '\u002c', Format = "CSVDelimited" },
                new { DelimiterChar = '\u003b', Format = "Delimited(;)" },
                new { DelimiterChar = '\u0009', Format = "TabDelimited" },
                new { DelimiterChar = '\u007c', Format = "Delimited(|)" },
                new { DelimiterChar = '\u005e', Format = "Delimited(^)" },
            };

            //detect delimiter
            KeyValuePair<string, int>? bestDelimiter = null;
            foreach (var delimiter in delimiters)
            {
                var count = firstRecord.Count(x => x == delimiter.DelimiterChar);
                // The strictly higher count wins, so ties go to the earlier entry, and a line with
                // no delimiters keeps the comma; for "a;b;c" the comma counts 0 and the semicolon
                // 2, which gives Delimited(;).
                if (bestDelimiter != null && bestDelimiter.Value.Value >= count) continue;
                bestDelimiter = new KeyValuePair<string, int>(delimiter.Format, count);
            }

            var fileInitializationSettings = new List<string>
            {
                $"[{tableName}]",
                $"Format={bestDelimiter.Value.Key}",
                "ColNameHeader=False",
                "MaxScanRows=1",
                "ImportMixedTypes=Text"
            };

            if (bestDelimiter.Value.Key == "CSVDelimited")
            {
                // The decimal point and double-quote text qualifier are set only for
                // comma-separated files.
                fileInitializationSettings.Add("DecimalSymbol=.");
                fileInitializationSettings.Add("TextDelimiter=\"");
            }

            int fileEncodingCodePage = GetFileEncodingCodePage();

            // -1 means no encoding was decided, so no CharacterSet line is written and the driver
            // uses its default.
            if (fileEncodingCodePage != -1)
            {
                fileInitializationSettings.Add($"CharacterSet={fileEncodingCodePage}");
            }

            // Overwrites any existing schema.ini in the data directory; the section name must
            // match tableName for the driver to apply it.
            File.WriteAllLines(Path.Combine(dataSource, "schema.ini"), fileInitializationSettings);
        }

        private int GetFileEncodingCodePage()
        {
            byte[] buffer = new byte[4];

            using (FileStream fs = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                // A file shorter than four bytes leaves the remaining buffer bytes zero.
                fs.Read(buffer, 0, 4);
            }

            if (buffer[0] == 0x2b && buffer[1] == 0x2f && buffer[2] == 0x76)
            {
                return Encoding.UTF7.CodePage;
            }
            else if (buffer[0] == 0xef && buffer[1] == 0xbb && buffer[2] == 0xbf)
            {
                return Encoding.UTF8.CodePage;
            }
            else if (buffer[0] == 0xff && buffer[1] == 0xfe)
            {
                return Encoding.Unicode.CodePage;
            }
            else if (buffer[0] == 0xfe && buffer[1] == 0xff)
            {
                return Encoding.BigEndianUnicode.CodePage;
            }
            else if (buffer[0] == 0 && buffer[1] == 0 && buffer[2] == 0xfe && buffer[3] == 0xff)
            {
                return Encoding.UTF32.CodePage;
            }
            else //BOM is not present
            {
                // Set before the fallbacks run, so it stays false even when a UTF-8 byte scan or
                // the culture later picks a code page.
                isEncodingBomIncluded = false;

                if (IsFileUtf8EncodedWithoutByteOrderMarkSet())
                {
                    return Encoding.UTF8.CodePage;
                }
                else
                {
                    //Czech and Slovak
                    string culture = ApplicationSettings.Culture;

                    if (culture == "cs" || culture == "sk")
                    {
                        // Without a BOM or valid UTF-8, Czech and Slovak cultures use code page
                        // 1250; other cultures return -1.
                        return Encoding.GetEncoding(1250).CodePage;
                    }
                }
            }

            return -1;
        }

        private bool IsFileUtf8EncodedWithoutByteOrderMarkSet()
        {
            int bufferSize = 4096;
            // Number of continuation bytes still expected for the current multibyte sequence.
            byte remainingBytes = 0;

            using (FileStream fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read, bufferSize))
            {
                int nextByte;

                // The scan stops at end of stream or at a zero byte.
                while ((nextByte = fileStream.ReadByte()) > 0)
                {
                    if (remainingBytes == 0)
                    {
                        // A 110xxxxx lead byte expects one continuation byte, 1110xxxx two and
                        // 11110xxx three; any other byte seen between sequences is skipped.
                        if ((nextByte & 0x80) != 0 && (nextByte & 0x40) != 0 && (nextByte & 0x20) == 0)
                        {
                            remainingBytes = 1;
                            continue;
                        }
                        else if ((nextByte & 0x80) != 0 && (nextByte & 0x40) != 0 && (nextByte & 0x20) != 0 && (nextByte & 0x10) == 0)
                        {
                            remainingBytes = 2;
                            continue;
                        }
                        else if ((nextByte & 0x80) != 0 && (nextByte & 0x40) != 0 && (nextByte & 0x20) != 0 && (nextByte & 0x10) != 0 && (nextByte & 0x8) == 0)
                        {
                            remainingBytes = 3;
                            continue;
                        }
                    }
                    else if (remainingBytes > 0 && remainingBytes <= 3)
                    {
                        if ((nextByte & 0x80) != 0 && (nextByte & 0x40) == 0)
                        {
                            remainingBytes--;

                            if (remainingBytes == 0)
                            {
                                // The first complete multibyte sequence decides the result; for
                                // example, C3 A9 sets 1 and then reaches 0, which returns true.
                                return true;
                            }
                        }
                        else
                        {
                            // A byte that is not of the form 10xxxxxx inside a sequence means the
                            // file is not UTF-8.
                            return false;
                        }
                    }
                }
            }

            // A file with only single-byte characters, or one cut off mid-sequence, is not
            // reported as UTF-8.
            return false;
        }

        private void SetDataSource(string fileName)
        {
            this.fileName = fileName;
            this.dataSource = Path.GetDirectoryName(fileName);
            this.tableName = Path.GetFileName(fileName);
        }

        private void CopyDataFileToTemporaryDirectory()
        {
            // GetTempFileName creates a uniquely named file, and its name without the extension
            // becomes the new directory's name.
            string directory = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(Path.GetTempFileName())); // get unique directory by using generated not-existing temp file name

            Directory.CreateDirectory(directory);

            string dataFileName = Path.Combine(directory, tableName);

            File.Copy(fileName, dataFileName);

            // Switches fileName, dataSource and tableName to the copy, so later schema writing and
            // connections use the temporary directory.
            this.SetDataSource(dataFileName);
        }
    }
}
