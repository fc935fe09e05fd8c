/*
 * A slim product row: ids, name, brand, material, image, an optional price, votes and visibility
 * and deletion flags.
 */
namespace Models
{
    public class ProductPreview
    {
        public int ProductID { get; set; }
        public string ProductIdManual { get; set; }
        public string Name { get; set; }
        public string BrandName { get; set; }
        public string Material { get; set; }
        public string ImageName { get; set; }
        /// <summary>
        /// Nullable, so a product may come with no price at all.
        /// </summary>
        public decimal? Price { get; set; }
        public int Votes { get; set; }
        public bool IsVisible { get; set; }
        public bool IsDeleted { get; set; }
        /// <summary>
        /// Nullable here, unlike the int TotalItemsCount of ProductBatch and StockAlert.
        /// </summary>
        public int? TotalItemsCount { get; set; }
    }
}
