using System.Collections.Generic;
using System.Data;
using System.Linq;
using Microsoft.Data.Sqlite;
using Models;
using Newtonsoft.Json;

namespace DataLayer
{
    /// <summary>
    /// Categories (named in the language asked for, else in English), the shops' web shop categories, and the
    /// voucher provider's catalogue as imported, with its orders and gifts.
    /// </summary>
    public class Categories
    {
        private const string CategoryName =
            "(SELECT t.PropertyValue FROM Translations t WHERE t.ObjectType = 'Categories' AND t.ObjectID = c.CategoryID " +
            "AND t.PropertyName = 'CategoryName' AND t.LanguageCode IN (@lang, 'en') ORDER BY t.LanguageCode = @lang DESC LIMIT 1)";

        /// <summary>What a listing of categories keeps; null and false keep all.</summary>
        private class Filter
        {
            public int? CategoryID, CustomerID, WebshopCustomerID, ChildCustomerID, SupplierID, WithoutWebshopCustomerID;
            public bool IncludeDeleted, CustomerCreated, NoBatchProducts, NoEmpty;
            public string Name, IDs;
            public int PageSize = -1, PageIndex = 1;
        }

        /// <summary>
        /// The categories that the filter keeps, a page of them: shared ones and those of customerID (with
        /// customerCreated only those created by a shop, by customerID where given); on the web shop of
        /// webshopCustomerID; holding products of childCustomerID; of the supplier; holding products of
        /// withoutWebshopCustomerID while not on its web shop; with a name that holds name; among the comma-separated
        /// IDs. ProductCount counts the products of the category (not in a batch with noBatchProducts; of the child
        /// shop or of withoutWebshopCustomerID where given); noEmpty keeps those with products. Each carries the
        /// number of all categories kept.
        /// </summary>
        private static List<Category> List(string lang, bool translations, Filter f)
        {
            List<Category> categories = Database.Query(
                "WITH listed AS (SELECT c.*, " + CategoryName + " AS CategoryName, " +
                "(SELECT COUNT(*) FROM Product_Categories pc JOIN Products p ON p.ProductID = pc.ProductID WHERE pc.CategoryID = c.CategoryID " +
                "AND (p.IsDeleted = 0 OR @deleted = 1) AND (@batch = 0 OR p.ProductBatchID IS NULL) " +
                "AND (@child IS NULL OR p.CustomerID = @child) AND (@pww IS NULL OR p.CustomerID = @pww)) AS ProductCount " +
                "FROM Categories c WHERE (c.IsDeleted = 0 OR @deleted = 1) AND (@id IS NULL OR c.CategoryID = @id) " +
                "AND (@customer IS NULL OR c.CustomerID IS NULL OR c.CustomerID = @customer) " +
                "AND (@own = 0 OR c.CustomerID = COALESCE(@customer, c.CustomerID)) " +
                "AND (@webshop IS NULL OR c.CategoryID IN (SELECT CategoryID FROM CustomerCategories WHERE CustomerID = @webshop)) " +
                "AND (@pww IS NULL OR c.CategoryID NOT IN (SELECT CategoryID FROM CustomerCategories WHERE CustomerID = @pww)) " +
                "AND (@supplier IS NULL OR c.SupplierID = @supplier) " +
                "AND (@ids IS NULL OR instr(',' || @ids || ',', ',' || c.CategoryID || ',') > 0)) " +
                "SELECT *, COUNT(*) OVER () AS TotalItemsCount FROM listed " +
                "WHERE (@name IS NULL OR instr(lower(CategoryName), lower(@name)) > 0) " +
                "AND ((@noEmpty = 0 AND @child IS NULL AND @pww IS NULL) OR ProductCount > 0) " +
                "ORDER BY SortOrder, CategoryName, CategoryID LIMIT @size OFFSET @skip",
                Read,
                ("@lang", lang), ("@deleted", f.IncludeDeleted), ("@batch", f.NoBatchProducts), ("@child", f.ChildCustomerID),
                ("@pww", f.WithoutWebshopCustomerID), ("@id", f.CategoryID), ("@customer", f.CustomerID), ("@own", f.CustomerCreated),
                ("@webshop", f.WebshopCustomerID), ("@supplier", f.SupplierID), ("@ids", f.IDs), ("@name", f.Name),
                ("@noEmpty", f.NoEmpty), ("@size", f.PageSize), ("@skip", (f.PageIndex - 1) * f.PageSize));
            return translations ? WithTranslations(categories) : categories;
        }

        private static Filter NewFilter(int? customerID, bool customerCreated, int? webshopCustomerID, int? childCustomerID, int? supplierID,
            bool productsWithoutWebshop, int? productsWithoutWebshopCustomerID, bool filterBatchProducts, bool noEmptyCategories, bool includeDeleted)
        {
            return new Filter
            {
                CustomerID = customerID, CustomerCreated = customerCreated, WebshopCustomerID = webshopCustomerID, ChildCustomerID = childCustomerID,
                SupplierID = supplierID, WithoutWebshopCustomerID = productsWithoutWebshop ? productsWithoutWebshopCustomerID : null,
                NoBatchProducts = filterBatchProducts, NoEmpty = noEmptyCategories, IncludeDeleted = includeDeleted
            };
        }

        private static Category Read(SqliteDataReader r)
        {
            return new Category
            {
                CategoryID = Database.Int(r, "CategoryID").Value,
                ParentCategoryID = Database.Int(r, "ParentCategoryID"),
                CategoryName = Database.Text(r, "CategoryName"),
                CustomerID = Database.Int(r, "CustomerID"),
                SupplierID = Database.Int(r, "SupplierID"),
                SupplierCategoryID = Database.Text(r, "SupplierCategoryID"),
                SortOrder = Database.Int(r, "SortOrder").Value,
                isDeleted = Database.Int(r, "IsDeleted") == 1,
                ProductCount = Database.Int(r, "ProductCount").Value,
                TotalItemsCount = Database.Int(r, "TotalItemsCount")
            };
        }

        private static List<Category> WithTranslations(List<Category> categories)
        {
            foreach (Category category in categories)
            {
                category.Translations = Database.Query(
                    "SELECT t.TranslationID, l.LanguageID, t.LanguageCode, t.ObjectType, t.PropertyName, t.PropertyValue FROM Translations t " +
                    "LEFT JOIN Languages l ON l.LanguageCode = t.LanguageCode WHERE t.ObjectType = 'Categories' AND t.ObjectID = @id ORDER BY t.TranslationID",
                    Translations.Read, ("@id", category.CategoryID));
            }
            return categories;
        }

        public List<Category> getCategories(string language_id, bool getTranslations, bool includeDeleted, int? customerID, bool getCustomerCreatedCategories,
            int? existsOnWebshopCustomerID, int? childCustomerID, int? supplierID, bool productsWithoutWebshop, int? productsWithoutWebshopCustomerID,
            bool filterBatchProducts, bool getNoEmptyCategories)
        {
            return List(language_id, getTranslations, NewFilter(customerID, getCustomerCreatedCategories, existsOnWebshopCustomerID, childCustomerID, supplierID,
                productsWithoutWebshop, productsWithoutWebshopCustomerID, filterBatchProducts, getNoEmptyCategories, includeDeleted));
        }

        public List<Category> getCategoriesByName(string language_id, bool getTranslations, bool includeDeleted, int? customerID, bool getCustomerCreatedCategories,
            int? existsOnWebshopCustomerID, int? childCustomerID, int? supplierID, bool productsWithoutWebshop, int? productsWithoutWebshopCustomerID,
            bool filterBatchProducts, bool getNoEmptyCategories, string name)
        {
            Filter filter = NewFilter(customerID, getCustomerCreatedCategories, existsOnWebshopCustomerID, childCustomerID, supplierID,
                productsWithoutWebshop, productsWithoutWebshopCustomerID, filterBatchProducts, getNoEmptyCategories, includeDeleted);
            filter.Name = name ?? "";
            return List(language_id, getTranslations, filter);
        }

        public List<Category> FetchCategoriesWithPagination(string language_id, bool getTranslations, bool includeDeleted, int? customerID,
            bool getCustomerCreatedCategories, int? existsOnWebshopCustomerID, int? childCustomerID, int? supplierID, bool productsWithoutWebshop,
            int? productsWithoutWebshopCustomerID, bool filterBatchProducts, bool getNoEmptyCategories, int pageSize, int pageIndex)
        {
            Filter filter = NewFilter(customerID, getCustomerCreatedCategories, existsOnWebshopCustomerID, childCustomerID, supplierID,
                productsWithoutWebshop, productsWithoutWebshopCustomerID, filterBatchProducts, getNoEmptyCategories, includeDeleted);
            filter.PageSize = pageSize;
            filter.PageIndex = pageIndex;
            return List(language_id, getTranslations, filter);
        }

        /// <summary>
        /// A page of the shared categories and those of customerID, among the comma-separated IDs where given.
        /// Categories have no country here: countryID keeps all.
        /// </summary>
        public List<Category> getCategoriesWithPagination(string language_id, bool getTranslations, bool includeDeleted, int? countryID, int? customerID,
            int pageSize, int pageIndex, string IDs)
        {
            return List(language_id, getTranslations, new Filter { IncludeDeleted = includeDeleted, CustomerID = customerID, IDs = IDs, PageSize = pageSize, PageIndex = pageIndex });
        }

        /// <summary>The same page as getCategoriesWithPagination, as JSON: the page, the number of all categories and the categories.</summary>
        public string getCategoriesWithPaginationJSON(string language_id, bool getTranslations, bool includeDeleted, int? countryID, int? customerID,
            int pageSize, int pageIndex)
        {
            List<Category> categories = getCategoriesWithPagination(language_id, getTranslations, includeDeleted, countryID, customerID, pageSize, pageIndex, null);
            var page = new BasePagingClass<Category>
            {
                PageSize = pageSize, PageIndex = pageIndex, TotalItemsCount = categories.Count == 0 ? 0 : categories[0].TotalItemsCount.Value, ItemsCollection = categories
            };
            categories.ForEach(c => c.TotalItemsCount = null);
            return JsonConvert.SerializeObject(page);
        }

        public Category getCategory(int id, string language_id, bool getTranslations, bool includeDeleted, int? customerID, int? supplierID,
            bool productsWithoutWebshop, int? productsWithoutWebshopCustomerID, bool filterBatchProducts)
        {
            Filter filter = NewFilter(customerID, false, null, null, supplierID, productsWithoutWebshop, productsWithoutWebshopCustomerID, filterBatchProducts, false, includeDeleted);
            filter.CategoryID = id;
            return List(language_id, getTranslations, filter).FirstOrDefault();
        }

        /// <summary>
        /// The categories on the web shop of the customer (of its parent shop for a child shop), each under its parent
        /// there; ProductCount counts the visible products of the customer in it. With product tags (any of them) or a
        /// campaign, only the products that have them count, and only categories with such products are listed.
        /// userID and countryID keep all.
        /// </summary>
        public List<Category> getWebshopCategories(string language_id, int customerID, int? userID, List<int> productTagIDs, bool isChildShop,
            int? campaignId, bool getTranslations, bool includeDeleted, int? countryID = null)
        {
            return Webshop(language_id, customerID, productTagIDs, isChildShop, campaignId, getTranslations, includeDeleted, false);
        }

        /// <summary>The web shop categories (see getWebshopCategories) that stand at its top.</summary>
        public List<Category> getTopWebshopCategories(string language_id, int customerID, int? userID, List<int> productTagIDs, bool isChildShop, int? campaignId)
        {
            return Webshop(language_id, customerID, productTagIDs, isChildShop, campaignId, false, false, true);
        }

        private static List<Category> Webshop(string lang, int customerID, List<int> tags, bool isChildShop, int? campaignId, bool translations, bool includeDeleted, bool top)
        {
            string tagList = tags == null || tags.Count == 0 ? null : string.Join(",", tags);
            List<Category> categories = Database.Query(
                "SELECT * FROM (SELECT c.CategoryID, COALESCE(cc.ParentCategoryID, c.ParentCategoryID) AS ParentCategoryID, c.CustomerID, c.SupplierID, " +
                "c.SupplierCategoryID, c.SortOrder, c.IsDeleted, NULL AS TotalItemsCount, " + CategoryName + " AS CategoryName, " +
                "(SELECT COUNT(*) FROM Product_Categories pc JOIN Products p ON p.ProductID = pc.ProductID WHERE pc.CategoryID = c.CategoryID " +
                "AND p.IsDeleted = 0 AND p.IsVisible = 1 AND p.CustomerID = @customer " +
                "AND (@tags IS NULL OR EXISTS (SELECT 1 FROM ProductTags pt WHERE pt.ProductID = p.ProductID AND instr(',' || @tags || ',', ',' || pt.ProductTagID || ',') > 0)) " +
                "AND (@campaign IS NULL OR p.ProductID IN (SELECT ProductID FROM CampaignProducts WHERE CampaignID = @campaign))) AS ProductCount " +
                "FROM CustomerCategories cc JOIN Categories c ON c.CategoryID = cc.CategoryID " +
                "WHERE cc.CustomerID = CASE WHEN @child = 1 THEN (SELECT ParentCustomerID FROM Customers WHERE CustomerID = @customer) ELSE @customer END " +
                "AND (c.IsDeleted = 0 OR @deleted = 1)) " +
                "WHERE (@top = 0 OR ParentCategoryID IS NULL) AND ((@tags IS NULL AND @campaign IS NULL) OR ProductCount > 0) " +
                "ORDER BY SortOrder, CategoryName, CategoryID",
                Read,
                ("@lang", lang), ("@customer", customerID), ("@tags", tagList), ("@campaign", campaignId), ("@child", isChildShop),
                ("@deleted", includeDeleted), ("@top", top));
            return translations ? WithTranslations(categories) : categories;
        }

        /// <summary>Creates the category with its texts; returns its ID.</summary>
        public int? createCategory(Category category)
        {
            int id = (int)Database.Scalar(
                "INSERT INTO Categories (ParentCategoryID, CustomerID, SupplierID, SupplierCategoryID, SortOrder) VALUES (@parent, @customer, @supplier, @supplierCategory, @sort) RETURNING CategoryID",
                ("@parent", category.ParentCategoryID), ("@customer", category.CustomerID), ("@supplier", category.SupplierID),
                ("@supplierCategory", category.SupplierCategoryID), ("@sort", category.SortOrder));
            Translations.Save("Categories", id, category.Translations);
            return id;
        }

        /// <summary>Updates the category and its texts (a text whose Action is Delete is removed); false when there is no such category.</summary>
        public bool updateCategory(Category category, int id)
        {
            if (Database.Execute("UPDATE Categories SET ParentCategoryID = @parent, CustomerID = @customer, SupplierID = @supplier, " +
                "SupplierCategoryID = @supplierCategory, SortOrder = @sort WHERE CategoryID = @id",
                ("@parent", category.ParentCategoryID), ("@customer", category.CustomerID), ("@supplier", category.SupplierID),
                ("@supplierCategory", category.SupplierCategoryID), ("@sort", category.SortOrder), ("@id", id)) == 0)
            {
                return false;
            }
            Translations.Save("Categories", id, category.Translations);
            return true;
        }

        /// <summary>Marks the category deleted; returns what was done, empty when there was no such category to delete.</summary>
        public string deleteCategory(int id)
        {
            return Database.Execute("UPDATE Categories SET IsDeleted = 1 WHERE CategoryID = @id AND IsDeleted = 0", ("@id", id)) == 0
                ? string.Empty : "Category " + id + " has been deleted.";
        }

        /// <summary>Puts the category on the customer's web shop, under parentCategoryID where given; false when there is no such category.</summary>
        public bool addCompanyCategory(int categoryID, int customerID, int? parentCategoryID)
        {
            return Database.Execute(
                "INSERT OR REPLACE INTO CustomerCategories (CustomerID, CategoryID, ParentCategoryID) SELECT @customer, CategoryID, @parent FROM Categories WHERE CategoryID = @id",
                ("@customer", customerID), ("@id", categoryID), ("@parent", parentCategoryID)) > 0;
        }

        public bool removeCompanyCategory(int categoryID, int customerID)
        {
            return Database.Execute("DELETE FROM CustomerCategories WHERE CustomerID = @customer AND CategoryID = @id", ("@customer", customerID), ("@id", categoryID)) > 0;
        }

        /// <summary>The category that the supplier knows by its own ID, null when there is none.</summary>
        public int? getCategoryIDBySupplierCategoryID(int supplierID, string supplierCategoryID)
        {
            return Database.Query("SELECT CategoryID FROM Categories WHERE SupplierID = @supplier AND SupplierCategoryID = @category AND IsDeleted = 0",
                r => Database.Int(r, "CategoryID"), ("@supplier", supplierID), ("@category", supplierCategoryID)).FirstOrDefault();
        }

        /// <summary>The supplier's category IDs compared with the categories: those known (Categories) and those not (NewSupplierCategoryIDs).</summary>
        public CategoriesCompare compareCategories(string language_id, CategoriesCompare cc)
        {
            cc.Categories = new List<Category>();
            cc.NewSupplierCategoryIDs = new List<string>();
            foreach (string supplierCategoryID in cc.SupplierCategoryIDs ?? new List<string>())
            {
                int? id = getCategoryIDBySupplierCategoryID(cc.SupplierID, supplierCategoryID);
                if (id == null)
                    cc.NewSupplierCategoryIDs.Add(supplierCategoryID);
                else
                    cc.Categories.Add(getCategory(id.Value, language_id, false, false, null, null, false, null, false));
            }
            return cc;
        }

        public DataTable GetPackingInfo()
        {
            return Database.Table("SELECT PackingTypeID, PackingType FROM PackingTypes ORDER BY PackingType");
        }

        public DataTable GetCountryName()
        {
            return Database.Table("SELECT CountryID, CountryName, CountryCode FROM Countries ORDER BY CountryName");
        }

        #region Voucher catalogue
        /// <summary>Saves a category of the voucher provider's catalogue (replacing the one it had under its id).</summary>
        public void InsertVoucherCategory(VoucherCategories category)
        {
            Replace("VoucherCategories", category);
        }

        public void InsertBrandCategory(int id, string brand_name, string type, string created, int parent_id, string brand_image)
        {
            Database.Execute("INSERT OR REPLACE INTO VoucherBrands (id, brand_name, type, created, parent_id, brand_image) VALUES (@id, @name, @type, @created, @parent, @image)",
                ("@id", id), ("@name", brand_name), ("@type", type), ("@created", created), ("@parent", parent_id), ("@image", brand_image));
        }

        public void InsertbrandproductMapping(int id, string brand_id, string product_id, string created)
        {
            Database.Execute("INSERT OR REPLACE INTO VoucherBrandProducts (id, brand_id, product_id, created) VALUES (@id, @brand, @product, @created)",
                ("@id", id), ("@brand", brand_id), ("@product", product_id), ("@created", created));
        }

        public void InsertCategoryProductMapping(int id, string category_id, string product_id, string created)
        {
            Database.Execute("INSERT OR REPLACE INTO VoucherCategoryProducts (id, category_id, product_id, created) VALUES (@id, @category, @product, @created)",
                ("@id", id), ("@category", category_id), ("@product", product_id), ("@created", created));
        }

        /// <summary>Saves a product of the voucher provider's catalogue with the shop's product it stands for.</summary>
        public void InsertVoucherProduct(VoucherProducts product)
        {
            Replace("VoucherProducts", product);
        }

        private static void Replace(string table, object item)
        {
            var properties = item.GetType().GetProperties();
            Database.Execute("INSERT OR REPLACE INTO " + table + " (" + string.Join(", ", properties.Select(p => p.Name)) + ") VALUES (" +
                string.Join(", ", properties.Select(p => "@" + p.Name)) + ")", properties.Select(p => ("@" + p.Name, p.GetValue(item))).ToArray());
        }

        public DataTable GetVoucherCategoryList()
        {
            return Database.Table("SELECT * FROM VoucherCategories ORDER BY id");
        }

        public DataTable GetVoucherBrandList()
        {
            return Database.Table("SELECT * FROM VoucherBrands ORDER BY id");
        }

        public DataTable GetVoucherProductList()
        {
            return Database.Table("SELECT * FROM VoucherProducts ORDER BY id");
        }

        /// <summary>The voucher products of the provider's category, with their names, brands, prices and shop products.</summary>
        public DataTable GetCategoryProductMappingList(string categoryId)
        {
            return Database.Table("SELECT m.id, m.category_id, m.product_id, m.created, p.name, p.brandName, p.price, p.ProductID FROM VoucherCategoryProducts m " +
                "LEFT JOIN VoucherProducts p ON p.id = m.product_id WHERE m.category_id = @category ORDER BY m.id", ("@category", categoryId));
        }

        /// <summary>The voucher products of the provider's brand, with their names, categories, prices and shop products.</summary>
        public DataTable GetBrandProductMappingList(string brandId)
        {
            return Database.Table("SELECT m.id, m.brand_id, m.product_id, m.created, p.name, p.category, p.price, p.ProductID FROM VoucherBrandProducts m " +
                "LEFT JOIN VoucherProducts p ON p.id = m.product_id WHERE m.brand_id = @brand ORDER BY m.id", ("@brand", brandId));
        }

        /// <summary>The provider's brands that have voucher products from the source, with their number of such products.</summary>
        public DataTable GetOMGBrand(int source)
        {
            return Database.Table("SELECT b.id, b.brand_name, b.type, b.brand_image, COUNT(*) AS ProductCount FROM VoucherBrands b " +
                "JOIN VoucherProducts p ON p.brandName = b.brand_name WHERE p.source = @source GROUP BY b.id ORDER BY b.brand_name", ("@source", source.ToString()));
        }
        #endregion

        #region Voucher orders and gifts
        /// <summary>The voucher lines of the order.</summary>
        public DataTable GetOrderDetails(int orderID)
        {
            return Database.Table("SELECT * FROM VoucherOrderDetails WHERE OrderID = @order ORDER BY rowid", ("@order", orderID));
        }

        /// <summary>Keeps what the voucher provider answered to a voucher line of the order (request).</summary>
        public void InsertOrderResponse(int orderID, string response, string request)
        {
            Database.Execute("INSERT INTO VoucherOrderResponses (OrderID, Request, Response) VALUES (@order, @request, @response)",
                ("@order", orderID), ("@request", request), ("@response", response));
        }

        /// <summary>Saves the gift; returns it as saved.</summary>
        public DataTable InsertGiftingDetails(GiftingRequest gift)
        {
            var properties = gift.GetType().GetProperties();
            return Database.Table("INSERT INTO Giftings (" + string.Join(", ", properties.Select(p => p.Name)) + ") VALUES (" +
                string.Join(", ", properties.Select(p => "@" + p.Name)) + ") RETURNING *", properties.Select(p => ("@" + p.Name, p.GetValue(gift))).ToArray());
        }

        public DataTable GetGiftingDetails()
        {
            return Database.Table("SELECT * FROM Giftings ORDER BY GiftingID");
        }
        #endregion
    }
}
