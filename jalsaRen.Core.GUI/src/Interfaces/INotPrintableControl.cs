namespace jalsaRen.Core.Interfaces
{
    /// <summary>
    /// Marks a control that is left out when a form is printed.
    /// </summary>
    public interface INotPrintableControl
    {
    }
}
