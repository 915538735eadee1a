/*
 * Stores and reads per-user settings as values under a fixed registry key in HKEY_CURRENT_USER,
 * with every relative path mapped below that root by FullPath. Each method except PurgeCache opens
 * the needed key, does one read, write, enumeration or delete, and closes it, so no state is held
 * between calls. The overloads without a path use the empty path and can pass values through the
 * Security encrypt and decrypt helpers.
 */
using System;
using jalsaRen.Core.Interfaces;
using Microsoft.Win32;

namespace jalsaRen.StandardEdition.RegistrySettings
{
	public class RegistrySettings: MarshalByRefObject, ICategorizedSettings, ISettings, ICacheable
	{
		const string PATH_ROOT="Software\\Contoso\\jalsaRen Outlook Client";

		public object GetSetting(string name,object defaultValue,bool decrypt=false)
		{
			object setting=GetSetting(name,string.Empty,defaultValue);
			// Decryption works on the value's string form, and also runs when the default was
			// returned.
			return decrypt?jalsaRen.Core.Security.Decrypt(Convert.ToString(setting)):setting;
		}

		public bool SetSetting(string name,object value,bool encrypt=false)
		{
			return SetSetting(name,string.Empty,encrypt?jalsaRen.Core.Security.Encrypt(Convert.ToString(value)):value);
		}

		public object GetSetting(string name,string path,object defaultValue)
		{
			RegistryKey key=Registry.CurrentUser.OpenSubKey(FullPath(path));
			if(key==null) return defaultValue;
			// The default also comes back when the key exists but has no value of this name.
			object result=key.GetValue(name,defaultValue);

			key.Close();
			return result;
		}

		public bool SetSetting(string name,string path,object value)
		{
			// CreateSubKey creates any missing keys, so a write to a new path succeeds.
			RegistryKey key=Registry.CurrentUser.CreateSubKey(FullPath(path));

			key.SetValue(name,value);

			key.Close();
			return true;
		}

		public string[] GetSettingsAt(string path)
		{
			RegistryKey key=Registry.CurrentUser.OpenSubKey(FullPath(path));
			if(key==null) return null;
			string[] result=key.GetValueNames();
			key.Close();
			return result;
		}

		public string[] GetSubPathsAt(string path)
		{
			RegistryKey key=Registry.CurrentUser.OpenSubKey(FullPath(path));

			if(key==null) return new string[0];

			string[] result=key.GetSubKeyNames();

			key.Close();

			if(!path.EndsWith("\\")) path+="\\";
			// Each child becomes a relative path ending in a backslash that can be passed back in,
			// so for path "a" and child "b" the entry is "a\b\".
			for(int i=0;i<result.Length;i++) result[i]=path+result[i]+"\\";

			return result;
		}

		public bool RemovePath(string path)
		{
			string fullPath=FullPath(path);
			RegistryKey key=Registry.CurrentUser.OpenSubKey(fullPath);
			// A missing path counts as already removed.
			if(key==null) return true;
			key.Close();
			Registry.CurrentUser.DeleteSubKeyTree(fullPath);
			return true;
		}

		public bool SettingsPathExists(string path)
		{
			RegistryKey key=Registry.CurrentUser.OpenSubKey(FullPath(path));
			if(key==null) return false;
			key.Close();
			return true;
		}

		public void PurgeCache()
		{
		}

		private string FullPath(string path)
		{
			// A leading backslash is kept, not doubled, so "\x" and "x" map to the same key.
			if(path.StartsWith("\\"))return PATH_ROOT+path;

			return PATH_ROOT+"\\"+path;
		}
	}
}
