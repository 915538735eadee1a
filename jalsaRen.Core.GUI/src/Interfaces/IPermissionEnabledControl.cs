namespace jalsaRen.Core.GUI.Interfaces
{
    /// <summary>
    /// Adds edit-area visibility, so a permission can hide a control instead of only disabling it.
    /// </summary>
    public interface IPermissionEnabledControl : IPermissionEnabledControlBase, IOutlookControl
    {
        /// <summary>
        /// Gets or sets whether the control is visible.
        /// </summary>
        bool IsEditAreaVisible { get; set; }
    }

    /// <summary>
    /// The minimal contract that lets permission checks find a control by its key.
    /// </summary>
    public interface IPermissionEnabledControlBase
    {
        /// <summary>
        /// Gets a string identifying access permissions connected with the control.
        /// </summary>
        string PermissionKey { get; }

        /// <summary>
        /// This is the caption shown to the user, not the stored value.
        /// </summary>
        string Text { get; set; }
    }
}
