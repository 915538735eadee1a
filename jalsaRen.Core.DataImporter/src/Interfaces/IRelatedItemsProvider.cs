/*
 * Returns item Guids for a text value within a named table.
 */
using System;

namespace jalsaRen.Core.DataImporter.Interfaces
{
    public interface IRelatedItemsProvider
    {
        Guid[] GetRelatedModuleItems(string itemTextContent, string tableName);
    }
}
