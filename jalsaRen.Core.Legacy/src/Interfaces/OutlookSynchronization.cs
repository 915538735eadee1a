/*
 * Settings for mirroring a folder with an Outlook folder, read by XmlSerializer; when null, the
 * two remove-settings keys are written as nil elements instead of being left out.
 */
using System;
using System.Xml.Serialization;
using jalsaRen.Core.DataInterface;

namespace jalsaRen.Core.Interfaces
{
    public class OutlookSynchronization : MarshalByRefObject
    {
        public string FolderPath;

        public bool Automatic = false;

        [XmlElementAttribute(IsNullable = true)]
        public string Outlook2eWayRemoveSettingsKey;

        [XmlElementAttribute(IsNullable = true)]
        public string JalsaRen2OutlookRemoveSettingsKey;

        public OutlookField[] Fields;
    }
}
