/*
 * Declares the event contract for controls that report a selected item.
 */
namespace dorveTra.Controls.Base
{
    internal interface IeWayItemListControl
    {
        event JalsarenItemSelectedEventHandler JalsarenItemSelected;
    }
}
