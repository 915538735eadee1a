// Stand-in for DevExpress Data (not the real library): plain .NET written from what this project calls.
namespace DevExpress.Data
{
    public enum ColumnSortOrder { None, Ascending, Descending }
    public enum UnboundColumnType { Bound, Integer, Decimal, DateTime, String, Boolean, Object }
    public enum SummaryItemType { Sum, Min, Max, Count, Average, Custom, None }
}

namespace DevExpress.Data
{
    /// <summary>Called when an asynchronous data operation ends, with its result.</summary>
    public delegate void OperationCompleted(object arguments);
}

namespace DevExpress.Data
{
    /// <summary>The value of a cell whose row is still being read.</summary>
    public sealed class NotLoadedObject
    {
        public static readonly NotLoadedObject Instance = new NotLoadedObject();
        NotLoadedObject() { }
        public override string ToString() => "";
    }
}

namespace DevExpress.Utils
{
}
