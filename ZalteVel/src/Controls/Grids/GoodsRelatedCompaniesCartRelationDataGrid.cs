namespace ZalteVel.Controls.Grids
{
    /// <summary>
    /// Grid with Cart related goods that are related to the company via the Project.
    /// </summary>
    internal class GoodsRelatedCompaniesCartRelationDataGrid : GoodsRelatedCartRelationDataGridBase
    {
        /// <summary>
        /// Separate key so the companies grid keeps its own saved layout.
        /// </summary>
        public override string LayoutStorageSubKey => "CompaniesCartsGrid";
    }
}
