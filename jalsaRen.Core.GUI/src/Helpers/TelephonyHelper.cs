/*
 * Thin static wrappers that pass telephony requests as remote commands through RemoteObjectCaller:
 * line status, dialing and call-feature checks, with dialing blocked when the loaded licence
 * restricts the telephony feature. IsLineOpen turns any failure into false after logging it, while
 * Call and IsCallFeatureSupported let exceptions from the remote call pass to the caller.
 */
using jalsaRen.Core.Data;
using jalsaRen.Core.Enums;
using jalsaRen.Core.Extensions;
using jalsaRen.Core.Licence;
using jalsaRen.Core.Licence.Enumerations;
using jalsaRen.Core.Remoting;
using System;
using System.Collections;
using System.Windows.Forms;
using Traysoft.AddTapi;

namespace jalsaRen.Core.GUI.Helpers
{
	public class TelephonyHelper
	{
		public static bool IsLineOpen()
		{
			try
			{
				// A null reply is treated as a closed line.
				return (bool?)RemoteObjectCaller.ExecuteCommand(RemoteCommands.IsLineOpen, new Hashtable()) ?? false;
			}
			catch (Exception ex)
			{
				Logger.LogError(string.Format("Executing of remote command {0} failed.", Enum.GetName(typeof(RemoteCommands), RemoteCommands.IsLineOpen)), ex);
				return false;
			}
		}

		public static void Call(string telephoneNumber, OutlookItem item, bool callWithNewJournal = false)
		{
			// When the licence restricts the feature, the call is dropped silently without a
			// message.
			if (IsFunctionalityRestrictedByLicense()) return;

			var parameters = new Hashtable
			{   { "TelephoneNumber", telephoneNumber },
				{ "CallWithNewJournal", callWithNewJournal },
				{ "OutlookItem", item } };

			RemoteObjectCaller.ExecuteCommand(RemoteCommands.Dial, parameters);
		}

		public static bool IsCallFeatureSupported(TapiCallFeatures tapiCallFeature)
		{
			var parameters = new Hashtable
			{   { "TapiCallFeature", tapiCallFeature } };

			// Convert.ToBoolean maps a null reply to false.
			return Convert.ToBoolean(RemoteObjectCaller.ExecuteCommand(RemoteCommands.IsTapiCallFeatureSupported, parameters));
		}

		public static bool IsFunctionalityRestrictedByLicense()
		{
			return UserLicenseLocalHelper.Instance.IsFunctionalityRestrictedByLoadedLicense(Functionality.TapiIntegration);
		}
	}
}
