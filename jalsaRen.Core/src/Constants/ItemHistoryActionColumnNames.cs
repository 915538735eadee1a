/*
 * Column names beginning with "$", for item-history actions.
 */
namespace jalsaRen.Core.Constants
{
    public class ItemHistoryActionColumnNames
    {
        public const string ITEM_CREATED_COLUMN_NAME = "$ItemCreated";
        public const string DOCUMENT_REVISION_CREATED_COLUMN_NAME = "$DocumentRevisionCreated";
    }
}
