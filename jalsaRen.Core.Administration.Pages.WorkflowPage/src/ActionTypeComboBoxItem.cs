using jalsaRen.Core.Extensions;

namespace jalsaRen.Core.Administration.Pages.WorkflowPage
{
    /// <summary>
    /// Item of the action type combo box.
    /// </summary>
    internal class ActionTypeComboBoxItem
    {
        /// <summary>
        /// Constructor of the <see cref="ActionTypeComboBoxItem"/> class.
        /// </summary>
        /// <param name="action">Type of the action.</param>
        public ActionTypeComboBoxItem(string action)
        {
            Type = action;
            // The resource key is the action type prefixed with "Action", so each action type
            // needs a matching resource entry for its caption.
            Caption = ((object)this).GetResourceString("Action" + action);
        }

        /// <summary>
        /// Gets the action type.
        /// </summary>
        public string Type { get; private set; }

        /// <summary>
        /// Gets the localized caption of the action type.
        /// </summary>
        public string Caption { get; private set; }

        /// <summary>
        /// Returns the caption of the item.
        /// </summary>
        /// <returns>Caption.</returns>
        public override string ToString()
        {
            // The combo box shows the item through ToString, so the localized caption is what the
            // user sees while Type carries the stored value.
            return Caption;
        }
    }
}
