/*
 * One alert row that joins product, shop (customer) and supplier details, with AlertType 1 or 2 as
 * the summary below gives. The count fields sit on every row, so a list of alerts repeats its
 * totals on each entry.
 */
namespace Models
{
    /// <summary>
    /// A product whose stock is at or below its alert level (AlertType 1), or sold out (AlertType 2).
    /// </summary>
    public class StockAlert
    {
        /// <summary>
        /// Nullable product id, unlike the int ProductID of ProductPreview.
        /// </summary>
        public int? ProductID { get; set; }
        public string ProductIdManual { get; set; }
        public string ProductName { get; set; }
        public string ImageName { get; set; }
        public int? StockValue { get; set; }
        public int? StockBalanceAlert { get; set; }
        public int? AlertType { get; set; }
        /// <summary>
        /// The Customer* fields carry the shop's name, image, theme and contact and support emails
        /// alongside each alert.
        /// </summary>
        public int? CustomerID { get; set; }
        public string CustomerName { get; set; }
        public string CustomerImageName { get; set; }
        public string CustomerTheme { get; set; }
        public string CustomerContactEmail { get; set; }
        public string CustomerSupportEmail { get; set; }
        public int? SupplierID { get; set; }
        public int TotalItemsCount { get; set; }
        /// <summary>
        /// Plain ints, so they read as 0 on a row where they are not filled.
        /// </summary>
        public int TotalItemsCountAllStatuses { get; set; }
        public int Status1Count { get; set; }
        public int Status2Count { get; set; }
    }
}
