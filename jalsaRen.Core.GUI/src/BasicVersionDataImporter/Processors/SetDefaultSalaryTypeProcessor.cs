/*
 * Gives imported Salaries rows that lack SalaryTypeEn the GUID of the first value that
 * LoadEnumeration returns for SalaryType. Rows that already have a type are kept. A missing table
 * or no matching rows means no change.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.GUI.BasicVersionDataImporter.Processors
{
    public class SetDefaultSalaryTypeProcessor : BaseProcessor
    {
        #region Constructor

        public SetDefaultSalaryTypeProcessor(ILocalItemStore itemStore, Dictionary<string, Dictionary<Guid, DataImportOutlookItem>> databaseTables)
            : base(itemStore, databaseTables)
        {
        }

        #endregion

        #region Public methods

        public override void Process()
        {
            if (!databaseTables.ContainsKey("Salaries"))
                return;

            // This is materialized with ToArray, so Any and the loop see the same set of rows.
            OutlookItem[] itemsToUpdate = databaseTables["Salaries"].Values.Where(x => x.GetGuid("SalaryTypeEn") == null).ToArray();
            if (!itemsToUpdate.Any())
                return;

            EnumerationsManager enumManager = new EnumerationsManager(itemStore);
            // Which value counts as the default depends on the order LoadEnumeration returns.
            // First throws InvalidOperationException when the enumeration is empty.
            Guid guid = enumManager.LoadEnumeration("SalaryType").First().ItemGuid;
            foreach (OutlookItem item in itemsToUpdate)
            {
                item.SetGuid("SalaryTypeEn", guid);
            }
        }

        #endregion
    }
}
