/*
 * Tab page that holds a synchronization object settings instance and disposes it along with
 * itself, after the base page has been disposed.
 */
using DevExpress.XtraTab;

namespace jalsaRen.Core.Administration.Pages.SynchronizationPohodaPage.Controls
{
    internal class PohodaSetitngsTabPage : XtraTabPage
    {
        public SynchronizationObjectSettings SynchronizationObjectSettings
        {
            get;
            set;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            this.SynchronizationObjectSettings.Dispose();
        }
    }
}
