/*
 * Configuration classes filled by XmlSerializer: fields marked XmlAttribute map to XML attributes,
 * other fields map to child elements, and arrays map to repeated elements. Deriving from
 * MarshalByRefObject lets other application domains use instances by reference.
 */
using System;
using System.Xml.Serialization;
using System.Xml;
using jalsaRen.Core.DataInterface;

namespace jalsaRen.Core.Interfaces
{
    public class OutlookField : MarshalByRefObject
    {
        [XmlAttribute]
        public string OutlookFieldName;

        [XmlAttribute]
        public string DatabaseFieldName;

        [XmlAttribute]
        public bool Required = false;
    }

    public class SynchronizationItem : MarshalByRefObject
    {
        public string Folder;
        public bool Browseable;
        /// <summary>
        /// Full-text search stays on unless the configuration turns it off.
        /// </summary>
        public bool FulltextSearch = true;
        public int BatchSize;
        public string DisplayName;
        public OutlookSynchronization OutlookSynchronization;
        public PostUpdate[] PostUpdates;
    }

    public class UploadQueue : MarshalByRefObject
    {
        [XmlAttribute]
        public string Type;
        public UploadItem[] UploadItems;
    }

    public class UploadItem : MarshalByRefObject
    {
        [XmlAttribute]
        public string Folder;
    }
}
