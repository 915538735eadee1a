/*
 * Groups the synchronization settings for one folder: optional sync and post-update blocks,
 * referenced folder names, and defaults used when elements are absent.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace jalsaRen.Core.Xml.SynchronizationSettings
{
    [Serializable]
    public class SynchronizationItem
    {
        public string Folder;

        public OutlookSynchronization OutlookSynchronization;

        public PostUpdate[] PostUpdates;

        public bool FulltextSearch = true;

        /// <summary>
        /// Sort expression used when OrderBy is absent from the XML.
        /// </summary>
        public string OrderBy = "ItemGUID ASC";

        [XmlArray]
        [XmlArrayItem(ElementName = "ReferencedFolder")]
        public List<string> ReferencedFolders;
    }
}
