using System.Windows.Forms;
using jalsaRen.Core;
using Microsoft.Win32;

namespace UserSettingsPage
{
	/// <summary>
	/// The two path fields are public and writable, so a caller can redirect every user-setting
	/// read and write.
	/// </summary>
	public class UserSettingUtility
	{
		public string REGISTRY_PATH = @"Software\Zentavo\jalsaRen Outlook Client\jalsaRenSettings";
		public string REGISTRY_APPLICATION_PATH = @"Software\Zentavo\jalsaRen Outlook Client";

		public UserSettingUtility()
		{
		}


		public object LoadFromRegistry(string key, object defaultValue)
		{
			// Per-user values under the jalsaRenSettings subkey, always stored unencrypted.
			return GetUserSetting(REGISTRY_PATH,key,defaultValue,false);		
		}

		public object LoadFromApplicationRegistry(string key, object defaultValue)
		{
			return LoadFromApplicationRegistry(key,defaultValue,false);
		}

		public object LoadFromApplicationRegistry(string key, object defaultValue, bool encrypt)
		{
			return GetUserSetting(REGISTRY_APPLICATION_PATH,key,defaultValue,encrypt);
		}

		public object LoadFromMachineRegistry(string key)
		{
			// Machine settings take no path and no default value.
			return RegistrySettings.GetStringSetting(key, null);
		}

		public void SaveToRegistry(string key, object value)
		{
			SaveUserSetting(REGISTRY_PATH, key, value,false);
		}

		public void SaveToApplicationRegistry(string key, object value)
		{
			SaveUserSetting(REGISTRY_APPLICATION_PATH,key,value,false);
		}

		public void SaveToMachineRegistry(string key, object value, bool encrypt)
		{
			// The value is stored as its string form, so a null value throws here.
			RegistrySettings.SaveSetting(key, value.ToString(), RegistrySettings.REGISTRY_KEY, encrypt);
		}

		/// <summary>
		/// Reads a value of any kind from the current user's key; a missing key or value gives the
		/// default, and decrypt turns the stored text back into plain text.
		/// </summary>
		private static object GetUserSetting(string path, string key, object defaultValue, bool decrypt)
		{
			using (RegistryKey registryKey = Registry.CurrentUser.OpenSubKey(path))
			{
				object value = registryKey == null ? null : registryKey.GetValue(key);
				if (value == null) return defaultValue;
				return decrypt ? Security.Decrypt(value.ToString()) : value;
			}
		}

		/// <summary>
		/// Writes a value under the current user's key, creating the key when it is missing.
		/// </summary>
		private static void SaveUserSetting(string path, string key, object value, bool encrypt)
		{
			using (RegistryKey registryKey = Registry.CurrentUser.CreateSubKey(path))
			{
				registryKey.SetValue(key, encrypt ? Security.Encrypt(value.ToString()) : value);
			}
		}
	}
}
