/*
 * Printable control contract that supplies its text for printing through PrintText.
 */
namespace jalsaRen.Core.Interfaces
{
    public interface IPrintableTextBox : IPrintableControl
    {
        string PrintText { get; }
    }
}
