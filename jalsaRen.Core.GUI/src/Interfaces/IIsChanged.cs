namespace jalsaRen.Core.GUI.Interfaces
{
    /// <summary>
    /// Specifies object which could report whether the edit area content was changed.
    /// </summary>
    public interface IIsChanged
    {
        /// <summary>
        /// This stays true after edits until MakeNotChanged resets the baseline.
        /// </summary>
        bool IsChanged { get; }

        /// <summary>
        /// Forces not to report last IsChanged state
        /// </summary>
        void MakeNotChanged();
    }
}
