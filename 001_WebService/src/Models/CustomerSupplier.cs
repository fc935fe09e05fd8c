namespace Models
{
    /// <summary>A supplier that a shop buys from; Delete removes the link.</summary>
    public class CustomerSupplier
    {
        public int CustomerID { get; set; }
        public int SupplierID { get; set; }
        public ActionOptions Action { get; set; }
    }
}
