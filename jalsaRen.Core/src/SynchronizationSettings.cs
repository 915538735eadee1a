/*
 * Reads the synchronization configuration by XML-deserializing an embedded resource into
 * SynchronizationSettings, then indexes the deserialized items by their Folder in a dictionary.
 * The parameterless loader reads this assembly's own Synchronization.xml resource. Folder lookups
 * either throw ArgumentException for an unknown folder or, through IsValidSynchronizationFolder,
 * just report whether it is known. The private constructor keeps outside code from creating
 * instances other than through the load methods.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Xml.Serialization;
using jalsaRen.Core.Xml.SynchronizationSettings;

namespace jalsaRen.Core
{
	[Serializable()]
	public class SynchronizationSettings
	{
		/// <summary>
		/// Synchronization interval read from Synchronization.xml.
		/// </summary>
		public int Interval;

		public SynchronizationItem[] Items;

		public UploadQueue[] UploadQueues;

		private SynchronizationSettings()
		{ }

		public static SynchronizationSettings LoadSynchronizationSettings()
		{
			return LoadSynchronizationSettings(typeof(SynchronizationSettings).Assembly, "jalsaRen.Core.ConfigurationFiles.Synchronization.xml");
		}

		/// <summary>
		/// A missing resource gives a null stream and fails in Deserialize; duplicate folders throw
		/// on Add.
		/// </summary>
		public static SynchronizationSettings LoadSynchronizationSettings(Assembly assembly, string name)
		{
			SynchronizationSettings settings = null;

			XmlSerializer deserializerSettings = new XmlSerializer(typeof(SynchronizationSettings));
			using (System.IO.Stream configReader = assembly.GetManifestResourceStream(name))
			{
				settings = (SynchronizationSettings)deserializerSettings.Deserialize(configReader);

			}

			// The XML must contain an Items element, because a null Items array makes this loop
			// throw.
			foreach (var synchronizationItem in settings.Items)
			{
				settings.folderToSynchronizationItem.Add(synchronizationItem.Folder, synchronizationItem);
			}

			return settings;
		}

		public OutlookSynchronization GetOutlookSynchronizationSetting(string folderName)
		{
			SynchronizationItem item;
			// The map uses the default case-sensitive comparer, so "Inbox" and "inbox" are
			// different folders.
			if (!folderToSynchronizationItem.TryGetValue(folderName, out item))
			{
				throw new ArgumentException("Unknown folder '" + folderName + "'", nameof(folderName));
			}

			return item.OutlookSynchronization;
		}

		public SynchronizationItem GetSynchronizationItem(string folderName)
		{
			SynchronizationItem item;
			if (!folderToSynchronizationItem.TryGetValue(folderName, out item))
			{
				throw new ArgumentException("Unknown folder '" + folderName + "'", nameof(folderName));
			}

			return item;
		}

		/// <summary>
		/// Unlike the two getters, this returns false for an unknown folder instead of throwing, so
		/// callers can check a folder first.
		/// </summary>
		public bool IsValidSynchronizationFolder(string folderName)
		{
			return folderToSynchronizationItem.ContainsKey(folderName);
		}

		/// <summary>
		/// Only LoadSynchronizationSettings fills this map, from the deserialized items.
		/// </summary>
		Dictionary<string, SynchronizationItem> folderToSynchronizationItem = new Dictionary<string, SynchronizationItem>();
	}

	[Serializable()]
	public class UploadQueue
	{
		[XmlAttribute]
		public string Type;

		public UploadItem[] UploadItems;
	}

	[Serializable()]
	public class UploadItem
	{
		[XmlAttribute]
		public string Folder;
	}
}
