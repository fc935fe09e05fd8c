/*
 * One item line of a shipment: number and name, with quantity, weight, pieces per unit and
 * delivery date all nullable.
 */
using System;

namespace Models
{
    public class ShippingItem
    {
        public string ItemNumber { get; set; }
        public string ItemName { get; set; }
        public int? Quantity { get; set; }
        public double? Weight { get; set; }
        public int? PiecesPerUnit { get; set; }
        public DateTime? DeliveryDate { get; set; }
    }
}
