namespace jalsaRen.Core.GUI.Interfaces
{
    /// <summary>
    /// Specifies objects which could skip child controls when iterating through them.
    /// </summary>
    public interface ISkipChildControls
    {
        /// <summary>
        /// When true, iteration over controls does not descend into this container's children.
        /// </summary>
        bool SkipChildControls { get; }
    }
}
