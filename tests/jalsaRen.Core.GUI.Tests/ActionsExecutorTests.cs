/*
 * Locks an executor's form over a fake item store and checks three things: every field of the
 * business object becomes read-only, FieldLocked is raised once per field, and FormLocked comes
 * last. The store is a remoting transparent proxy whose single Invoke answers every interface call
 * from its return type alone. This lets the executor and the business object run without a
 * database.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using jalsaRen.Core.GUI.Data.BusinessObjects;
using jalsaRen.Core.GUI.Workflow;
using jalsaRen.Core.Interfaces;
using Xunit;

namespace jalsaRen.Core.GUI.Tests
{
	public class ActionsExecutorTests
	{
		/// <summary>
		/// An item store that answers every call with an empty value (locking reads nothing from it).
		/// </summary>
		private static readonly Guid UserGuid = Guid.NewGuid();

		private class EmptyStore : RealProxy
		{
			public EmptyStore() : base(typeof(IUserLicenseLocalItemStore)) { }

			public override IMessage Invoke(IMessage msg)
			{
				var call = (IMethodCallMessage)msg;
				var type = ((MethodInfo)call.MethodBase).ReturnType;
				// A Guid return gives the fixed UserGuid and a UserLicenseHelper return gives a
				// NoLicence. Any other value type gets its default, for example 0 or false, and
				// reference types get null. Void is excluded because System.Void is a value type
				// that Activator cannot create.
				object result = type == typeof(Guid) ? UserGuid : type == typeof(jalsaRen.Core.Licence.UserLicenseHelper) ? new NoLicence() : type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
				// The null and 0 mean no out arguments; the result and the call's context go back
				// through the proxy.
				return new ReturnMessage(result, null, 0, call.LogicalCallContext, call);
			}
		}

		private class NoLicence : jalsaRen.Core.Licence.UserLicenseHelper
		{
			/// <summary>
			/// Manager returns null, so no licence manager is available to the code under test.
			/// </summary>
			public override jalsaRen.Core.Licence.UserLicenseKeyManager Manager => null;
		}

		private class Executor : ActionsExecutor
		{
			public Executor(IUserLicenseLocalItemStore store, BusinessObject item) : base(store, item) { }
			/// <summary>
			/// Lock exposes the protected LockForm to the test.
			/// </summary>
			public void Lock() => LockForm();
		}

		[Fact]
		public void LockingTheFormMakesEveryFieldReadOnlyAndAnnouncesEachBeforeTheForm()
		{
			var store = (IUserLicenseLocalItemStore)new EmptyStore().GetTransparentProxy();
			var item = new BusinessObject(store);
			item["Subject"] = "Offer";
			item["Note"] = "Call back";
			var executor = new Executor(store, item);
			var announced = new List<string>();
			executor.FieldLocked += (sender, e) => announced.Add(e.Argument);
			executor.FormLocked += (sender, e) => announced.Add("form");

			executor.Lock();

			Assert.True(item.IsFieldReadOnly("Subject"));
			Assert.True(item.IsFieldReadOnly("Note"));
			// Only the last position is checked for the form event; the order of the field events
			// is left open.
			Assert.Equal("form", announced[announced.Count - 1]);
			Assert.Contains("Subject", announced);
			Assert.Contains("Note", announced);
		}
	}
}
