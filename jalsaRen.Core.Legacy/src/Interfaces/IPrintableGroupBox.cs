namespace jalsaRen.Core.Interfaces
{
    /// <summary>
    /// Implements print label
    /// </summary>
    public interface IPrintableGroupBox : IPrintableControl
    {
        /// <summary>
        /// Gets group box label
        /// </summary>
        string PrintLabel { get; }
    }
}
