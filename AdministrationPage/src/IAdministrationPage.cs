using System.Windows.Forms;
using jalsaRen.Core.DataInterface;

namespace AdministrationPage
{
    /// <summary>
    /// <c>IAdministrationPage</c> is placeholder which makes possible to 
    /// load pages by reflection function
    /// </summary>
    public interface IAdministrationPage
    {
        /// <summary>
        /// It has a setter so a page created by reflection can receive the interface after
        /// construction.
        /// </summary>
        IAdministrationInterface AdministrationInterface { set; get; }
        bool Visible { get; }
        void Initialize();
    }
}
