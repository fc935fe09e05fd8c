using System;
using System.Collections.Generic;

namespace Models
{
    /// <summary>
    /// A line of an order: the product, its quantity, the price paid per unit (UnitPrice, without VAT) and the product's
    /// own price (BasePrice) and cost price when the order was placed; MPQReached once the product's orders reach its
    /// minimum production quantity. The sample, transport and logo details are those that the order item carries
    /// over when it is copied.
    /// </summary>
    public class OrderItem
    {
        public int? OrderItemID { get; set; }
        public int OrderID { get; set; }
        public int ProductID { get; set; }
        public string ProductIdManual { get; set; }
        public string ProductName { get; set; }
        public int? ShoppingCartItemID { get; set; }
        public int Quantity { get; set; }
        public decimal UnitPrice { get; set; }
        public decimal? BasePrice { get; set; }
        public decimal? CostPrice { get; set; }
        public decimal VATPercentage { get; set; }
        public string Comment { get; set; }
        public DateTime? DeliveryDate { get; set; }
        public DateTime? EstimatedArrivalDate { get; set; }
        public bool? isSampleOrderItem { get; set; }
        public bool? isSampleWithLogo { get; set; }
        public bool? isSampleWithoutLogo { get; set; }
        public bool? isExpressOrder { get; set; }
        public bool isInternalStockProduct { get; set; }
        public bool? DisablePriceDropNotification { get; set; }
        public bool MPQReached { get; set; }
        public int? ProductColorID { get; set; }
        public decimal? SuborderTransportationHandlingCostWithVAT { get; set; }
        public bool? isTransportationFree { get; set; }
        public string TransportationServiceType { get; set; }
        public string TransportationOrganisation { get; set; }
        public string TransportationOriginAddress { get; set; }
        public string TransportationOriginCity { get; set; }
        public string TransportationOriginPostalCode { get; set; }
        public string TransportationOriginCountry { get; set; }
        public string TransportationOriginPhoneNumber { get; set; }
        public string TransportationOriginPersonName { get; set; }
        public string TransportationOriginCompanyName { get; set; }
        public bool? IsPickupatWarehouse { get; set; }
        public string ShippingMethod { get; set; }
        public object ProductProperties { get; set; }
        public object ProductAdditionalCosts { get; set; }
        public object ProductGovernmentalCosts { get; set; }
        public object OrderLogos { get; set; }
        public List<OrderItemState> OrderItemStates { get; set; }
    }
}
