namespace jalsaRen.Core.Xml.Actions
{
    /// <summary>
    /// How a workflow action or requirement binds the users of a role group.
    /// </summary>
    public enum CompletionLevel
    {
        /// <summary>
        /// The action does not concern the user; it is skipped.
        /// </summary>
        DoNothing,
        /// <summary>
        /// The user is told and may go on without fulfilling the action.
        /// </summary>
        CanIgnore,
        /// <summary>
        /// The user must fulfil the action.
        /// </summary>
        CannotIgnore
    }
}
