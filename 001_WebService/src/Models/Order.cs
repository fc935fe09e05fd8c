using System;
using System.Collections.Generic;

namespace Models
{
    /// <summary>
    /// An order of a user of a shop, placed from the user's shopping cart. OrderStatusID: 1 placed, 2 cancelled,
    /// 3 authorized; PaymentTypeID: 1 card, 2 invoice, 3 budget (UserActiveBudgetID), 4 payment in advance. Amounts
    /// are the sums of its items; CostPrice and Profit are given where asked for.
    /// </summary>
    public class Order
    {
        public int OrderID { get; set; }
        public int? CustomerID { get; set; }
        public string CustomerName { get; set; }
        public int? UserID { get; set; }
        public string UserName { get; set; }
        public string Email { get; set; }
        public int OrderStatusID { get; set; }
        public int PaymentTypeID { get; set; }
        public string PaymentType { get; set; }
        public int? UserActiveBudgetID { get; set; }
        public string CurrencyCode { get; set; }
        public string DeliveryCompanyName { get; set; }
        public string DeliveryAddress { get; set; }
        public string DeliveryCity { get; set; }
        public string DeliveryPostalCode { get; set; }
        public string DeliveryCountry { get; set; }
        public string Comment { get; set; }
        public bool isInternalOrder { get; set; }
        public string DeliveryStatus { get; set; }
        public DateTime OrderDate { get; set; }
        public DateTime? AuthorizedDate { get; set; }
        public decimal OrderAmount { get; set; }
        public decimal OrderCurrentAmountWithVAT { get; set; }
        public decimal? CostPrice { get; set; }
        public decimal? Profit { get; set; }
        public List<OrderItem> OrderItems { get; set; }
    }
}
