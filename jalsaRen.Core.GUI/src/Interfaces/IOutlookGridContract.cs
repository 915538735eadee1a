using System;

namespace jalsaRen.Core.GUI.Interfaces
{
    /// <summary>
    /// Modules that return control for this interface (<see cref="jalsaRen.Core.Modules.Interfaces.IModule.MainControl"/>) can declare menu items
    /// whose actions for particular modules are handled within control itself.
    /// </summary>
    public interface IOutlookGridContract : IOutlookModuleActions, IDisposable
    {
        #region Methods

        /// <summary>
        /// Focus control related to <see cref="IOutlookGridContract">main data grid</see>.
        /// </summary>
        void Focus();

        /// <summary>
        /// Load data to main control.
        /// </summary>
        void LoadData();

        /// <summary>
        /// Load data to main control asynchronously.
        /// </summary>
        void LoadDataAsync();

        /// <summary>
        /// Validate control values.
        /// </summary>
        void Validate();

        #endregion
    }
}
