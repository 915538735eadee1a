/*
 * A contract for formatters that set a grid cell's display text for the format strings they
 * accept.
 */
using DevExpress.XtraGrid.Views.Base;
using System;

namespace jalsaRen.Core.GUI.Grid.Helpers.Formating
{
    interface ICellFormatter
    {
        void FormatCell(CustomColumnDisplayTextEventArgs e, Guid? unit, string format);

        bool HandlesFormat(string format);
    }
}
