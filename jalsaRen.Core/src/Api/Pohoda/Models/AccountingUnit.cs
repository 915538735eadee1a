/*
 * Describes an accounting unit for XML serialization in the accountingunit schema namespace and
 * exposes it as an IPohodaSynchronizationDataObject. It has only auto-properties and no logic. The
 * date-valued elements use the XML date type, and DatabaseName maps to the dataFile element.
 */
using System;
using System.Xml.Serialization;

using jalsaRen.Core.Api.Pohoda.Interfaces;
using jalsaRen.Core.Api.Pohoda.Models.Types;

namespace jalsaRen.Core.Api.Pohoda.Models
{
    [XmlType(Namespace = "http://www.stormware.cz/schema/version_2/accountingunit.xsd")]
    public class AccountingUnit : IPohodaSynchronizationDataObject
    {
        [XmlElement("id")]
        public string Id { get; set; }

        /// <summary>
        /// Year is a full DateTime written as an xs:date, not an integer year number.
        /// </summary>
        [XmlElement("year", DataType = "date")]
        public DateTime? Year { get; set; }

        [XmlElement("yearType")]
        public string YearType { get; set; }

        [XmlElement("dateFrom", DataType = "date")]
        public DateTime? DateFrom { get; set; }

        [XmlElement("dateTo", DataType = "date")]
        public DateTime? DateTo { get; set; }

        [XmlElement("unitType")]
        public string UnitType { get; set; }

        [XmlElement("stateType")]
        public string StateType { get; set; }

        [XmlElement("accountingUnitIdentity")]
        public MyIdentity AccountingUnitIdentity { get; set; }

        [XmlElement("dataFile")]
        public string DatabaseName { get; set; }
    }
}
