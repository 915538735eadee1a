/*
 * Reads and writes the private visibleListSourceRows and visibleListSourceRowsFilterCache fields
 * of DevExpress DataController through ReflectionHelper. This lets a controller install its own
 * SelectTopNVisibleListSourceRowCollection instances. Each accessor throws
 * InvalidOperationException when ReflectionHelper reports failure.
 */
using DevExpress.Data;

namespace jalsaRen.Core.GUI.Base.Filtering
{
    public static class ISelectTopNDataControllerExtensions
    {
        public static void SetVisibleListSourceRows(this ISelectTopNDataController instance, SelectTopNVisibleListSourceRowCollection value)
        {
            // The field is looked up on DataController, so instance must derive from that class
            // for the write to succeed.
            if (ReflectionHelper.SetPrivateMemberOfClass(instance, typeof(DataController), "visibleListSourceRows", value) == false)
            {
                throw new System.InvalidOperationException("Could not set visibleListSourceRows");
            }
        }

        public static VisibleListSourceRowCollection GetVisibleListSourceRowsFilterCache(this ISelectTopNDataController instance)
        {
            // The cached value can be null; SelectTopNGridDataController checks for null before
            // using it.
            if (ReflectionHelper.GetNonPublicFieldValue(instance, typeof(DataController), "visibleListSourceRowsFilterCache", out VisibleListSourceRowCollection visibleListSourceRowsFilterCache) == false)
            {
                throw new System.InvalidOperationException("Could not obtain visibleListSourceRowsFilterCache");
            }
            return visibleListSourceRowsFilterCache;
        }

        public static void SetVisibleListSourceRowsFilterCache(this ISelectTopNDataController instance, SelectTopNVisibleListSourceRowCollection value)
        {
            if (ReflectionHelper.SetPrivateMemberOfClass(instance, typeof(DataController), "visibleListSourceRowsFilterCache", value) == false)
            {
                throw new System.InvalidOperationException("Could not set visibleListSourceRowsFilterCache");
            }
        }
    }
}
