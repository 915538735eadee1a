using System;
using DevExpress.Utils.Menu;

namespace jalsaRen.Core.GUI.Interfaces
{
    public interface IDataGrid
    {
        /// <summary>
        /// Gets name of the table on witch
        /// the grid data recieved is based on
        /// </summary>
        string TableName { get; }

        /// <summary>
        /// Specifies whether data grid displays
        /// only one type of data
        /// </summary>
        bool IsSingleTypeDataGrid { get; }

        /// <summary>
        /// Specifies whether specific menu items
        /// can be generated for particular data grid
        /// </summary>
        bool IsCustomMenuSupported { get; }

        /// <summary>
        /// Gets count of visible rows 
        /// (filtered + group summaries)
        /// </summary>
        int VisibleRowsCount { get; }

        /// <summary>
        /// waitOnData defaults to true, so callers that omit it print only after data is available.
        /// </summary>
        void BulkPrint(bool waitOnData = true);

        /// <summary>
        /// Only data rows are returned; group rows are not included.
        /// </summary>
        int[] GetSelectedDataRowHandles();

        /// <summary>
        /// Indicates if export all can be performed.
        /// </summary>
        /// <returns>true if export all can be performed, false otherwise.</returns>
        bool CanExportAllRows();

        /// <summary>
        /// Returns null when the row handle has no item GUID, for example on a group row.
        /// </summary>
        Guid? GetDataRowItemGuid(int rowHandle);

        /// <summary>
        /// Each Create method returns a new menu item; its identifier is expected to come from
        /// GridMenuItemConstants.
        /// </summary>
        DXMenuItem CreateSendMailMenuItem();

        DXMenuItem CreateExistingMenuItem();

        DXMenuItem CreateNewMenuItem();

        DXMenuItem CreateOpenMenuItem();

        DXMenuItem CreateOpenProjectMenuItem();

        DXMenuItem CreateRemoveMenuItem();

        DXMenuItem CreateSaveToDiskMenuItem();

        DXMenuItem CreatePrintMenuItem();

        /// <summary>
        /// Both submenus come back through out parameters, so a single call fills in the new-link
        /// and existing-link menus together.
        /// </summary>
        void CreateLinkWithMenuItems(out DXSubMenuItem linkWithNew, out DXSubMenuItem linkWithExisting);

        DXMenuItem CreateSetupIndividualDiscountMenuItem();

        DXMenuItem CreateSendByMailMenuItem();

        DXMenuItem CreateEmailReplyMenuItem();

        DXMenuItem CreateEmailReplyToAllMenuItem();

        DXMenuItem CreateEmailForwardMenuItem();

        DXMenuItem CreateEmailCampaignStatisticsMenuItem();

        DXMenuItem CreateBulkPrintMenuItem();

        DXSubMenuItem CreateFollowUpMenuItem();

        DXSubMenuItem CreateImportMenuItem();

        DXSubMenuItem CreateExportMenuItem();

        DXMenuItem CreateImport2OutlookMenuItem();

        DXMenuItem CreateOpenSynchronizedItemInOutlookMenuItem();

        /// <summary>
        /// The check item shows the current synchronization state as a toggle.
        /// </summary>
        DXMenuCheckItem CreateSynchronizeWithOutlookMenuItem();

        DXMenuItem CreateOpenIneWayMenuItem();

        DXMenuItem CreateCopyRecordMenuItem();

        DXMenuItem CreateCopyAndMergeRecordsMenuItem();

        DXMenuItem CreateSendAsPdfMenuItem();
        DXMenuItem CreateExportToWordMenuItem();

        DXMenuCheckItem CreateActiveMenuItem();

        DXMenuItem CreateExtendedNewMenuItem();

        DXMenuCheckItem CreateToggleItemsOfflineStateMenuItem();

        DXMenuCheckItem CreateGdprMenuItem();

        DXMenuItem CreateSendCalendarInvitationMenuItem();

        DXMenuItem CreateMarkTasksAsCompletedMenuItem();

        DXSubMenuItem CreateConvertCalendarMenuItem();

        DXMenuItem CreateRefreshMenuItem();

        DXSubMenuItem CreateReportsMenuItem();

        DXSubMenuItem CreateCategoriesMenuItem();
    }
}
