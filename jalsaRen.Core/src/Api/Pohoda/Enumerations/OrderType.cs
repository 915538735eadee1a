/*
 * Issued or received order, serialized to XML as the lower-camel text given in XmlEnum.
 */
using System;
using System.Xml.Serialization;

namespace jalsaRen.Core.Api.Pohoda.Enumerations
{
    [Serializable()]
    public enum OrderType
    {
        [XmlEnum("issuedOrder")]
        IssuedOrder = 0,
        [XmlEnum("receivedOrder")]
        ReceivedOrder = 1

    }
}
