/*
 * Visible row collection that can be truncated to the first N entries, can move a list source row
 * to the first position, and can be cloned. Every operation works on the visible-to-source mapper,
 * which is first switched from an identity mapping to an explicit one.
 */
using DevExpress.Data;
using DevExpress.Data.Helpers;

namespace jalsaRen.Core.GUI.Base.Filtering
{
    public class SelectTopNVisibleListSourceRowCollection : VisibleListSourceRowCollection
    {
        public SelectTopNVisibleListSourceRowCollection(DataControllerBase dataController) : base(dataController)
        {
        }

        public void ApplyRowRestriction(int rowRestriction)
        {
            // Example: with a limit of 100 and 250 visible rows, only the first 100 mapped source
            // rows are kept; with 80 visible rows nothing changes.
            if (VisibleRowCount <= rowRestriction)
                return;
            var mapper = GetVisibleToSourceRowsMapper();
            int[] visibleItems = mapper.ToArray(),
                  targetItems = new int[rowRestriction];
            for (int i = 0; i < rowRestriction; ++i)
            {
                targetItems[i] = visibleItems[i];
            }
            this.Assign(targetItems, rowRestriction);
        }

        public void MoveRowToTop(int listSourceRow)
        {
            var visibleListSourceRowsMapper = GetVisibleToSourceRowsMapper();
            // The first argument is a list source row, not a visible index.
            visibleListSourceRowsMapper.MoveVisiblePosition(listSourceRow, 0);
        }

        public SelectTopNVisibleListSourceRowCollection Clone()
        {
            SelectTopNVisibleListSourceRowCollection clonedCollection = 
                new SelectTopNVisibleListSourceRowCollection(this.controller);
            // An empty collection yields an empty clone without touching the mapper.
            if (VisibleRowCount > 0)
            {
                var mapper = GetVisibleToSourceRowsMapper();
                clonedCollection.Assign(mapper.ToArray());
            }
            return clonedCollection;
        }

        private VisibleToSourceRowsMapper GetVisibleToSourceRowsMapper()
        {
            // An identity mapping is made explicit before the mapper is obtained for editing.
            if (IsIdentity)
                ForceNonIdentity();
            return base.GetMapperForSetRange();
        }
    }
}
