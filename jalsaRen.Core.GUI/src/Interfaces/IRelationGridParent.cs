/*
 * A contract between relation grid tab pages and the form hosting them. The parent supplies the
 * relation items and the print-only state, and answers whether relations may be added. It raises
 * the save and link events and handles requests to link with existing or new items.
 */
using System.Windows.Forms;
using DevExpress.XtraGrid.Columns;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.GUI.EventArgs;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.Xml.Base;

namespace jalsaRen.Core.GUI.Interfaces
{
    /// <summary>
    /// Methods for relation grids (jalsaRenGridTabPage) that communication with their parents
    /// </summary>
    public interface IRelationGridParent : ILinkableDataItemContainer, IResourcesProvider
    {
        RelationItems RelationItems { get; }

        bool IsPrintOnly { get; }

        /// <summary>
        /// Both flags are optional: targetIsNewItem defaults to false and checkParentItemIsSaved
        /// defaults to true.
        /// </summary>
        bool CanAddRelationsWith(RelationItem relationItemInfo, bool targetIsNewItem = false, bool checkParentItemIsSaved = true);

        event SaveItemEventHandler AfterSaved;

        event LinkEvent LinkWithFinished;

        event LinkEvent AfterLinkWithNew;

        void RefreshRibbonControlsAndStatusBar();

        void HideRelationsControlContainer();

        /// <summary>
        /// columnsFilters maps names to ColumnFilterInfo values and may be omitted.
        /// </summary>
        void ActivateTab(string folderName, System.Collections.Generic.Dictionary<string, ColumnFilterInfo> columnsFilters = null);

        bool OnLinkWithExisting(object sender, LinkEventArgs args);

        /// <summary>
        /// Returns a bool, whereas OnAfterLinkWithNew below returns nothing.
        /// </summary>
        bool OnLinkWithNew(object sender, LinkEventArgs args);

        void OnAfterLinkWithNew(object sender, LinkEventArgs args);

        void SortRelationsMenus();
    }
}
