using System;
using Microsoft.Win32;
using System.Security.Cryptography;

namespace AdministrationPage
{
	/// <summary>
	/// Summary description for JalsaRenSettings.
	/// </summary>
	public class JalsaRenSettings
	{
		public JalsaRenSettings()
		{

		}

		private const string REGISTRY_KEY = @"Software\Contoso\jalsaRen Outlook Client";

		public static string GetSetting(string settingName)
		{
			RegistryKey readKey = null;
			try
			{
				// Opened read-only under HKLM; a missing key or a value that is not a string gives
				// null.
				readKey = Registry.LocalMachine.OpenSubKey(REGISTRY_KEY, false);

				if(readKey == null)
				{
					return null;
				}

				return readKey.GetValue(settingName, null) as string;
			}
			catch (Exception ex)
			{
				// Any failure, including access denial, is rethrown wrapped with the setting name.
				throw new Exception(string.Format("Cannot save the setting '{0}' from the registry", settingName), ex);
			}
			finally
			{
				if(readKey != null)
				{
					readKey.Close();
				}
			}
		}

		// Hash an input string and return the hash as a 32 character hexadecimal string.
		public static string GetMD5(string sInput)
		{
			// ASCII encoding turns each non-ASCII character into '?', so such inputs can hash
			// alike.
			System.Text.ASCIIEncoding enc = new System.Text.ASCIIEncoding();
			byte[] tmpSource;
			byte[] tmpHash;

			// Create a byte array from source data.
			tmpSource = enc.GetBytes(sInput);

			// Compute hash based on source data.
			System.Security.Cryptography.MD5CryptoServiceProvider provider = new System.Security.Cryptography.MD5CryptoServiceProvider();
			tmpHash = provider.ComputeHash(tmpSource);
			
			System.Text.StringBuilder sb = new System.Text.StringBuilder(tmpHash.Length);

			//Build the md5 string by converting hash bytes to hexadecimal values
			for (int i = 0; i < tmpHash.Length; i++) 
			{
				// X2 gives two upper-case hex digits per byte; 16 bytes give 32 characters.
				sb.Append(tmpHash[i].ToString("X2"));
			}

			return sb.ToString();
		}
	}
}
