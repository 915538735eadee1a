/*
 * Holds one process-wide set of configuration settings loaded from an XML file or stream, and
 * serves typed appSettings lookups and raw XPath queries over it. Initialize must run before
 * Instance is read, since Instance throws while nothing is assigned. The file form catches and
 * logs any failure, leaving the earlier instance in place, while the stream form lets exceptions
 * through. Lookups go through AppSetting, so the two encrypted keys come back decrypted.
 */
using System;
using System.IO;
using System.Xml;

namespace jalsaRen.Core
{
	public class ConfigurationSettings
	{
		private static ConfigurationSettings _instance;
		private static readonly object synchronizationObject = new object();
		private AppSetting settings;

		public static ConfigurationSettings Instance
		{
			get
			{
				lock (synchronizationObject)
				{
					if (_instance == null)
					{
						throw new NullReferenceException("ConfigurationSettings are not initialized!");
					}

					return _instance;
				}
			}
		}

		/// <summary>
		/// Read without the lock; it only tells whether some instance has been assigned.
		/// </summary>
		public static bool Initialized
		{
			get
			{
				return _instance != null;
			}
		}

		public static void Initialize(string fileName)
		{
			try
			{
				Logger.LogDebug("Loading configuration settings from file: " + fileName);

				lock (synchronizationObject)
				{
					_instance = new ConfigurationSettings(fileName);
				}
			}
			catch (Exception ex)
			{
				Logger.LogError("Unable to initialize configuration settings", ex);
			}
		}

		public static void Initialize(Stream stream)
		{
			lock (synchronizationObject)
			{
				_instance = new ConfigurationSettings(stream);
			}
		}

		public AppSetting AppSettings
		{
			get
			{
				return settings;
			}
		}

		public string WebConfigPath
		{
			get;
			private set;
		}

		public ConfigurationSettings(string fileName)
		{
			if (string.IsNullOrEmpty(fileName))
			{
				throw new ArgumentNullException(nameof(fileName));
			}

			if (!File.Exists(fileName))
				throw new FileNotFoundException("Unable to load configuration settings from not existing file '" + fileName + "'.");

			// A false result from TryReadFileStream becomes an IOException. The finally block
			// disposes the stream whether or not parsing succeeds, since the XmlDocument keeps no
			// hold on it after Load.
			var safeFileReaderWriter = new SafeFileReaderWriter(fileName, FileMode.Open, FileAccess.Read);
			FileStream stream = null;

			try
			{
				if (!safeFileReaderWriter.TryReadFileStream(2000, out stream))
				{
					throw new IOException("Unable to read file '" + fileName + "' even after a few attempts. The file is probably still being used by another process.");
				}

				XmlDocument doc = ConvertConfigToXml(stream);
				settings = new AppSetting(doc);
			}
			finally
			{
				stream?.Dispose();
			}
			// Set only after the document has loaded; the stream constructor leaves it null.
			WebConfigPath = fileName;
		}

		public string GetStringAppSetting(string settingName, string defaultValue = null)
		{
			string value = AppSettings[settingName];
			if (string.IsNullOrEmpty(value)) { return defaultValue; }

			return value;
		}

		public int GetIntegerAppSetting(string settingName, int defaultValue = 0)
		{
			string value = AppSettings[settingName];
			// Only null or empty text falls back to defaultValue; non-numeric text such as "abc"
			// makes Convert.ToInt32 throw FormatException.
			if (string.IsNullOrEmpty(value)) { return defaultValue; }

			return Convert.ToInt32(value);
		}

		public XmlNode SelectSingleNode(string xpath)
		{
			if (string.IsNullOrEmpty(xpath))
			{
				throw new ArgumentNullException(xpath);
			}

			return settings.XmlDocument.SelectSingleNode(xpath);
		}

		private ConfigurationSettings(Stream stream)
		{
			XmlDocument doc = ConvertConfigToXml(stream);
			settings = new AppSetting(doc);
		}

		private static XmlDocument ConvertConfigToXml(Stream file)
		{
			XmlDocument doc = new XmlDocument();
			doc.Load(file);
			return doc;
		}
	}
}
