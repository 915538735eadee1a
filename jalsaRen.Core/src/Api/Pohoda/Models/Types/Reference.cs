using System;
using System.Xml.Serialization;

namespace jalsaRen.Core.Api.Pohoda.Models.Types
{
    /// <summary>
    /// References class
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.stormware.cz/schema/version_2/type.xsd")]
    public class Reference
    {
        /// <summary>
        /// Record id
        /// </summary>
        [XmlElement("id")]
        public string Id { get; set; }

        /// <summary>
        /// Record code
        /// </summary>
        [XmlElement("ids")]
        public string Code { get; set; }

        /// <summary>
        /// Checking that Id field is filled
        /// </summary>
        /// <returns></returns>
        private bool IsIdFieldFilled()
        {
            // Id must be numeric when it is not empty. Convert.ToInt32 throws FormatException
            // otherwise. Zero or negative counts as unset.
            return !string.IsNullOrEmpty(Id) && Convert.ToInt32(Id) > 0;
        }

        #region Default Serialization

        /// <summary>
        /// A positive Id is required for id to be written.
        /// </summary>
        public bool ShouldSerializeId()
        {
            return IsIdFieldFilled();
        }

        /// <summary>
        /// Code (ids) is written when it is filled or together with a positive Id. A reference
        /// given only by its code produces an ids element.
        /// </summary>
        public bool ShouldSerializeCode()
        {
            return !string.IsNullOrEmpty(Code) || IsIdFieldFilled();
        }

        #endregion

    }
}
