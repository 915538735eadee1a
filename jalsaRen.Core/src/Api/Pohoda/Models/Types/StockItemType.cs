/*
 * Groups a store reference, a stock item and a serial number for one stock line; IsEmpty reports
 * whether any of the three is set.
 */
using System.Xml.Serialization;

namespace jalsaRen.Core.Api.Pohoda.Models.Types
{
    /// <summary>
    /// Stock Item
    /// </summary>
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://www.stormware.cz/schema/version_2/type.xsd")]
    public class StockItemType
    {
        /// <summary>
        /// Stores the serial number as formatted by Utility.FormatStringForXml with 40.
        /// </summary>
        private string serialNumber;
        
        /// <summary>
        /// Store
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("store")]
        public Reference Store { get; set; }

        /// <summary>
        /// Stock
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("stockItem")]
        public StockItem Item { get; set; }
        
        /// <summary>
        /// Serial Number
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("serialNumber")]
        public string SerialNumber {
            get
            {
                return serialNumber;
            }
            set
            {
                serialNumber = Utility.FormatStringForXml(value, 40, true);
            }
        }

        /// <summary>
        /// Is empty
        /// </summary>
        /// <returns></returns>
        public bool IsEmpty()
        {
            // Store and Item count as soon as they exist, even if their own Id and Code are empty;
            // the serial number counts only when the formatted value is non-empty.
            if (Store != null) return false;
            if (Item != null) return false;
            if (!string.IsNullOrEmpty(SerialNumber)) return false;
            return true;
        }
    }
}
