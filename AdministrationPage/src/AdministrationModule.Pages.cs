/*
 * Holds the page array that Load in the other part of AdministrationModule fills, and an edit
 * ability that defaults to Nothing.
 */
using System.Windows.Forms;
using System.Resources;

namespace AdministrationPage
{
    public partial class AdministrationModule
    {
        private AdministrationPage[] _Pages;
        public AdministrationPage[] Pages
        {
            get { return _Pages; }
        }

        public virtual AdminPageEditVisibilyEnum EditAbility
        {
            get { return AdminPageEditVisibilyEnum.Nothing; }
        }
    }
}
