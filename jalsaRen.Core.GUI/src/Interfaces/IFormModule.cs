/*
 * A module contract that builds the UI pieces for one kind of record. It creates the detail form,
 * relation tab pages and relation grids, the copy rules, and a detail container per layout type.
 * CreateForm takes the item store and form manager. Its parameters table, item GUID and print-only
 * flag are optional and default to null, null and false.
 */
using System.Collections;
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Base;
using jalsaRen.Core.GUI.Data.BusinessObjects;
using jalsaRen.Core.GUI.Dialogs;
using jalsaRen.Core.GUI.Enums;
using jalsaRen.Core.GUI.Forms;
using jalsaRen.Core.GUI.Layout;
using jalsaRen.Core.GUI.Modules;
using jalsaRen.Core.GUI.SmartControls;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Modules.Interfaces;
using jalsaRen.Core.Xml.Actions;
using jalsaRen.Core.Xml.Base;
using jalsaRen.Core.Xml.ItemOperations;
using System;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraLayout;
using RelationItem = jalsaRen.Core.Xml.Base.RelationItem;

namespace jalsaRen.Core.GUI.Interfaces
{
    public interface IFormModule : IModule
    {

        /// <summary>
        /// Create outlook form
        /// </summary>
        OutlookForm CreateForm(IUserLicenseLocalItemStore itemStore, IFormManager formManager, Hashtable parameters = null, Guid? itemGuid = null, bool isPrintOnly = false);

        /// <summary>
        /// Returns the copy rules this module supplies for its records.
        /// </summary>
        CopyItemRules GetCopyItemRules();
        /// <summary>
        /// Builds the tab page for one relation item, given the item store and the parent that
        /// hosts relation grids.
        /// </summary>
        jalsaRenGridTabPage CreateGridTabPage(IUserLicenseLocalItemStore itemStore, IRelationGridParent RelationGridParent, RelationItem item);

        /// <summary>
        /// Creates relation grid
        /// </summary>
        IGridTabPageDataGrid CreateRelationGrid(IDataItemDetailForm outlookForm, RelationItem relationItem, jalsaRen.Core.Xml.TableDefinition.TableView tableView);

        /// <summary>
        /// Gets the new item detail container.
        /// </summary>
        /// <param name="layoutType">Type of the layout.</param>
        /// <returns></returns>
        ItemDetailContainerBase GetItemDetailContainer(LayoutTypes layoutType);

    }
}
