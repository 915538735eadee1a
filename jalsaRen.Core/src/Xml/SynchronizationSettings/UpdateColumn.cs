/*
 * Names one column, read from the Name attribute.
 */
using System;
using System.Xml.Serialization;

namespace jalsaRen.Core.Xml.SynchronizationSettings
{
    [Serializable]
    public class UpdateColumn
    {
        [XmlAttribute]
        public string Name;
    }
}
