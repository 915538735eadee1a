using System.Windows.Forms;
using jalsaRen.Core;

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
			return ApplicationSettings.GetUserSetting(REGISTRY_PATH,key,defaultValue,false);		
		}

		public object LoadFromApplicationRegistry(string key, object defaultValue)
		{
			return LoadFromApplicationRegistry(key,defaultValue,false);
		}

		public object LoadFromApplicationRegistry(string key, object defaultValue, bool encrypt)
		{
			return ApplicationSettings.GetUserSetting(REGISTRY_APPLICATION_PATH,key,defaultValue,encrypt);
		}

		public object LoadFromMachineRegistry(string key)
		{
			// Machine settings take no path and no default value.
			return ApplicationSettings.GetSetting(key, false);
		}

		public void SaveToRegistry(string key, object value)
		{
			ApplicationSettings.SaveUserSetting(REGISTRY_PATH, key, value,false);
		}

		public void SaveToApplicationRegistry(string key, object value)
		{
			ApplicationSettings.SaveUserSetting(REGISTRY_APPLICATION_PATH,key,value,false);
		}

		public void SaveToMachineRegistry(string key, object value, bool encrypt)
		{
			// The value is stored as its string form, so a null value throws here.
			ApplicationSettings.SaveSetting(key, value.ToString(), encrypt);
		}
	}
}
