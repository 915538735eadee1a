using System.Linq;

namespace jalsaRen.Core.GUI.Interfaces
{
    public interface IFieldControl : ISimpleFieldControl, IIsChanged, IOutlookControl, IPermissionEnabledControl, IPermissionEnabledControlBase
    {
        /// <summary>
        /// Declared here so that permission logic can toggle editing through the interface.
        /// </summary>
        bool Enabled { get; set; }

        /// <summary>
        /// Sets control value from the value given as a string.
        /// </summary>
        /// <param name="value">The string representation of the new control's value.</param>
        void SetControlValueFromString(string value);
    }
}
