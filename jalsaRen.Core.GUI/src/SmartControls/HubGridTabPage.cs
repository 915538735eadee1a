/*
 * Shows the hub view grid for the parent item as one tab page. The constructor keeps the relation
 * items and optional bar manager. CreateDataGrid passes both into the grid, and
 * GetRelatedRecordsCount passes the items to a data provider that counts hub records. The page is
 * tied to no single relation (Relation returns null) and is never restricted by licence.
 * InitializePage sets the title and icon, then either calls DisplayData(false) for print-only
 * parents or sets the caption.
 */
using jalsaRen.Core.GUI.Bars;
using jalsaRen.Core.GUI.Grid;
using jalsaRen.Core.GUI.Grid.Data;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Xml.Base;
using jalsaRen.Resources;
using System.Drawing;
using Image = System.Drawing.Image;

namespace jalsaRen.Core.GUI.SmartControls
{
    /// <summary>Page of tab containing <see cref="HubViewRelationGrid"/>.</summary>
    public class HubGridTabPage : jalsaRenGridTabPageBase
    {
        private readonly RelationItems relationItems;
        private readonly BarManager barManager;

        public HubGridTabPage(IRelationGridParent relationGridParent, IUserLicenseLocalItemStore itemStore, RelationItems items, BarManager barManager = null)
            : base(relationGridParent, itemStore)
        {
            this.relationItems = items;
            this.barManager = barManager;

            Font headerFont = this.Appearance.Header.Font;
            // Font is immutable, so a new bold Font with the same family and size replaces the
            // header font instead of changing it in place.
            this.Appearance.Header.Font = new Font(headerFont.FontFamily, headerFont.Size, FontStyle.Bold);
        }

        /// <summary>
        /// The settings key is the parent's folder name plus "HubView", so each folder keeps its
        /// own hub grid layout.
        /// </summary>
        public override string UserSettingName => this.RelationGridParent.FolderName + "HubView";

        public override RelationItem Relation => null;

        public override bool IsFunctionalityRestrictedByLicence => false;

        protected override void InitializeTabIcons()
        {
            this.originalImage = ResourceManager.Instance.GetIconAsBitmap("Hub", IconSizes.Size12);
            this.grayScaleImage = Common.Design.MakeGrayscale(this.originalImage);
        }

        protected override IGridTabPageDataGrid CreateDataGrid()
        {
            HubViewRelationGrid grid = new HubViewRelationGrid();

            grid.InitGrid(this.ItemStore, this.RelationGridParent, this.relationItems, this.barManager);

            // Classic style is forced after InitGrid, so it applies to the grid once it is fully
            // initialised.
            if (this.UseClassicStyle)
            {
                grid.ForceClassicVisualStyle();
            }

            return grid;
        }

        protected override void SetPageCaptionFromGrid()
        {
            // The caption is not read from the grid; it goes through the base class's asynchronous
            // caption path.
            base.SetPageCaptionAsync();
        }

        public override void InitializePage()
        {
            base.InitializePage();

            this.PageTitle = ResourceManager.GetResourceString("Hub");
            this.SetTabIcon(this.RelationGridParent.DataItemCreated);

            if (this.RelationGridParent.IsPrintOnly)
            {
                this.DisplayData(false);
            }
            else
            {
                this.SetPageCaption();
            }
        }

        protected override int GetRelatedRecordsCount()
        {
            // A new provider is built on each call, scoped to the parent item's guid and the
            // relation items, so the count reflects the current store.
            return new HubViewGridDataProviderBase(this.ItemStore, this.RelationGridParent.ItemGuid, this.relationItems.Items).GetHubViewDataCount();
        }
    }
}
