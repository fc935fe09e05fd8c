using System.Collections.Generic;

namespace Models
{
    /// <summary>
    /// A supplier's categories (SupplierCategoryIDs) compared with the shop's: the shop's categories that they are
    /// known as (Categories), and those of the supplier's IDs that no category is known by yet (NewSupplierCategoryIDs).
    /// </summary>
    public class CategoriesCompare
    {
        public int SupplierID { get; set; }
        public List<string> SupplierCategoryIDs { get; set; }
        public List<Category> Categories { get; set; }
        public List<string> NewSupplierCategoryIDs { get; set; }
    }
}
