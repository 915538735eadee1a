/*
 * Names the columns to update for items in a given ItemState, read as an attribute plus a child
 * array.
 */
using System;
using System.Xml.Serialization;
using jalsaRen.Core.Data;

namespace jalsaRen.Core.Xml.SynchronizationSettings
{
    [Serializable]
    public class PostUpdate
    {
        [XmlAttribute]
        public ItemState ItemState;

        public UpdateColumn[] UpdateColumns;
    }
}
