/*
 * Writes per-user registry settings built from OfficeUtils.OfficeVersion. For OfficeVersionType
 * values from Office2013 up, it makes sure "jalsaRenAddin.Connect" is 1 under the
 * DoNotDisableAddinList key. For any version but Office2003, it creates the Trusted Protocols key
 * for "jalsaren:". Both paths open an existing key before trying to create one, and log an
 * UnauthorizedAccessException as a warning instead of throwing.
 */
using jalsaRen.Core.Enums;
using Microsoft.Win32;
using System;


namespace jalsaRen.Core
{
	public static class CompatibilityResolver
	{
		private const string _keyName = "jalsaRenAddin.Connect";
		private const string _protocolString = "jalsaren:";

		public static void ResolveAll(OfficeVersionType officeVersionType)
		{
			PreventCustomUrlProtocolSecurityWarning(officeVersionType);
			AddIntoDoNotDisableAddinList(officeVersionType);
		}

		static private void AddIntoDoNotDisableAddinList(OfficeVersionType officeVersionType)
		{
			// Writes 1 only when the stored value does not already convert to 1; a missing value
			// converts to 0 and so gets written.
			void CheckValue(RegistryKey key)
			{
				object valueObject = key.GetValue(_keyName);
				if (Convert.ToInt32(valueObject) == 1) { return; }
				key.SetValue(_keyName, 1);
			}

			if (officeVersionType < OfficeVersionType.Office2013) { return; }

			string mainKeyPath = @"SOFTWARE\Microsoft\Office\" + OfficeUtils.OfficeVersion + @"\Outlook\Resiliency\DoNotDisableAddinList";
			try
			{
				using (RegistryKey mainKey = Registry.CurrentUser.OpenSubKey(mainKeyPath, false))
				{
					if (mainKey != null)
					{
						CheckValue(mainKey);
						return;
					}
				}

				using (RegistryKey mainKey = Registry.CurrentUser.CreateSubKey(mainKeyPath))
				{
					if (mainKey == null)
					{
						Console.WriteLine("Unable to create DoNotDisableAddinList key");
					}
					CheckValue(mainKey);
				}
			}
			catch (UnauthorizedAccessException ex)
			{
				Logger.LogWarning("Unable to create registry key '" + mainKeyPath + "'", ex);
			}
		}

		static private void PreventCustomUrlProtocolSecurityWarning(OfficeVersionType officeVersionType)
		{
			if (officeVersionType == OfficeVersionType.Office2003) { return; }

			var regeditKeyPath = @"SOFTWARE\Policies\Microsoft\Office\" + OfficeUtils.OfficeVersion + @"\Common\Security\Trusted Protocols\All Applications\" + _protocolString;

			// The key's existence is itself the setting and no value is written inside it, so
			// finding the key means there is nothing left to do.
			using (RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(regeditKeyPath, false))
			{
				if (registryKey != null)
				{
					return;
				}
			}

			try
			{
				using (RegistryKey registryKey = Registry.CurrentUser.CreateSubKey(regeditKeyPath))
				{
					if (registryKey == null)
					{
						Console.WriteLine("Unable to prevent custom URL protocol security warning");
					}
				}
			}
			catch (UnauthorizedAccessException ex)
			{
				Logger.LogWarning("Unable to create registry key '" + regeditKeyPath + "'", ex);
			}
		}
	}
}
