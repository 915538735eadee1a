namespace jalsaRen.Core.GUI.Interfaces
{
    /// <summary>
    /// The caller gets the new text box back and can configure it further.
    /// </summary>
    public interface ICreateSingleRelationTextBoxContainer
    {
        /// <summary>
        /// Creates a SingleRelationTextBox in the control.
        /// </summary>
        /// <returns>The created instance of SingleRelationTextBox.</returns>
        jalsaRenSingleRelationTextBox CreateSingleRelationTextBox();
    }
}
