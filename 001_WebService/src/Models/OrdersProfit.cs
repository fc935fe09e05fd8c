using System.Collections.Generic;

namespace Models
{
    /// <summary>
    /// The sales (without VAT), cost and profit of a shop's orders, with the orders (and their items unless left out).
    /// </summary>
    public class OrdersProfit
    {
        public int OrdersCount { get; set; }
        public decimal TotalAmount { get; set; }
        public decimal? TotalCostPrice { get; set; }
        public decimal TotalProfit { get; set; }
        public string CurrencyCode { get; set; }
        public List<Order> Orders { get; set; }
    }
}
