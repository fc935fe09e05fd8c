/*
 * A named batch of products with its code, optionally tied to a supplier or a customer, and a
 * deletion flag.
 */
namespace Models
{
    public class ProductBatch
    {
        public int ProductBatchID { get; set; }
        public string Name { get; set; }
        public string BatchCode { get; set; }
        public int? SupplierID { get; set; }
        public int? CustomerID { get; set; }
        public bool IsDeleted { get; set; }
        /// <summary>
        /// A count carried on each batch row rather than on a list wrapper.
        /// </summary>
        public int TotalItemsCount { get; set; }
    }
}
