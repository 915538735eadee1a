/*
 * Group box hosting a goods-in-cart grid and exposing it to printing: the box is its own single
 * printable tab page, the grid serves as the printable grid, and the record count is the grid's
 * visible row count. Relation and user setting name are always null.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using DevExpress.Data;
using DevExpress.XtraBars;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Repository;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Columns;
using jalsaRen.Core.Data;
using jalsaRen.Core.Data.Helpers;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.GUI.Common;
using jalsaRen.Core.GUI.Grid;
using jalsaRen.Core.GUI.Interfaces;
using jalsaRen.Core.GUI.Lang;
using jalsaRen.Core.GUI.SmartControls;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Xml.Base;
using jalsaRen.Core.Xml.TableDefinition;
using ZalteVel.Utils;

namespace ZalteVel.Controls
{
    #region GoodsInCartGridGroupBox

    public class GoodsInCartGridGroupBox : PrintableLangGroupBox, IPrintableTabPage, IPrintableGroupBox, IPrintableControl, IPrintableRelationsControl
    {
        public GoodsInCartGrid DataGrid { get; private set; }

        public IPrintableGrid PrintableGrid
        {
            get { return DataGrid; }
        }

        /// <summary>
        /// Yields exactly one page, this box.
        /// </summary>
        public IEnumerable<IPrintableTabPage> PrintableTabPages
        {
            get { yield return this; }
        }

        public int RecordsCount
        {
            get { return this.DataGrid.VisibleRowsCount; }
        }

        public RelationItem Relation
        {
            get { return null;}
        }

        public string UserSettingName
        {
            get { return null; }
        }

        /// <summary>
        /// Must be called before PrintableGrid or RecordsCount are used; until then DataGrid is
        /// null and RecordsCount throws.
        /// </summary>
        public void AddGrid(GoodsInCartGrid gridControl)
        {
            base.Controls.Add(gridControl);
            DataGrid = gridControl;
        }

        public GoodsInCartGridGroupBox()
        {
        }
    }

    #endregion GoodsInCartGridGroupBox
}
