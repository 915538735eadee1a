// Stand-in for DevExpress XtraEditors.Controls (not the real library): plain .NET written from what this project calls.
namespace DevExpress.XtraEditors.Controls
{
    public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003, NoOutsideTopSides }
    public enum ButtonPredefines { Ellipsis, Glyph, Down, Up, Left, Right, Combo, SpinUp, SpinDown, SpinLeft, SpinRight, Minus, Plus, Redo, Undo, Delete, OK, Close, DropDown, Search, Clear, Separator, ComboConstrained }
    public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }
    public enum PictureSizeMode { Clip, Stretch, Zoom, Squeeze, StretchHorizontal, StretchVertical }
    public enum PictureStoreMode { Default, Image, ByteArray }
    public enum CheckStyles { Standard, Radio, UserDefined, Style1, Style2 }
    public enum StyleIndeterminate { Grayed, Unchecked, Checked, Inactive }
    public enum EditValueChangedFiringMode { Default, Buffered }
    public enum CameraMenuItemVisibility { Auto, Always, Never }
    public enum ExceptionMode { Default, DisplayError, ThrowException, NoAction, Ignore }
    public enum ShowDropDown { Never, SingleClick, DoubleClick }
    public enum ProgressViewStyle { Solid, Broken }
    public enum ItemCheckingMode { Default, SingleClick }
    public enum BestFitMode { None, BestFit, BestFitResizePopup }
    public enum SearchMode { OnlyInPopup, AutoComplete, AutoFilter, AutoSearch }
}

namespace DevExpress.XtraEditors
{
    public enum ImageLocation { Default, TopCenter, MiddleLeft, MiddleCenter, MiddleRight, BottomCenter, TopLeft, TopRight, BottomLeft, BottomRight }
}
