/*
 * Management store used by the Pohoda synchronization page. It reports the fixed client version
 * "SynchronizationWithPohoda" and does not raise triggers, so the settings provider sends
 * trigger-raising writes to a separate store. ExecuteWithClientVersion runs the action on this
 * store only for that exact version and throws NotImplementedException for any other.
 */
using jalsaRen.Core.Administration.AdministrationPage;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.WebService;

using System;


namespace jalsaRen.Core.Administration.Pages.SynchronizationPohodaPage
{
    internal class SynchronizationItemStore : jalsaRenWSManagementStore, IClientVersionAwareItemStore
    {
		public SynchronizationItemStore(Connection connection)
            : base(connection)
        { }


        protected override bool RaiseTriggers => false;  // Trigger raising is handled in other class

        protected override string ClientVersion => "SynchronizationWithPohoda";


        public void ExecuteWithClientVersion(string clientVersion, Action<IItemStore> action)
        {
            if (clientVersion != ClientVersion)
            {
				throw new NotImplementedException();
			}

			action.Invoke(this);
        }
    }
}
