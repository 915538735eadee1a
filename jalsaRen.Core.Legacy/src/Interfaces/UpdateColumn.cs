/*
 * One column name, carried as an XML attribute of its element.
 */
using System;
using System.Xml.Serialization;

namespace jalsaRen.Core.Interfaces
{
    public class UpdateColumn : MarshalByRefObject
    {
        [XmlAttribute]
        public string Name;
    }
}
