/*
 * Lists an order's items as repeated orderItem elements in order.xsd. IsEmpty treats a null list
 * and an empty list alike, and Order relies on it to decide whether orderDetail is written.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace jalsaRen.Core.Api.Pohoda.Models
{
	[XmlType(Namespace = "http://www.stormware.cz/schema/version_2/order.xsd")]
	public class OrderDetail
	{
		[XmlElement("orderItem")]
		public List<OrderItem> OrderItems { get; set; }

		public bool IsEmpty()
		{
			return this.OrderItems == null || this.OrderItems.Count == 0;
		}
	}
}
