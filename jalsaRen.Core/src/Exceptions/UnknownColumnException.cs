/*
 * Reports a column name that a folder does not know and keeps both names; for example ("Tasks",
 * "X") gives "Unknown column 'X' in folder 'Tasks'".
 */
using System;

namespace jalsaRen.Core.Exceptions
{
    [Serializable]
    public class UnknownColumnException : Exception
    {
        public string ColumnName { get; private set; }
        public string FolderName { get; private set; }

        public UnknownColumnException(string folderName, string columnName)
            : base("Unknown column '" + columnName + "' in folder '" + folderName + "'")
        {
            FolderName = folderName;
            ColumnName = columnName;
        }
    }
}
