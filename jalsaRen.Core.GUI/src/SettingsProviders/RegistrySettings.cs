/*
 * Stores and reads named settings in the current user's registry hive, under one fixed root key
 * that GetFullPath puts in front of every path argument. The basic overloads work on the root key
 * itself by passing an empty path. They can also pass the value's string form through
 * Security.Encrypt or Security.Decrypt. The read and query methods open keys read-only and return
 * the default or null when a key is missing. SetSetting creates any missing keys before writing.
 */
using jalsaRen.Core.Interfaces;
using Microsoft.Win32;
using System;

namespace jalsaRen.Core.GUI.SettingsProviders
{
    public class RegistrySettings : ICategorizedSettings
    {
        private const string PATH_ROOT = @"Software\SampleVendor\jalsaRen Outlook Client";

        #region Basic settings - save/read master class
        /// <summary>
        /// When decrypt is true, the value is turned into a string and passed to Security.Decrypt,
        /// whether it came from the registry or from defaultValue, so a non-string default comes
        /// back as decrypted text.
        /// </summary>
        public object GetSetting(string name, object defaultValue, bool decrypt = false)
		{
			object setting = this.GetSetting(name, string.Empty, defaultValue);

            if (decrypt)
            {
                return Security.Decrypt(Convert.ToString(setting));
            }

            return setting;
		}

        public bool SetSetting(string name, object value, bool encrypt = false)
        {
            // The value is turned into a string before it is encrypted, so an encrypted setting is
            // always stored as a registry string, whatever type was passed in.
            return this.SetSetting(name, string.Empty, encrypt ? Security.Encrypt(Convert.ToString(value)) : value);
        }
		#endregion

        #region Catagorized settings
		public object GetSetting(string name, string path, object defaultValue)
		{
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(GetFullPath(path)))
			{
				if (key == null)
				{
					return defaultValue;
				}

				// RegistryKey.GetValue also returns defaultValue when the key exists but has no
				// value of that name, so both missing cases return the default.
				return key.GetValue(name, defaultValue); 
			}
		}

        public void DeleteSetting(string name, string path)
        {
            // The key is opened writable so it can be changed. Passing false to DeleteValue means
            // a missing value is ignored and does not throw.
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(GetFullPath(path), true))
            {
                if (key == null)
                {
                    return;
                }

                key.DeleteValue(name, false);
            }
        }

        public bool SetSetting(string name, string path, object value)
        {
            // CreateSubKey opens the key or creates the whole chain of keys, so writing to a new
            // path does not fail because a parent is missing. The method always returns true.
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(GetFullPath(path)))
            {
                key.SetValue(name, value);
            }

            return true;
        }

        public string[] GetSettingsAt(string path)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(GetFullPath(path)))
            {
                if (key == null)
                {
                    return null;
                }

                return key.GetValueNames();
            }
        }

        public string[] GetSubPathsAt(string path)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(GetFullPath(path)))
            {
                if (key == null)
                {
                    return null;
                }

                string[] result = key.GetSubKeyNames();
                // Each child name becomes a path relative to the root with a trailing backslash.
                // For example, path "Accounts" and child "Main" give "Accounts\Main\", which can
                // be passed straight back to these methods.
                if (!path.EndsWith(@"\"))
                {
                    path = path + @"\";
                }

                for (int i = 0; i < result.Length; i++)
                {
                    result[i] = path + result[i] + @"\";
                }

                return result;
            }
        }

        public bool RemovePath(string path)
        {
            string fullPath = GetFullPath(path);

            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(fullPath))
            {
                // A missing key counts as already removed. Otherwise DeleteSubKeyTree deletes the
                // key together with all of its subkeys.
                if (key == null)
                {
                    return true;
                }

                Registry.CurrentUser.DeleteSubKeyTree(fullPath);
                return true;
            }
        }

        public bool SettingsPathExists(string path)
        {
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(GetFullPath(path)))
            {
                return key != null;
            } 
        }

        private string GetFullPath(string path)
        {
            // A null path is rejected; an empty path maps to the root key itself.
            if (path == null) throw new ArgumentNullException(nameof(path));
            if (path.Length == 0) return PATH_ROOT;

            // "\Mail" becomes the root plus "\Mail", and "Mail" gets a separator added. Any other
            // backslashes in the path are kept as they are.
            if (path.StartsWith("\\"))
            {
                return PATH_ROOT + path;
            }
            
            return PATH_ROOT + @"\" + path;
        }
        #endregion
    }
}
