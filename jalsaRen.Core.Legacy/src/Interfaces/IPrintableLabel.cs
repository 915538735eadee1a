namespace jalsaRen.Core.Interfaces
{
    /// <summary>
    /// Implements print label
    /// </summary>
    public interface IPrintableLabel : IPrintableControl
    {
        /// <summary>
        /// Gets label
        /// </summary>
        string PrintLabel { get; }
    }
}
