namespace Models
{
    /// <summary>The price of printing a logo on a product, within one of its price tiers.</summary>
    public class ProductPrintPrice
    {
    }
}
