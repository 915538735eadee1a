/*
 * Reads worksheets of an Excel workbook through the OLE DB provider with header detection off, so
 * every sheet row, the header included, comes back as data under provider names F1, F2 and so on.
 * GetDataSchema must run first: it scans the top rows of each sheet to find the header row,
 * records how many rows lie above it in sheetsDataOffset, and returns column names paired with
 * unique captions. GetSampleData and ReadData then use that offset to skip to the data rows. All
 * workbook access goes through ExecuteWithConnection, which opens a new connection per call and
 * can rerun the whole operation when a FileAccessError handler asks for a retry.
 */
using jalsaRen.Core.DataImporter.Data;
using jalsaRen.Core.DataImporter.Exceptions;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces.DataImport;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace jalsaRen.Core.DataImporter
{
    public class ExcelDataReader : IImportDataReader
    {
        /// <summary>
        /// Number of rows GetSampleData asks for in each Fill; a batch that returns fewer rows
        /// marks the end of the sheet.
        /// </summary>
        private const int RECORDS_BATCH_SIZE = 500;
        private const string ROW_NUMBER_COLUMN_NAME = "RowNumber";
        /// <summary>
        /// Letters A to Z, the base of the column naming used by
        /// TranslateOleDbAdapterColumnNameToExcelColumnName.
        /// </summary>
        private const byte NAMING_CHAR_LEN = 26;
        /// <summary>
        /// Built on first use by the ConnectionString property and kept for the life of the
        /// instance.
        /// </summary>
        private string connectionString;
        /// <summary>
        /// Maps each worksheet name to the number of rows above its header row; written by
        /// GetDataSchema and read by GetSampleData and GetDataOffset.
        /// </summary>
        private readonly Dictionary<string, int> sheetsDataOffset = new Dictionary<string, int>();

        /// <summary>
        /// Raised from ExecuteWithConnection when opening or reading fails with HRESULT 0x80004005;
        /// a handler that sets Retry to true makes the operation run again on a new connection.
        /// </summary>
        public event EventHandler<FileAccessErrorArgs> FileAccessError;

        public class FileAccessErrorArgs : EventArgs
        {
            /// <summary>
            /// Stays false unless a handler sets it; all handlers share one args instance, so the
            /// last value written decides.
            /// </summary>
            public bool Retry { get; set; }
        }

        public ExcelDataReader(string fileName)
        {
            FileName = fileName;
        }

        /// <summary>
        /// Name of the long column that ReadDataFromWorkSheet appends to each table, numbering the
        /// filled rows from 1.
        /// </summary>
        public static string RowNumberColumnName
        {
            get
            {
				return ROW_NUMBER_COLUMN_NAME;
            }
        }

        public string FileName
        {
            get;
        }

        /// <summary>
        /// Created lazily through the virtual CreateConnectionString, so a subclass can change the
        /// provider settings; the result is cached after the first read.
        /// </summary>
        protected string ConnectionString
        {
            get
            {
                return connectionString ??
                       (connectionString = CreateConnectionString());
            }
        }

        /// <summary>
        /// With HDR=NO the provider names columns F1, F2 and so on, F1 being column A. Any other
        /// name is returned unchanged.
        /// </summary>
        internal static string TranslateOleDbAdapterColumnNameToExcelColumnName(string originalColumnName)
        {
            // Names without a leading F are not provider-generated and pass through unchanged.
            if (originalColumnName[0] != 'F')
            {
                return originalColumnName;
            }

            // A name such as "Foo" starts with F but has no number after it, so it is also
            // returned as is.
            if (!int.TryParse(originalColumnName.Substring(1), out int columnNumber))
            {
                return originalColumnName;
            }
            // Column numbers start at 1 while letters are indexed from 0. Example: F28 gives 27,
            // and DivRem yields 1 remainder 1, so "B"; 1 minus 1 is 0, which puts "A" in front;
            // then -1 ends the loop with "AB". F703 yields "AAA".
            var dividend = columnNumber - 1;
            var columnName = string.Empty;
            do
            {
                // Bijective base-26: the decrement after each digit makes A to Z use 0 to 25 with
                // no zero digit. Example: F27 (26 here) gives AA.
                dividend = Math.DivRem(dividend, NAMING_CHAR_LEN, out int modulo);
                // 65 is the code of 'A'; each new letter goes in front because the remainders come
                // out least significant first.
                columnName = Convert.ToChar(65 + modulo) + columnName;
                dividend--;
                
            } while (dividend >= 0);
            return columnName;
        }

        public DataTable ReadData(string workSheetName)
        {
            try
            {
                // The missing-file check sits inside the try, so it too surfaces as
                // FailedToOpenImportDataFileException.
                if (!File.Exists(FileName))
				    throw new ArgumentException("File not found", nameof(FileName));
                
				return ReadDataFromWorkSheet(workSheetName);
            }
            catch (Exception ex)
            {
                // Every failure is logged and wrapped in one exception type, with the original
                // kept as the inner exception. This includes the InvalidOperationException raised
                // when GetDataSchema was not called for this sheet.
                Logger.LogError("Unable to read data from Excel", ex);
                throw new FailedToOpenImportDataFileException("An error occured during reading import data.", ex);
            }
        }

        public virtual Dictionary<string, ImportDataColumn[]> GetDataSchema()
        {
            Dictionary<string, ImportDataColumn[]> tablesWithColumns = null;
            ExecuteWithConnection(connection =>
            {
                // Created inside the callback so that a retried run starts over with a fresh
                // dictionary.
                tablesWithColumns = new Dictionary<string, ImportDataColumn[]>();
                // The Tables schema lists every table the provider sees in the workbook,
                // worksheets and any others alike.
                using (var schemaTable = connection.GetOleDbSchemaTable(OleDbSchemaGuid.Tables, null))
                {
                    foreach (DataRow sheet in schemaTable.Rows)
                    {
                        var tableName = (string)sheet["TABLE_NAME"];
                        // only worksheets (names ending with '$') are imported
                        if (!tableName.Replace("'", string.Empty).EndsWith("$"))
                        {
                            Logger.LogDebug($"Excel file with data to import contains table with name = '{tableName}' which will be ignored during data import");
                            continue;
                        }  
                        // Reserved first with null. A sheet whose schema yields no table keeps
                        // this null and gets no offset entry, so reading that sheet later fails in
                        // GetDataOffset.
                        tablesWithColumns.Add(tableName, null);

                        var headerOffset = 0;
                        var tableColumns = new List<ImportDataColumn>();
                        // Only the first ten rows are searched for a header row; the sheet name is
                        // placed inside the brackets exactly as given.
                        using (var dataAdapter = new OleDbDataAdapter($"SELECT TOP 10 * FROM [{tableName}]", connection))
                        using (var dataSet = new DataSet())
                        {
                            // The schema is loaded first so that sheets producing no table at all
                            // are skipped before any rows are loaded.
                            dataAdapter.FillSchema(dataSet, SchemaType.Mapped);

                            if (!dataSet.DataSetHasTables())
                            {
                                Logger.LogDebug($"Excel file data sheet '{tableName}' does not contain any data");
                                continue;
                            }

                            dataAdapter.Fill(dataSet);
                            if (dataSet.DataSetHasData())
                            {
                                var dataTable = dataSet.GetDataTable();
                                // Columns that are blank in all ten rows are dropped so they do
                                // not lower the fill ratio tested below.
                                RemoveEmptyColumns(dataTable);
                                
                                if (!dataTable.Columns.IsEmpty())
                                {
                                    foreach (DataRow row in dataTable.Rows)
                                    {
                                        // After RemoveEmptyColumns this is the same column set as
                                        // dataTable.Columns.
                                        foreach (DataColumn column in row.Table.Columns)
                                        {
                                            // Each non-empty cell of a candidate header row
                                            // becomes a column, pairing the provider name (F1, F2
                                            // and so on) with the cell text as its caption.
                                            var columnValue = Convert.ToString(row[column]);
                                            if (!string.IsNullOrEmpty(columnValue))
                                            {
                                                var uniqueColumnCaption = GetUniqueColumnCaption(columnValue, tableColumns);
                                                tableColumns.Add(new ImportDataColumn(column.ColumnName, uniqueColumnCaption));
                                            }
                                        } 
                                        // NOTE: We support only data as table, but not as list! We consider that data as table have to be filled completely
                                        //       Data as list always have only some fields (4-6) filled per row
                                        var isFullRow = Math.Round((decimal)tableColumns.Count / dataTable.Columns.Count, 0) == Decimal.One;
                                        // The row counts as full when the ratio rounds to 1, and
                                        // decimal Math.Round uses banker's rounding, so more than
                                        // half the columns must be filled. Example: 10 columns
                                        // with 6 filled gives 0.6, which rounds to 1, so the row
                                        // is the header; 5 filled gives 0.5, which rounds to 0, so
                                        // the row is skipped.
                                        if (tableColumns.IsEmpty() || !isFullRow)
                                        {
                                            // A rejected row's columns are discarded and the row
                                            // counts toward the offset. If none of the ten rows
                                            // qualifies, the sheet gets no columns and an offset
                                            // equal to the number of rows scanned.
                                            tableColumns.Clear();
                                            headerOffset++;
                                            continue;
                                        }

                                        // The first qualifying row is the header; stopping here
                                        // keeps its columns and the count of rows above it.
                                        break;
                                    }
                                }
                            }
                        }
                        tablesWithColumns[tableName] = tableColumns.ToArray();
                        // Add throws when the sheet name is already stored, as on a second
                        // GetDataSchema call on the same instance.
                        sheetsDataOffset.Add(tableName, headerOffset);
                    }
                }
            });
            return tablesWithColumns;
        }

        public virtual Dictionary<string, string> GetSampleData(string workSheetName, IEnumerable<string> columns)
        {
            var result = new Dictionary<string, string>();
            // An empty column list returns an empty dictionary without opening the workbook.
            if (columns.IsEmpty()) return result;
            ExecuteWithConnection(connection =>
            {
                using (var dataAdapter = new OleDbDataAdapter($"SELECT * FROM [{workSheetName}]", connection))
                using (var dataSet = new DataSet())
                {
                    dataAdapter.FillSchema(dataSet, SchemaType.Mapped);
                    var dataTable = dataSet.GetDataTable();
                    // Fill's start index is zero-based, so offset plus one skips the rows above
                    // the header and the header itself. Example: offset 2 starts at row 3, past
                    // rows 0 and 1 and the header at row 2. A sheet never seen by GetDataSchema
                    // starts at 1, just past the first row.
                    var startRow = sheetsDataOffset.ContainsKey(workSheetName) ? sheetsDataOffset[workSheetName] + 1 : 1;
                    while (dataAdapter.Fill(startRow, RECORDS_BATCH_SIZE, dataTable) >= 1)
                    {
                        // Reset for each batch. Within a batch, a row replaces earlier samples
                        // only when it has more non-null cells than the best row seen so far.
                        var filledColumnsCount = 0;
                        int columnsSetCount;
                        foreach (DataRow row in dataSet.Tables[0].Rows)
                        {
                            if ((columnsSetCount = CountNotNullColumns(row)) > filledColumnsCount)
                            {
                                foreach (DataColumn column in dataTable.Columns)
                                {
                                    if (row.IsNull(column)) continue;
                                    var value = Convert.ToString(row[column]);
                                    if (!string.IsNullOrEmpty(value))
                                    {
                                        // Values from a fuller row overwrite samples taken earlier
                                        // from sparser rows.
                                        if (result.ContainsKey(column.ColumnName))
                                        {
                                            result[column.ColumnName] = value;
                                        }
                                        else
                                        {
                                            result.Add(column.ColumnName, value);
                                        }
                                    }
                                }
                                filledColumnsCount = columnsSetCount;
                            }
                            // A row with no null cell ends the scan of this batch. Later batches
                            // are still read as long as each one returns a full 500 rows.
                            if (filledColumnsCount == dataSet.Tables[0].Columns.Count) break;
                            // Columns that still have no sample take this row's non-empty value,
                            // whatever its fill count.
                            foreach (DataColumn column in dataTable.Columns)
                            {
                                if (result.ContainsKey(column.ColumnName) || row.IsNull(column)) continue;
                                var value = Convert.ToString(row[column]);
                                if (!string.IsNullOrEmpty(value))
                                {
                                    result.Add(column.ColumnName, value);
                                }
                            }
                        }
                        // A short batch is the last one in the sheet.
                        if (dataTable.Rows.Count != RECORDS_BATCH_SIZE) break;
                        // Cleared so that the next iteration walks only the rows of the next
                        // batch.
                        dataTable.Clear();
                        startRow += RECORDS_BATCH_SIZE;
                    }
                }
            });
            return result;
        }

        /// <summary>
        /// Columns are collected first and removed afterwards, because changing the Columns
        /// collection while enumerating it throws. With no rows at all, every column counts as
        /// empty and is removed.
        /// </summary>
        private void RemoveEmptyColumns(DataTable dataTable)
        {
            var removedColumns = new List<DataColumn>();
            foreach(DataColumn column in dataTable.Columns)
            {
                if (!dataTable.Rows.AsEnumerable().Any(x => !(x[column] is DBNull)))
                {
                    removedColumns.Add(column);
                }
            }
            foreach (var column in removedColumns)
            {
                dataTable.Columns.Remove(column);
            }
        }

        /// <summary>
        /// HDR=NO makes the provider return the header row as data and name the columns F1, F2 and
        /// so on. The header detection and TranslateOleDbAdapterColumnNameToExcelColumnName depend
        /// on this. The file name is quoted inside the string.
        /// </summary>
        protected virtual string CreateConnectionString()
        {
			return $@"Provider=Microsoft.ACE.OLEDB.12.0;Data Source=""{FileName}"";Extended Properties=""Excel 12.0;HDR=NO;IMEX=1;MAXSCANROWS=0;""";
        }

        protected void ExecuteWithConnection(Action<OleDbConnection> action)
        {
            // With no handlers, the null-conditional skips evaluating the argument, so e stays
            // null and the method returns false, which rethrows the exception.
            bool CanRetryOperationOnException()
            {
                FileAccessErrorArgs e = null;
                FileAccessError?.Invoke(this, e = new FileAccessErrorArgs());
                return e?.Retry == true;
            }

            try
            {
                using (var connection = new OleDbConnection(ConnectionString))
                {
                    try
                    {
                        // Close in the finally block runs even when the action throws. The using
                        // block then disposes the connection before any retry opens a new one.
                        connection.Open();
                        action.Invoke(connection);
                    }
                    finally
                    {
                        connection.Close();
                    }
                }
            }
            // This error occurs as a solution to collision with Kaspersky antivirus, http://devexpress.com/Support/Center/Question/B179761
            // It's needed to check both hex code and decimal value
            catch (OleDbException ex) when (ex.ErrorCode == unchecked((int)0x80004005))
            {
                // 0x80004005 is the generic E_FAIL HRESULT, and unchecked is needed because it
                // exceeds int.MaxValue. A declined retry rethrows without reaching the logging
                // catch below.
                if (!CanRetryOperationOnException())
                {
                    throw;
                }
                // The retry is recursive and reruns the whole action on a fresh connection, so
                // each further failure asks the handlers again. Actions must therefore tolerate
                // being run more than once.
                ExecuteWithConnection(action);
            }
            // This error occurs as a solution to collision with Kaspersky antivirus, http://devexpress.com/Support/Center/Question/B179761
            // It's needed to check both hex code and decimal value
            catch (SEHException ex) when (ex.ErrorCode == unchecked((int)0x80004005))
            {
                if (!CanRetryOperationOnException())
                {
                    throw;
                }
                ExecuteWithConnection(action);
            }
            catch (Exception ex)
            {
                // Any other failure, including an OleDbException with a different code, is logged
                // and rethrown unchanged.
                Logger.LogError("ExcelDataReader encountered an error.", ex);
                throw;
            }
        }

        protected DataTable ReadDataFromWorkSheet(string workSheetName)
        {
            // The offset is read before the workbook is opened, so a sheet that GetDataSchema did
            // not record fails without any file access.
            var dataOffset = GetDataOffset(workSheetName);
            DataTable data = null;
            ExecuteWithConnection(connection =>
            {
                using (var dataAdapter = new OleDbDataAdapter($"SELECT * FROM [{workSheetName}]", connection))
                {
                    var dataSet = new DataSet();
                    dataAdapter.FillSchema(dataSet, SchemaType.Mapped);
                    // Added after FillSchema and before Fill so that each filled row receives the
                    // next number, starting at 1 for the sheet's first returned row.
                    AddRowNumberAutoIncrementColumn(dataSet);
                    dataAdapter.Fill(dataSet);
                    data = dataSet.GetDataTable();
                    // A sheet with no rows is returned as the empty table, with no captions set
                    // and no rows removed.
                    if (!dataSet.DataSetHasData())
                    {
                        return;
                    }
                    // Must run before the rows are removed, because it reads the header row at
                    // index dataOffset.
                    SetColumnsCaption(data, dataOffset);

                    // Removes dataOffset + 1 rows, always at index 0 as the remaining rows shift
                    // up. Example: offset 2 drops the two rows above the header and the header
                    // itself, and the first data row keeps RowNumber 4.
                    for (int i = 0; i <= dataOffset; i++)
                    {
                        data.Rows.RemoveAt(0);
                    }

                    // Materialized with ToArray before removal so the row collection is not
                    // changed during enumeration.
                    var emptyRows = data.Rows.AsEnumerable()
                                        .Where(x => IsRowEmpty(x))
                                        .ToArray();
                    foreach (var row in emptyRows)
                    {
                        data.Rows.Remove(row);
                    }
                }
            });
            return data;
        }

        protected virtual int GetDataOffset(string workSheetName)
        {
            // Throws unless GetDataSchema recorded an offset for the sheet.
            if (!sheetsDataOffset.ContainsKey(workSheetName))
            {
                throw new InvalidOperationException("GetDataSchema method has to be called first.");
            }

            return sheetsDataOffset[workSheetName];
        }

        protected string GetUniqueColumnCaption(string caption, List<ImportDataColumn> columns)
        {
            // Appends a counter starting at 2 until no earlier column has that caption, always to
            // the original caption rather than a suffixed one. Example: with "Name" and "Name (2)"
            // already taken, "Name" becomes "Name (3)".
            var result = caption;
            var i = 1;
            while (!IsCaptionUnique(columns, result))
            {
                result = $"{caption} ({++i})";
            }
            return result;
        }

        private bool IsCaptionUnique(List<ImportDataColumn> columns, string caption)
        {
            // string.Equals compares ordinally and case-sensitively, so "Name" and "name" are both
            // treated as unique.
            return !(columns.Any(x => string.Equals(x.Caption, caption)));
        }

        private bool IsRowEmpty(DataRow dataRow)
        {
            // Stops before the last item, which is the RowNumber column appended after the sheet
            // columns. A row whose only value is its number therefore counts as empty.
            for (int i = 0; i < dataRow.ItemArray.Length - 1; i++)
            {
                if (dataRow.ItemArray[i] != DBNull.Value)
                {
                    return false;
                }
            }
            return true;
        }

        private void AddRowNumberAutoIncrementColumn(DataSet dataSet)
        {
            // Appended as the last column, which IsRowEmpty relies on when it skips the final
            // item.
            var rowNumberColumn = dataSet.Tables[0]
                                         .Columns
                                         .Add(ROW_NUMBER_COLUMN_NAME, typeof (long));
            rowNumberColumn.AutoIncrement = true;
            rowNumberColumn.AutoIncrementSeed = 1;
            rowNumberColumn.AutoIncrementStep = 1;
        }

        private void SetColumnsCaption(DataTable data, int dataOffset)
        {
            // The header row sits at index dataOffset because that many rows above it were
            // rejected by GetDataSchema.
            var captionRow = data.Rows[dataOffset];
            foreach (DataColumn column in data.Columns)
            {
                // Blank header cells and the RowNumber column keep the default caption, which is
                // the column name.
                if (column.ColumnName == ROW_NUMBER_COLUMN_NAME || captionRow[column] is DBNull) continue;
                column.Caption = Convert.ToString(captionRow[column]);
            }
        }

        internal static int CountNotNullColumns(DataRow dataRow)
        {
            // Counts cells that are not null or DBNull, so a cell holding an empty string still
            // counts as filled.
            var count = 0;
            foreach (DataColumn column in dataRow.Table.Columns)
            {
                if (!dataRow.IsNull(column.ColumnName))
                {
                    count++;
                }
            }
            return count;
        }
    }
}
