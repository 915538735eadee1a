using System;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using jalsaRen.Core.Data;
using jalsaRen.Core.GUI.Helpers;
using jalsaRen.Core.Interfaces;
using jalsaRen.Core.OutlookAccess;
using Xunit;
using Outlook = Microsoft.Office.Interop.Outlook;

namespace jalsaRen.Core.GUI.Tests
{
	public class CalendarInformationFillerTests
	{
		/// <summary>
		/// A store of companies and journal entries in which nothing is related to anything: every search finds no rows.
		/// </summary>
		private class EmptyStore : RealProxy
		{
			public EmptyStore() : base(typeof(IUserLicenseLocalItemStore)) { }

			public override IMessage Invoke(IMessage msg)
			{
				var call = (IMethodCallMessage)msg;
				var type = ((MethodInfo)call.MethodBase).ReturnType;
				object result = call.MethodName == "GetObjectTypes" ? ObjectTypes() : type == typeof(DataSet) ? new DataSet { Tables = { new DataTable() } } : type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
				return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
			}
		}

		private static ObjectTypeItem[] ObjectTypes()
		{
			var table = new DataTable();
			table.Columns.Add("ObjectTypeID", typeof(byte));
			table.Columns.Add("FolderName", typeof(string));
			foreach (string flag in new[] { "Categorizable", "Customizable", "IsModule", "PrivateItemsEnabled", "Active", "GDPR", "GDPRHistory", "TrackHistory", "Linkable", "SupportsWorkflow" })
			{
				table.Columns.Add(flag, typeof(bool)).DefaultValue = false;
			}
			table.Rows.Add((byte)1, "Companies");
			table.Rows.Add((byte)2, "Journal");
			return table.Rows.Cast<DataRow>().Select(row => new ObjectTypeItem(row)).ToArray();
		}

		/// <summary>
		/// An appointment filled from a contact that works for no company still gets the contact's own details in its notes.
		/// </summary>
		[Fact]
		public void AContactWithoutACompanyStillGivesItsDetailsToTheAppointmentNotes()
		{
			var outlook = new Outlook.Application();
			var appointment = new Application(outlook).GetWrapperObject(outlook.CreateItem(Outlook.OlItemType.olAppointmentItem));
			var contact = new OutlookItem(Guid.NewGuid(), "Contacts");
			contact["FileAs"] = "Novak";
			contact["TelephoneNumber1"] = "555 0123";

			// The object types are kept for the whole process: this store's are dropped again afterwards.
			ObjectTypeItem.PurgeCache();
			try
			{
				new CalendarInformationFiller((IUserLicenseLocalItemStore)new EmptyStore().GetTransparentProxy()).UpdateItemParameters(appointment, contact);
			}
			finally
			{
				ObjectTypeItem.PurgeCache();
			}

			Assert.Contains("555 0123", Convert.ToString(appointment["Body"]));
		}
	}
}
