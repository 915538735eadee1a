/*
 * Lists limits on changing a pane's docking, numbered by declaration order from 0 (None) to 3
 * (NoVertical).
 */
namespace jalsaRen.Core.Office.Interop.CustomTaskPane
{
    public enum MsoCTPDockPositionRestrict
    {
        msoCTPDockPositionRestrictNone,
        msoCTPDockPositionRestrictNoChange,
        msoCTPDockPositionRestrictNoHorizontal,
        msoCTPDockPositionRestrictNoVertical
    }
}
