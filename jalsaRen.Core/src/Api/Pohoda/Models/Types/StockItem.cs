/*
 * References a stock item by id or code through Reference, adding an insertAttachStock attribute,
 * an EAN string and an optional PLU number.
 */
using System.Xml.Serialization;

namespace jalsaRen.Core.Api.Pohoda.Models.Types
{
    /// <inheritdoc cref="Reference" />
    /// <summary>
    /// Stock Item
    /// </summary>
    [XmlTypeAttribute("stockItem", Namespace = "http://www.stormware.cz/schema/version_2/type.xsd")]
    [XmlRootAttribute(Namespace = "http://www.stormware.cz/schema/version_2/type.xsd", IsNullable = false)]
    public class StockItem : Reference
    {
        /// <summary>
        /// Holds the EAN as returned by Utility.FormatStringForXml, called with 20.
        /// </summary>
        private string ean;

        /// <summary>
        /// default Constructor
        /// </summary>
        public StockItem()
        {
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="id"></param>
        /// <param name="insertAttachStock"></param>
        public StockItem(string id, bool insertAttachStock = false)
        {
            // Reference writes id only when it parses as a positive integer: "12" is written, "0"
            // is not, and a non-numeric id throws FormatException from Convert.ToInt32 during
            // serialization.
            Id = id;
            // Written as an attribute of stockItem rather than a child element.
            InsertAttachStock = insertAttachStock;
        }

        /// <summary>
        /// Insert Attach Stock
        /// </summary>
        [XmlAttribute("insertAttachStock")]
        public bool InsertAttachStock { get; set; }

        /// <summary>
        /// Ean
        /// </summary>
        [XmlElement("EAN")]
        public string Ean
        {
            get
            {
                return ean;
            }
            set
            {
                ean = Utility.FormatStringForXml(value, 20, true);
            }
        }

        /// <summary>
        /// Plu
        /// </summary>
        [XmlElement("PLU")]
        public int? Plu { get; set; }

        /// <summary>
        /// PLU is left out when null; a value of 0 is still written.
        /// </summary>
        public bool ShouldSerializePlu()
        {
            if (Plu != null)
                return true;
            return false;
        }
    }
}
