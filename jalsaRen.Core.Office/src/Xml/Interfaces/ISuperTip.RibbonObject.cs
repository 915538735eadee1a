/*
 * Groups the Id, Tag and GetSuperTip strings of an internal ribbon object, each one settable.
 */
namespace jalsaRen.Core.Office.Xml.Interfaces
{
    interface ISuperTipRibbonObject
    {
        string Id { get; set; }

        string Tag { get; set; }

        string GetSuperTip { get; set; }
    }
}
