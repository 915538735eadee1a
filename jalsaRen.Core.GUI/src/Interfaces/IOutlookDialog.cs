using System.Windows.Forms;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core.GUI.Interfaces
{
    /// <summary>
    /// Provides properties for method <see cref="OutlookForm.CreateDialog"/>
    /// </summary>
    public interface IOutlookDialog : IWin32Window
    {
        #region Properties

        /// <summary>
        /// Gets the manager of the form - usually a module
        /// </summary>
        IFormManager FormManager { get; }

        /// <summary>
        /// Gets manager of user licence
        /// local items storage.
        /// </summary>
        IUserLicenseLocalItemStore ItemStore { get; }

        #endregion
    }
}
