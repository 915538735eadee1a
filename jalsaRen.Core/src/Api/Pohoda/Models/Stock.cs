/*
 * XML mappings for a Pohoda stock record. Stock is the list_stock.xsd wrapper, and its header,
 * detail, attachments, serial numbers and prices are each a single element in stock.xsd.
 * StockPriceItem and StockSerialNumber hold their repeated stockPrice and serialNumberItem
 * elements directly as arrays, with no extra wrapper. VersionedPohodaDataObject carries an
 * optional version attribute.
 */
using System.Xml.Serialization;
using System;

namespace jalsaRen.Core.Api.Pohoda.Models
{
    [XmlType(Namespace = "http://www.stormware.cz/schema/version_2/list_stock.xsd")]
    public class Stock
    {
        [XmlElement("stockHeader", Namespace = "http://www.stormware.cz/schema/version_2/stock.xsd")]
        public StockHeader StockHeader { get; set; }

        [XmlElement("stockDetail", Namespace = "http://www.stormware.cz/schema/version_2/stock.xsd")]
        public StockDetail StockDetail { get; set; }

        [XmlElement("stockAttach", Namespace = "http://www.stormware.cz/schema/version_2/stock.xsd")]
        public StockAttach StockAttach { get; set; }

        /// <summary>
        /// There is only one stockSerialNumber element per stock record; its items are the array
        /// inside it.
        /// </summary>
        [XmlElement("stockSerialNumber", Namespace = "http://www.stormware.cz/schema/version_2/stock.xsd")]
        public StockSerialNumber StockSerialNumber { get; set; }

        [XmlElement("stockPriceItem", Namespace = "http://www.stormware.cz/schema/version_2/stock.xsd")]
        public StockPriceItem StockPriceItem { get; set; }
    }

    [XmlType(Namespace = "http://www.stormware.cz/schema/version_2/stock.xsd")]
    public class StockPriceItem
    {
        [XmlElement("stockPrice", Namespace = "http://www.stormware.cz/schema/version_2/stock.xsd")]
        public Types.StockPriceType[] StockPrices { get; set; }
    }



    [XmlType(Namespace = "http://www.stormware.cz/schema/version_2/stock.xsd")]
    public class StockSerialNumber
    {
        [XmlElement("serialNumberItem", Namespace = "http://www.stormware.cz/schema/version_2/stock.xsd")]
        public SerialNumberItem[] SerialNumberItems { get; set; }
    }

    public class VersionedPohodaDataObject
    {
        /// <summary>
        /// Only a setVersion of true fills Version with "2.0". By default it stays null, and
        /// XmlSerializer writes no version attribute for a null string.
        /// </summary>
        public VersionedPohodaDataObject(bool setVersion = false)
        {
            if (setVersion)
            {
                Version = "2.0";
            }
        }

        [XmlAttribute("version")]
        public string Version { get; set; }
    }
}
