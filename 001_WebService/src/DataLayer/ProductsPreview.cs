/*
 * Every product listing here hands its filters to the private Search, which runs one SQLite query
 * over Products joined to their brand and returns a single page. getProductsPreview, V1 and V2
 * take the category from the SearchRequest, while getProductsPreviewSearch and V21 take it as an
 * argument. The name and material lookups query Products directly for one customer, skipping
 * deleted rows.
 */
using System.Collections.Generic;
using Models;

namespace DataLayer
{
    /// <summary>
    /// The product search. deleted/notDeleted and invisible/visible choose which products show: by default the
    /// products that are not deleted and visible.
    /// </summary>
    public class ProductsPreview
    {
        public List<ProductPreview> getProductsPreview(string languageID, int pageSize, int pageIndex, SearchRequest search, bool? deleted, bool? notDeleted, bool? invisible, bool? visible)
        {
            // The category comes from search.CategoryID; a value of 0 turns the category filter
            // off.
            return Search(pageSize, pageIndex, search, deleted, notDeleted, invisible, visible, search.CategoryID);
        }

        public List<ProductPreview> getProductsPreviewV1(string languageID, int pageSize, int pageIndex, SearchRequest search, bool? deleted, bool? notDeleted, bool? invisible, bool? visible)
        {
            // Runs the same query as getProductsPreview, with the same arguments.
            return Search(pageSize, pageIndex, search, deleted, notDeleted, invisible, visible, search.CategoryID);
        }

        public List<ProductPreview> getProductsPreviewV2(string languageID, int pageSize, int pageIndex, SearchRequest search, bool? deleted, bool? notDeleted, bool? invisible, bool? visible)
        {
            // Runs the same query as getProductsPreview, with the same arguments.
            return Search(pageSize, pageIndex, search, deleted, notDeleted, invisible, visible, search.CategoryID);
        }

        /// <summary>The search within one category.</summary>
        public List<ProductPreview> getProductsPreviewSearch(string languageID, int pageSize, int pageIndex, SearchRequest search, bool? deleted, bool? notDeleted, bool? invisible, bool? visible, int categoryID)
        {
            // The categoryID argument is used in place of search.CategoryID.
            return Search(pageSize, pageIndex, search, deleted, notDeleted, invisible, visible, categoryID);
        }

        /// <summary>The search within one category.</summary>
        public List<ProductPreview> getProductsPreviewV21(string languageID, int pageSize, int pageIndex, SearchRequest search, bool? deleted, bool? notDeleted, bool? invisible, bool? visible, int categoryID)
        {
            // The categoryID argument is used in place of search.CategoryID.
            return Search(pageSize, pageIndex, search, deleted, notDeleted, invisible, visible, categoryID);
        }

        /// <summary>The customer's products whose name holds name.</summary>
        public List<SearchProduct> getSearchProductName(string name, int customerID, string languageID, int? userID)
        {
            // instr over lower() on both sides makes this a case-insensitive substring match, so
            // "ring" finds "Earrings".
            return Database.Query(
                "SELECT ProductID, ProductIdManual, Name FROM Products WHERE IsDeleted = 0 AND CustomerID = @customer AND instr(lower(Name), lower(@name)) > 0 ORDER BY Name",
                r => new SearchProduct { ProductID = Database.Int(r, "ProductID").Value, ProductIdManual = Database.Text(r, "ProductIdManual"), Name = Database.Text(r, "Name") },
                ("@customer", customerID), ("@name", name));
        }

        /// <summary>The materials of the customer's products that hold material, each once.</summary>
        public List<SearchMaterial> getSearchProductMaterial(string material, int customerID, string languageID)
        {
            // DISTINCT gives each matching material once, and the match is a case-insensitive
            // substring match, as in the name search.
            return Database.Query(
                "SELECT DISTINCT Material FROM Products WHERE IsDeleted = 0 AND CustomerID = @customer AND instr(lower(Material), lower(@material)) > 0 ORDER BY Material",
                r => new SearchMaterial { Material = Database.Text(r, "Material") },
                ("@customer", customerID), ("@material", material));
        }

        /// <summary>
        /// deleted and invisible count only when true, while notDeleted and visible count unless
        /// false. With all four null, only rows that are not deleted and visible match. With
        /// deleted set to true, deleted rows are added to the others, so listing only deleted rows
        /// also needs notDeleted set to false.
        /// </summary>
        private static List<ProductPreview> Search(int pageSize, int pageIndex, SearchRequest search, bool? deleted, bool? notDeleted, bool? invisible, bool? visible, int categoryID)
        {
            // COUNT(*) OVER () is computed before LIMIT, so each row carries the total number of
            // matches for paging. A null customer or a blank search text turns that filter off.
            // The text matches part of the name or the exact ProductIdManual. Sort value 1 orders
            // by name, 2 by price and 3 by votes descending, and ProductID breaks ties. pageIndex
            // starts at 1: page 3 with 20 per page skips 40 rows.
            return Database.Query(
                "SELECT p.*, b.BrandName, COUNT(*) OVER () AS TotalItemsCount FROM Products p LEFT JOIN ProductBrands b ON b.BrandID = p.BrandID " +
                "WHERE ((p.IsDeleted = 1 AND @deleted = 1) OR (p.IsDeleted = 0 AND @notDeleted = 1)) " +
                "AND ((p.IsVisible = 0 AND @invisible = 1) OR (p.IsVisible = 1 AND @visible = 1)) " +
                "AND (@customer IS NULL OR p.CustomerID = @customer) " +
                "AND (@category = 0 OR EXISTS (SELECT 1 FROM Product_Categories pc WHERE pc.ProductID = p.ProductID AND pc.CategoryID = @category)) " +
                "AND (@text IS NULL OR instr(lower(p.Name), lower(@text)) > 0 OR p.ProductIdManual = @text) " +
                "ORDER BY CASE WHEN @sort = 1 THEN p.Name END, CASE WHEN @sort = 2 THEN p.Price END, CASE WHEN @sort = 3 THEN p.Votes END DESC, p.ProductID " +
                "LIMIT @size OFFSET @skip",
                r => new ProductPreview
                {
                    ProductID = Database.Int(r, "ProductID").Value,
                    ProductIdManual = Database.Text(r, "ProductIdManual"),
                    Name = Database.Text(r, "Name"),
                    BrandName = Database.Text(r, "BrandName"),
                    Material = Database.Text(r, "Material"),
                    ImageName = Database.Text(r, "ImageName"),
                    Price = r["Price"] is System.DBNull ? (decimal?)null : System.Convert.ToDecimal(r["Price"]),
                    Votes = Database.Int(r, "Votes").Value,
                    IsVisible = Database.Int(r, "IsVisible") == 1,
                    IsDeleted = Database.Int(r, "IsDeleted") == 1,
                    TotalItemsCount = Database.Int(r, "TotalItemsCount")
                },
                ("@deleted", deleted == true), ("@notDeleted", notDeleted != false), ("@invisible", invisible == true), ("@visible", visible != false),
                ("@customer", search.CustomerID), ("@category", categoryID), ("@text", string.IsNullOrWhiteSpace(search.SearchText) ? null : search.SearchText),
                ("@sort", search.SortBy), ("@size", pageSize), ("@skip", (pageIndex - 1) * pageSize));
        }
    }
}
