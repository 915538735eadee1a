/*
 * Maps ribbon control sizes to XML text: Small serializes as "normal" and Large as "large".
 */
using System.Xml.Serialization;

namespace jalsaRen.Core.Office.Xml.Enumerations
{
    public enum RibbonControlSize
    {
        [XmlEnum(Name = "normal")]
        Small,

        [XmlEnum(Name = "large")]
        Large
    }
}
