/*
 * Schema of one folder's table: names, object type id, private-item flag and columns, with lookup
 * by column name.
 */
using jalsaRen.Core.Data;
using System.Collections.Generic;

namespace jalsaRen.Core.Interfaces
{
  public interface ITableSchema
  {
    string FolderName { get; }

    byte ObjectTypeID { get; }

    string TableName { get; }

    bool PrivateItemsEnabled { get; }

    IEnumerable<DatabaseColumn> Columns { get; }

    DatabaseColumn GetColumnSchema(string columnName);
  }
}
