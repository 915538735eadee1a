/*
 * Printable text box contract that also exposes a read-only Field string.
 */
namespace jalsaRen.Core.Interfaces
{
    public interface IPrintableFieldControl : IPrintableTextBox
    {
        string Field { get; }
    }     
}
