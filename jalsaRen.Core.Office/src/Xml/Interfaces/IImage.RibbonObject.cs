/*
 * Groups the Id, Tag and GetImage strings of an internal ribbon object, each one settable.
 */
namespace jalsaRen.Core.Office.Xml.Interfaces
{
    interface IImageRibbonObject
    {
        string Id { get; set; }

        string Tag { get; set; }

        string GetImage { get; set; }
    }
}
