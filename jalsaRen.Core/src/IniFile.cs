/*
 * Reads string values from an INI file through APIWrapper.GetPrivateProfileString. The constructor
 * requires a path and a file that already exists, and every read passes a 255-character buffer.
 */
using System;
using System.IO;
using System.Text;

namespace jalsaRen.Core
{
	public class IniFile
	{
		private readonly string filePath;

		public IniFile(string iniFilePath)
		{
			if (string.IsNullOrEmpty(iniFilePath))
			{
				throw new ArgumentNullException(nameof(iniFilePath));
			}

			if (!File.Exists(iniFilePath))
			{
				throw new InvalidOperationException("File could not be found.");
			}

			this.filePath = iniFilePath;
		}

		public string Read(string key, string section)
		{
			var returnValue = new StringBuilder(255);
			APIWrapper.GetPrivateProfileString(section, key, null, returnValue, 255, filePath);
			return returnValue.ToString();
		}
	}
}
