using System.Windows.Forms;
using jalsaRen.Core.GUI.EventArgs;

namespace jalsaRen.Core.GUI.Interfaces
{
    /// <summary>
    /// Provides interface for containers that are used for displaying outlook items.
    /// </summary>
    public interface IOutlookItemContainer : IDataItemContainer, ISkipChildControls
    {

        /// <summary>
        /// This keeps additional field values in step between the item and its controls.
        /// </summary>
        AdditionalFieldsValueSynchronizator AdditionalFieldsValueSynchronizator { get; }

        #region Properties
        
        /// <summary>
        /// Gets whether the data item represented by the container is a new item.
        /// </summary>
        bool IsNewItem { get; }

        /// <summary>
        /// Gets indication that the controls are in the Load stage. It tells us to skip some actions whose execution is
        /// otherwise initiated by control's changes.
        /// </summary>
        bool IsLoadingControls { get; }

        /// <summary>
        /// When true, an empty field gets its initial or default value on load instead of staying
        /// empty.
        /// </summary>
        bool ForceToUseInitialOrDefaultFieldValueOnLoadWhenEmpty { get; } 

        /// <summary>
        /// Gets the parent IOutlookItemContainer of the form's parent
        /// 
        /// </summary>
        IDataItemDetailForm ParentItemDetailForm { get; }

        #endregion

        #region Methods

        /// <summary>
        /// Gets value of specified field.
        /// </summary>
        /// <param name="field">Name of the field to retrieve.</param>
        /// <returns>Current control's value.</returns>
        object GetControlValue(string field);

        /// <summary>
        /// Attaches tooltip to the container's control.
        /// </summary>
        /// <param name="toolTipText">Tooltip text to show.</param>
        /// <param name="control">Control that tooltip should be attached to.</param>
        void ShowHint(string toolTipText, Control control);

        #endregion
    }
}
