/*
 * Declares the handler signature used when a list item is selected.
 */
namespace dorveTra.Controls.Base
{
    public delegate void JalsarenItemSelectedEventHandler(object sender, JalsarenItemSelectedEventArgs e);
}
