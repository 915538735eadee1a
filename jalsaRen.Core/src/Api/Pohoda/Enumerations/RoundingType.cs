/*
 * None is 0, and values 1 to 9 group by direction (math, then up, then down), each crossed with
 * steps of one, half and tenth. XmlEnum supplies the serialized text, so UpToHalf, value 5, is
 * written as up2half.
 */
using System;
using System.Xml.Serialization;

namespace jalsaRen.Core.Api.Pohoda.Enumerations
{
    /// <summary>
    /// Rounding of document, VAT and price unit type
    /// </summary>
    [Serializable]
    public enum RoundingType
    {
        [XmlEnum("none")]
        None = 0,
        [XmlEnum("math2one")]
        MathToOne = 1,
        [XmlEnum("math2half")]
        MathToHalf = 2,
        [XmlEnum("math2tenth")]
        MathToTenth = 3,
        [XmlEnum("up2one")]
        UpToOne = 4,
        [XmlEnum("up2half")]
        UpToHalf = 5,
        [XmlEnum("up2tenth")]
        UpToTenth = 6,
        [XmlEnum("down2one")]
        DownToOne = 7,
        [XmlEnum("down2half")]
        DownToHalf = 8,
        [XmlEnum("down2tenth")]
        DownToTenth = 9
    }
}
