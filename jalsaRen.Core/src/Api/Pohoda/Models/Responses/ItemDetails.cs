/*
 * XML shapes for produced per-item data. An itemDetails element with a type attribute holds
 * repeated item elements, each with an action type and a produced item that lists its id elements.
 */
using System;
using System.Xml.Serialization;


namespace jalsaRen.Core.Api.Pohoda.Models.Responses
{
	[Serializable]
	public class ItemDetails
	{
		[XmlAttribute("type")]
		public string Type { get; set; }

		[XmlElement("item")]
		public Item[] Items { get; set; }
	}

	[Serializable]
	public class Item
	{
		[XmlElement("actionType")]
		public string ActionType { get; set; }

		[XmlElement("producedItem")]
		public ProducedItem ProducedItem { get; set; }
	}

	[Serializable]
	public class ProducedItem
	{
		[XmlElement("id")]
		public string[] Identifiers { get; set; }
	}
}
