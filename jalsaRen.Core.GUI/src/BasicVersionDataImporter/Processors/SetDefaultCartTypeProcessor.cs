/*
 * Fills an empty TypeEn on imported Carts rows with the GUID of the CartType enumeration value
 * named "CartType - Issued proposal". Rows that already have a type are left alone. Nothing
 * happens when the table is missing.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using jalsaRen.Core.Data;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.GUI.BasicVersionDataImporter.Processors
{
    public class SetDefaultCartTypeProcessor : BaseProcessor
    {
        #region Constructor

        public SetDefaultCartTypeProcessor(ILocalItemStore itemStore, Dictionary<string, Dictionary<Guid, DataImportOutlookItem>> databaseTables)
            : base(itemStore, databaseTables)
        {
        }

        #endregion

        #region Public methods

        public override void Process()
        {
            if (!databaseTables.ContainsKey("Carts"))
                return;

            // The query is lazy. Each row is still yielded once, because TypeEn is only set after
            // the row has passed the filter.
            IEnumerable<DataImportOutlookItem> result = databaseTables["Carts"].Values.Where(x => x.GetGuid("TypeEn") == null);
            if (!result.Any())
                return;

            // The enumeration lookup runs only after at least one row is known to need a value.
            EnumerationsManager enumManager = new EnumerationsManager(itemStore);
            Guid guid = enumManager.GetEnumValueItemByName("CartType - Issued proposal", "CartType").ItemGuid;
            foreach (DataImportOutlookItem item in result)
                item.SetGuid("TypeEn", guid);
        }

        #endregion
    }
}
