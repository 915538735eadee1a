/*
 * Names the columns to update for items in a given ItemState, which is read from an XML attribute.
 */
using System;
using System.Xml.Serialization;
using jalsaRen.Core.Data.Permissions;
using jalsaRen.Core.DataInterface;

namespace jalsaRen.Core.Interfaces
{
    public class PostUpdate : MarshalByRefObject
    {
        [XmlAttribute]
        public ItemState ItemState;
        public UpdateColumn[] UpdateColumns;
    }
}
