using jalsaRen.Core.Api.Pohoda.Models.Types;
using System.Xml.Serialization;

namespace jalsaRen.Core.Api.Pohoda.Models.Types.ActionTypes
{
    /// <summary>
    /// Update Type
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.stormware.cz/schema/version_2/filter.xsd")]
    public class Update
    {
        /// <summary>
        /// Default Constructor
        /// </summary>
        public Update()
        {
        }
        /// <summary>
        /// Constructor For Update Type
        /// </summary>
        /// <param name="id"></param>
        public Update(int? id)
        {
            // The id must not be null, because Filter(int?) reads its Value. ActionType checks
            // this before constructing an Update.
            Filter = new Filter(id);
        }
        
        /// <summary>
        /// Filter
        /// </summary>
        [XmlElement("filter", Namespace = "http://www.stormware.cz/schema/version_2/filter.xsd")]
        public Filter Filter { get; set; }
    }
}
