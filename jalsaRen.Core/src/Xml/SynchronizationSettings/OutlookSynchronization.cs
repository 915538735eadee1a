/*
 * Holds the synchronization settings that list the mapped fields. DatabaseFieldNames exposes the
 * DatabaseFieldName of every entry in Fields as a set that is built lazily on first read and then
 * cached. Later changes to Fields are not reflected in it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace jalsaRen.Core.Xml.SynchronizationSettings
{
    [Serializable]
    public class OutlookSynchronization
    {
        private object syncObject = new object();

        public bool Automatic;

        [XmlElement(IsNullable = true)]
        public string AllowImportNewSettingsKey;

        public OutlookField[] Fields;

        private HashSet<string> databaseFieldNames;

        [XmlIgnore]
        public HashSet<string> DatabaseFieldNames
        {
            get
            {
                // Double-checked locking: the unlocked read returns the cached set, and the second
                // null test inside the lock keeps two threads from both building it. Fields must
                // be non-null by the first read. Duplicate names collapse into one entry.
                if (databaseFieldNames != null)
                {
                    return databaseFieldNames;
                }

                lock (syncObject)
                {
                    if (databaseFieldNames == null)
                    {
                        databaseFieldNames = new HashSet<string>(Fields.Select((x) => x.DatabaseFieldName));
                    }
                }

                return databaseFieldNames;
            }
        }
    }
}
