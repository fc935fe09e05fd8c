using System.Collections.Generic;

namespace Models
{
    /// <summary>The unit price of a product for quantities from MinimumQuantity to MaximumQuantity.</summary>
    public class ProductPrice
    {
        public ActionOptions Action { get; set; }
        public int MinimumQuantity { get; set; }
        public int MaximumQuantity { get; set; }
        public decimal Price { get; set; }
        public bool isFixedPrice { get; set; }
        public List<ProductPrintPrice> ProductPrintPrices { get; set; }
    }
}
