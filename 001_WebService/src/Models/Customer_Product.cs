namespace Models
{
    /// <summary>A shop in which a product is shown.</summary>
    public class Customer_Product
    {
        public ActionOptions Action { get; set; }
        public int CustomerID { get; set; }
    }
}
