namespace Models
{
    /// <summary>A category that a product is in, in one shop.</summary>
    public class Product_Category
    {
        public ActionOptions Action { get; set; }
        public int CustomerID { get; set; }
        public int CategoryID { get; set; }
    }
}
