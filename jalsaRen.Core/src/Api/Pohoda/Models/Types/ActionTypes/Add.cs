using System.Xml.Serialization;

namespace jalsaRen.Core.Api.Pohoda.Models.Types.ActionTypes
{
    /// <summary>
    /// Add Type
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.stormware.cz/schema/version_2/filter.xsd")]
    public class Add
    {
    }
}
