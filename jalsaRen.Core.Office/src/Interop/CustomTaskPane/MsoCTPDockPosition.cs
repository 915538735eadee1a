/*
 * Lists dock positions for a task pane, numbered by declaration order from 0 (Left) to 4
 * (Floating).
 */
namespace jalsaRen.Core.Office.Interop.CustomTaskPane
{
    public enum MsoCTPDockPosition
    {
        msoCTPDockPositionLeft,
        msoCTPDockPositionTop,
        msoCTPDockPositionRight,
        msoCTPDockPositionBottom,
        msoCTPDockPositionFloating
    }
}
