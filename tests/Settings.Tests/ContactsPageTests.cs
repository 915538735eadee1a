using System;
using System.Data;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using jalsaRen.Core;
using jalsaRen.Core.Data;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.Settings.Pages.ContactsPage;
using jalsaRen.Core.Settings.UserSettingsPage;
using Xunit;

namespace Settings.Tests
{
	public class ContactsPageTests
	{
		/// <summary>An item store that answers every call with an empty value (a user of no groups, no permissions stored).</summary>
		private class EmptyStore : RealProxy
		{
			public EmptyStore() : base(typeof(IUserLicenseLocalItemStore)) { }

			public override IMessage Invoke(IMessage msg)
			{
				var call = (IMethodCallMessage)msg;
				var type = ((MethodInfo)call.MethodBase).ReturnType;
				object result = type == typeof(jalsaRen.Core.Licence.UserLicenseHelper) ? new NoLicence() : type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
				// The signed-in user is found, with no groups or permissions.
				if (call.MethodName == "SearchItemsIdentifiers")
					result = new[] { new ItemVersion(Guid.Empty, "Users", 1, ItemState.isUpdated) };
				else if (call.MethodName == "GetObjectTypes")
				{
					var types = new DataTable { Columns = { { "ObjectTypeID", typeof(byte) }, "FolderName" } };
					foreach (string flag in new[] { "Categorizable", "Customizable", "IsModule", "PrivateItemsEnabled", "Active", "GDPR", "GDPRHistory", "TrackHistory", "Linkable", "SupportsWorkflow" })
						types.Columns.Add(flag, typeof(bool)).DefaultValue = false;
					result = new[] { new ObjectTypeItem(types.Rows.Add((byte)1, "Groups")) };
				}
				else if (type == typeof(DataSet))
					result = new DataSet { Tables = { new DataTable() } };
				else if (type.IsArray)
					result = Array.CreateInstance(type.GetElementType(), 0);
				return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
			}
		}

		private class NoLicence : jalsaRen.Core.Licence.UserLicenseHelper
		{
			public override jalsaRen.Core.Licence.UserLicenseKeyManager Manager => null;
		}

		private static Control Find(Control page, string name) => page.Controls.Find(name, true)[0];

		/// <summary>
		/// With automatic contact sync stored as on but the database not ready, the page opens with the sync options
		/// locked: loading the stored values does not enable the options that depend on automatic sync again.
		/// </summary>
		[Fact]
		public void SyncOptionsStayLockedWhenTheDatabaseIsNotReady()
		{
			bool stored = ApplicationSettings.AutomaticContactSynchronization, synchronized = ApplicationSettings.Synchronized;
			ApplicationSettings.AutomaticContactSynchronization = true;
			ApplicationSettings.Synchronized = false;
			try
			{
				Assert.True(ApplicationSettings.AutomaticContactSynchronization);
				Assert.False(ApplicationSettings.IsDatabaseReady);
				using (var page = new ContactsPage())
				{
					((IUserSettingsPage)page).Initialize((IUserLicenseLocalItemStore)new EmptyStore().GetTransparentProxy(), false);
					Assert.True(((CheckEdit)Find(page, "chkFullAutomaticSynchronization")).Checked);
					foreach (var name in new[] { "chkFullAutomaticSynchronization", "chkDoNotSyncPrivateContacts", "chkDoNotSyncNewContactsFromOutlook", "chkSynchronizationCondition", "tbCondition", "btnCondition" })
					{
						Assert.False(Find(page, name).Enabled, name);
					}
				}
			}
			finally
			{
				ApplicationSettings.AutomaticContactSynchronization = stored;
				ApplicationSettings.Synchronized = synchronized;
			}
		}
	}
}
