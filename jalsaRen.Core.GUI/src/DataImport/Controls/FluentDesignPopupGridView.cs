/*
 * FluentDesignGridView variant for popup lists. After the base constructor applies the style
 * sizes, it sets a row height of 26 for every style and turns off the focus rectangle.
 */
namespace jalsaRen.Core.GUI.DataImport.Controls
{
    using System.ComponentModel;
    using DevExpress.XtraGrid.Views.Grid;

    public class FluentDesignPopupGridView : FluentDesignGridView
    {
        public FluentDesignPopupGridView()
        {
            this.RowHeight = 26;
            this.FocusRectStyle = DrawFocusRectStyle.None;
        }

        /// <summary>
        /// Hidden from designer serialization, like the row heights in the base view.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override DrawFocusRectStyle FocusRectStyle
        {
            get => base.FocusRectStyle;
            set => base.FocusRectStyle = value;
        }
    }
}
