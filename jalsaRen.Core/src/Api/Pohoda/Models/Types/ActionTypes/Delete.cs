/*
 * Builds the delete element of an action: it carries a filter whose id picks the record to remove,
 * and both the element and the filter sit in the filter schema namespace.
 */
using Filter = jalsaRen.Core.Api.Pohoda.Models.Types.Filter;
using System.Xml.Serialization;

namespace jalsaRen.Core.Api.Pohoda.Models.Types.ActionTypes
{
    /// <summary>
    /// Delete Type
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.stormware.cz/schema/version_2/filter.xsd")]
    public class Delete
    {
        public Delete()
        {
        }
        /// <summary>
        /// Default Constructor 
        /// </summary>
        /// <param name="id"></param>
        public Delete(int? id)
        {
            // Filter's constructor reads id.Value, so a null id throws InvalidOperationException
            // here.
            Filter = new Filter(id);
        }
        
        /// <summary>
        /// Filter
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("filter", Namespace = "http://www.stormware.cz/schema/version_2/filter.xsd")]
        public Filter Filter { get; set; }
    }
}
