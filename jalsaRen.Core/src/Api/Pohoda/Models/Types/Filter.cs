using System.Xml.Serialization;

namespace jalsaRen.Core.Api.Pohoda.Models.Types
{
    /// <summary>
    /// Filter
    /// </summary>
    [XmlType(Namespace = "http://www.stormware.cz/schema/version_2/filter.xsd")]
    public class Filter
    {
        public Filter()
        {
        }
        /// <summary>
        /// default constructor with record id
        /// </summary>
        /// <param name="id">Id Value</param>
        public Filter(int? id)
        {
            // The id must have a value. A null id throws InvalidOperationException from
            // Nullable.Value.
            Id = id.Value.ToString();
        }
        /// <summary>
        /// Id
        /// </summary>
        [XmlElement("id", Namespace = "http://www.stormware.cz/schema/version_2/filter.xsd")]
        public string Id { get; set; }
    }
}
