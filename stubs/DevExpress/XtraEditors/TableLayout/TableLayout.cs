// Stand-in for DevExpress XtraEditors.TableLayout (not the real library): plain .NET written from what this project calls.
// Item templates: rows, columns and text/image elements bound to fields, used to lay out list and tile items.
using System.Collections.Generic;
using System.Drawing;
using DevExpress.Utils;

namespace DevExpress.XtraEditors.TableLayout
{
    public enum TableDefinitionLengthType { Pixel, Star, Auto }

    public class TableDefinitionLength
    {
        public double Value { get; set; } = 1;
        public TableDefinitionLengthType Type { get; set; } = TableDefinitionLengthType.Star;
    }
    public class TableColumnDefinition { public TableDefinitionLength Length { get; } = new TableDefinitionLength(); public int PaddingLeft { get; set; } public int PaddingRight { get; set; } }
    public class TableRowDefinition { public TableDefinitionLength Length { get; } = new TableDefinitionLength(); public int PaddingTop { get; set; } public int PaddingBottom { get; set; } }
    public class TableSpan { public int RowIndex { get; set; } public int ColumnIndex { get; set; } public int RowSpan { get; set; } = 1; public int ColumnSpan { get; set; } = 1; }


    public class TemplatedItemElementImageOptions
    {
        public Image Image { get; set; }
        public DevExpress.Utils.Svg.SvgImage SvgImage { get; set; }
        public Size SvgImageSize { get; set; }
        public TileItemImageScaleMode ImageScaleMode { get; set; }
        public TileItemContentAlignment ImageAlignment { get; set; }
        public Size ImageSize { get; set; }
    }

    /// <summary>Appearances of an element in its states.</summary>
    public class TileItemElementAppearances
    {
        public AppearanceObject Normal { get; } = new AppearanceObject();
        public AppearanceObject Hovered { get; } = new AppearanceObject();
        public AppearanceObject Selected { get; } = new AppearanceObject();
        public AppearanceObject Pressed { get; } = new AppearanceObject();
    }

    /// <summary>One text or image cell of a template, shown from a field.</summary>
    public class TemplatedItemElement
    {
        public string Text { get; set; } = "";
        public string FieldName { get; set; } = "";
        public int ColumnIndex { get; set; }
        public int RowIndex { get; set; }
        public int ColumnSpan { get; set; } = 1;
        public int RowSpan { get; set; } = 1;
        public TileItemContentAlignment TextAlignment { get; set; }
        public TileItemContentAlignment ImageAlignment { get; set; }
        public TemplatedItemElementImageOptions ImageOptions { get; } = new TemplatedItemElementImageOptions();
        public TileItemElementAppearances Appearance { get; } = new TileItemElementAppearances();
        public bool Visible { get; set; } = true;
        public string Name { get; set; }
    }

    public class ItemTemplateBaseCollection : List<ItemTemplateBase> { }

    public class ItemTemplateBase
    {
        public string Name { get; set; }
        public List<TableColumnDefinition> Columns { get; } = new List<TableColumnDefinition>();
        public List<TableRowDefinition> Rows { get; } = new List<TableRowDefinition>();
        public List<TemplatedItemElement> Elements { get; } = new List<TemplatedItemElement>();
        public List<TableSpan> Spans { get; } = new List<TableSpan>();
    }
}

namespace DevExpress.XtraEditors
{
    public enum TileItemContentAlignment { Default, TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight, Manual }
    public enum TileItemImageScaleMode { Default, NoScale, Stretch, StretchHorizontal, StretchVertical, ZoomInside, ZoomOutside, Squeeze }
}
