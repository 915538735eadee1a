/*
 * Declares what an administration module exposes: its name, its pages, its host interface, and a
 * way to show one item's detail.
 */
using jalsaRen.Core.DataInterface;

namespace AdministrationPage
{
    /// <summary>
    /// Common interface for administration modules
    /// </summary>
    public interface IAdministrationModule
    {
        IAdministrationInterface AdministrationInterface { get; }

        AdministrationPage[] Pages { get; }

        void ShowDetail(jalsaRenWSManagementStore connection, OutlookItem diItem);

        string Name { get; }
    }
}
