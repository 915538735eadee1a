/*
 * Cart goods grid for a lead, saving layout under its own key.
 */
namespace ZalteVel.Controls.Grids
{
    internal class GoodsRelatedLeadsCartRelationDataGrid : GoodsRelatedCartRelationDataGridBase
    {
        public override string LayoutStorageSubKey => "LeadsCartsGrid";
    }
}
