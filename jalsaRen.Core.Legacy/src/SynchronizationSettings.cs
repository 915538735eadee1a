/*
 * Holds the synchronization configuration deserialized from Synchronization.xml in the install
 * folder: an interval, per-folder items and upload queues. Callers load it with
 * LoadSynchronizationSettings and then look items up by folder name.
 */
using System;
using System.IO;
using System.Xml.Schema;
using System.Xml.Serialization;
using jalsaRen.Core.Interfaces;

namespace jalsaRen.Core
{
    [Serializable]
    public class SynchronizationSettings
    {
        // NOTE! NEVER CHANGE THIS VARIABLE NAMES AS IT AFFECTS SERIALIZABLE POLICIES. DO VARIABLE RENAME FIRST !!!
        public int Interval;
        public SynchronizationItem[] Items;
        public UploadQueue[] UploadQueues;

        public static SynchronizationSettings LoadSynchronizationSettings() {
			SynchronizationSettings result = null;
			Type mapType = typeof (SynchronizationSettings);
			XmlSerializer serializer = new XmlSerializer(mapType);
			// The file is opened read-only with FileShare.Read, so other readers can open it at
			// the same time; a missing file throws.
			FileStream fs = new FileStream(ApplicationSettings.InstallPath + "\\" + "Synchronization.xml", FileMode.Open, FileAccess.Read, FileShare.Read);
			result = ((SynchronizationSettings) serializer.Deserialize(fs));
			fs.Close();
			return result;
		}

		public OutlookSynchronization GetOutlookSynchronizationSetting(string jalsaRenFolder) {
			// Linear search by exact, case-sensitive folder name; the first match wins and no
			// match gives null. Items must not be null.
			for (int i = 0; i < Items.Length; i++)
			{
				if (Items[i].Folder == jalsaRenFolder)
					return Items[i].OutlookSynchronization;
			}
			return null;
		}

		public SynchronizationItem GetSynchronizationItem(string jalsaRenFolder) {
			for (int i = 0; i < Items.Length; i++) {
				if (Items[i].Folder == jalsaRenFolder)
					return Items[i];
			}
			return null;
		}
    }
}
