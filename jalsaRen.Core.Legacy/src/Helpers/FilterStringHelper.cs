/*
 * Specializes the DevExpress filter string helper so that column references are resolved through
 * the default view of the folder's table definition. The definition is loaded once in the
 * constructor. GetColumnExpression then maps each column name to that column's defined expression,
 * or to null when it has none.
 */
using System;
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Modules;
using jalsaRen.Core.Xml.TableDefinition;

namespace jalsaRen.Core.Helpers
{
    public class FilterStringHelper : DevExpressFilterStringHelper
    {
        private readonly TableDefinition tableDefinition;

        public FilterStringHelper(string devExpressFilterCriteria, IUserLicenseLocalItemStore itemStore, string folderName, string tablePrefix = null)
            : base(devExpressFilterCriteria, tablePrefix)
        {
            if (itemStore == null)
                throw new ArgumentNullException("itemStore");

            if (string.IsNullOrEmpty(folderName))
                throw new ArgumentNullException("folderName");

            tableDefinition = ModuleManager.GetTableDefinition(itemStore, folderName);
        }

        protected override string GetColumnExpression(string columnName)
        {
            var tableColumn = tableDefinition.DefaultView.GetColumn(columnName);
            // A filter that names a column missing from the default view fails with
            // InvalidOperationException instead of passing through.
            if (tableColumn == null)
                throw new InvalidOperationException("There is no column with name '" + columnName + "'");

            // Null and empty expressions are treated alike and both yield null.
            if (!string.IsNullOrEmpty(tableColumn.Expression))
                return tableColumn.Expression;

            return null;
        }
    }
}
