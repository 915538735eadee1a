/*
 * Contract for a grid data source: CTE name and field list, field types, table name, and a select
 * query whose parameters come back through an out list.
 */
using System;
using System.Collections.Generic;
using jalsaRen.Core.Data;

namespace jalsaRen.Core.Interfaces
{
    public interface IGridDataProvider
    {
        string GetCteFieldList();

        Dictionary<string, Type> GetFieldsTypes();

        string GetSelectDataQuery(out List<DbQueryParameter> usedSqlQueryParameters, string filterSql = null);

        string GetCteName();

        string TableName { get; }

        bool IsSingleObjectTypeDataSource { get; }
    }
}
