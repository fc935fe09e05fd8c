using System.Collections.Generic;

namespace Models
{
    /// <summary>
    /// A product category: shared by all shops, or created by one shop (CustomerID); a supplier's category is
    /// known by its own ID (SupplierCategoryID). CategoryName is its name in the language asked for, and
    /// ProductCount the number of its products that the listing counts.
    /// </summary>
    public class Category
    {
        public int CategoryID { get; set; }
        public int? ParentCategoryID { get; set; }
        public string CategoryName { get; set; }
        public int? CustomerID { get; set; }
        public int? SupplierID { get; set; }
        public string SupplierCategoryID { get; set; }
        public int SortOrder { get; set; }
        public bool isDeleted { get; set; }
        public int ProductCount { get; set; }
        public ActionOptions Action { get; set; }
        public List<Translation> Translations { get; set; }
        public int? TotalItemsCount { get; set; }
    }
}
