/*
 * Item contracts: one indexer reads and writes fields by name; IDataItem adds the column names, a
 * field presence check, and setting a field with an optional type and value.
 */
using System;
using System.Collections.Generic;


namespace jalsaRen.Core.Interfaces
{
  public interface IIndexableDataItem : IItemIdentificator
  {
    object this[string fieldName] { get; set; }
  }

  public interface IDataItem : IIndexableDataItem, IItemIdentificator
  {
    IEnumerable<string> ColumnNames { get; }
    void SetFieldValue(string fieldName, Type itemType = null, object itemValue = null);
    bool ContainsField(string fieldName);
  }
}
