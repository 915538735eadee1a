using System;
using System.Collections.Generic;

namespace jalsaRen.Core
{
	//This class caches registry values, so that they do not have to be read everytime
	//from slower permanent storage, rather they are updated every period of time given by _updateFromRegistryThreshold
	internal class Cache
	{
		private const string REGISTRY_PATH = @"Software\Fabrikam\jalsaRen Outlook Client";
		private static readonly Dictionary<string, CachedRegistryValue> _registryCache = new Dictionary<string, CachedRegistryValue>();
		/// <summary>
		/// The threshold is the tick length of one second, so a cached value is reread from the
		/// registry at most once per second.
		/// </summary>
		private static readonly long _updateFromRegistryThreshold = (new DateTime(2017, 1, 1, 0, 0, 1) - new DateTime(2017, 1, 1)).Ticks;

		internal static long GetLastUpdateValue(string settingName)
		{
			// The check, the add and the lookup all run under the lock, so no thread reads
			// the dictionary while another adds to it.
			CachedRegistryValue value;
			lock (_registryCache)
			{
				if (!_registryCache.ContainsKey(settingName))
				{
					Convert.ToInt64(RegistrySettings.GetStringUserSetting(settingName, "0", REGISTRY_PATH, false));
					// A new entry has ValueUpdated of zero, so the age test below rereads it
					// from the registry right away.
					_registryCache.Add(settingName, new CachedRegistryValue());
				}
				value = _registryCache[settingName];
			}
			if (DateTime.Now.Ticks - value.ValueUpdated > _updateFromRegistryThreshold)
			{
				value.UpdateValue(Convert.ToInt64(RegistrySettings.GetStringUserSetting(settingName, "0", REGISTRY_PATH, false)));
			}

			return value.Value;
		}

		internal static void SetLastUpdateValue(string settingName, long value)
		{
			// The registry is written before the cache, so a failed save leaves the cache
			// unchanged.
			RegistrySettings.SaveUserSetting(settingName, value.ToString(), REGISTRY_PATH, false);

			lock (_registryCache)
			{
				if (_registryCache.ContainsKey(settingName))
				{
					_registryCache[settingName].UpdateValue(value);
				}
				else
				{
					_registryCache.Add(settingName, new CachedRegistryValue(value));
				}
			}
		}

		private class CachedRegistryValue
		{
			internal long ValueUpdated;
			internal long Value;

			internal CachedRegistryValue(long value)
			{
				UpdateValue(value);
			}

			internal CachedRegistryValue()
			{ }

			internal void UpdateValue(long value)
			{
				Value = value;
				ValueUpdated = DateTime.Now.Ticks;
			}
		}
	}
}
