/*
 * Cart goods grid for a project, with its own saved layout key.
 */
namespace ZalteVel.Controls.Grids
{
    internal class GoodsRelatedProjectsCartRelationDataGrid : GoodsRelatedCartRelationDataGridBase
    {
        public override string LayoutStorageSubKey => "ProjectsCartsGrid";
    }
}
