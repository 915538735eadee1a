/*
 * Models an order in the list.xsd namespace, with header, detail and summary elements in
 * order.xsd. The parameterless constructor is the one XmlSerializer needs. The other constructor
 * builds a new order from settings: it rejects Update, initializes the header, and gives the
 * detail an empty item list. It also gives the summary empty currency blocks and rounding modes
 * from the settings provider. Detail and summary are written only when present and not empty.
 */
using System.Xml.Serialization;
using jalsaRen.Core.Api.Pohoda.Enumerations;
using jalsaRen.Core.Api.Pohoda.Models.Extensions;
using jalsaRen.Core.Api.Pohoda.Models.Types;

namespace jalsaRen.Core.Api.Pohoda.Models
{
	[XmlType(Namespace = "http://www.stormware.cz/schema/version_2/list.xsd")]
	public class Order : VersionedPohodaDataObject
	{
		public Order() : base(false)
		{
		}

		public Order(ImportActionType actionType, PohodaSynchronizationSettingsProviderBase settingsProvider) : base(true)
		{
			// An Update request throws InvalidOperationException before any part of the order is
			// created.
			if (actionType == ImportActionType.Update)
			{
				throw new System.InvalidOperationException($"{nameof(Order)} object cannot be updated");
			}

			this.OrderHeader = new OrderHeader();
			this.OrderHeader.Initialize(settingsProvider.FillDeliveryAddressWhenIsSameAsMainAddress);

			// An empty list makes ShouldSerializeOrderDetail return false until items are added,
			// so an order with no items omits orderDetail.
			this.OrderDetail = new OrderDetail{ OrderItems = new System.Collections.Generic.List<OrderItem>() };

			this.OrderSummary = new OrderSummary
			{
				HomeCurrency = new HomeCurrency(),
				ForeignCurrency = new ForeignCurrency(),
				RoundingVAT = settingsProvider.SummaryPriceAndVatRoundingTypeDuringImportToPohoda,
				RoundingDocument = settingsProvider.SummaryPriceAndVatRoundingTypeDuringImportToPohoda,
			};
		}

		[XmlElement("orderHeader", Namespace = "http://www.stormware.cz/schema/version_2/order.xsd")]
		public OrderHeader OrderHeader { get; set; }

		[XmlElement("orderDetail", Namespace = "http://www.stormware.cz/schema/version_2/order.xsd")]
		public OrderDetail OrderDetail { get; set; }

		[XmlElement("orderSummary", Namespace = "http://www.stormware.cz/schema/version_2/order.xsd")]
		public OrderSummary OrderSummary { get; set; }

		public bool ShouldSerializeOrderDetail()
		{
			return this.OrderDetail != null && !this.OrderDetail.IsEmpty();
		}

		public bool ShouldSerializeOrderSummary()
		{
			return this.OrderSummary != null && !this.OrderSummary.IsEmpty();
		}
	}
}
