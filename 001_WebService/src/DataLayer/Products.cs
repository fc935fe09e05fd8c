using System.Collections.Generic;
using System.Data;
using System.Linq;
using Models;

namespace DataLayer
{
    public class Products
    {
        /// <summary>
        /// One page of the stock alerts: products at or below their alert level (AlertType 1) or sold out
        /// (AlertType 2), of the customer (and its child shops with includeChildCustomers) and of the web shop, of
        /// the alert type asked for. Each row carries the counts; when the page is empty while other alerts stand,
        /// a single row carries only the counts.
        /// </summary>
        public List<StockAlert> GetStockAlerts(string languageID, int pageSize, int pageIndex, int? customerID, int? webshopID, int? alertType, bool? includeChildCustomers)
        {
            List<StockAlert> alerts = Database.Query(
                "WITH alerts AS (SELECT p.ProductID, p.ProductIdManual, p.Name, p.ImageName, p.StockValue, p.StockBalanceAlert, p.CustomerID, c.CompanyName, " +
                "CASE WHEN p.StockValue <= 0 THEN 2 ELSE 1 END AS AlertType FROM Products p LEFT JOIN Customers c ON c.CustomerID = p.CustomerID " +
                "WHERE p.IsDeleted = 0 AND p.StockValue <= p.StockBalanceAlert " +
                "AND (@customer IS NULL OR p.CustomerID = @customer OR (@children = 1 AND c.ParentCustomerID = @customer)) " +
                "AND (@webshop IS NULL OR p.CustomerID = @webshop)) " +
                "SELECT a.*, (SELECT COUNT(*) FROM alerts WHERE @type IS NULL OR AlertType = @type) AS TotalItemsCount, " +
                "(SELECT COUNT(*) FROM alerts) AS AllStatuses, (SELECT COUNT(*) FROM alerts WHERE AlertType = 1) AS Status1, " +
                "(SELECT COUNT(*) FROM alerts WHERE AlertType = 2) AS Status2 " +
                "FROM (SELECT 1) LEFT JOIN (SELECT * FROM alerts WHERE @type IS NULL OR AlertType = @type ORDER BY ProductID LIMIT @size OFFSET @skip) a",
                r => new StockAlert
                {
                    ProductID = Database.Int(r, "ProductID"),
                    ProductIdManual = Database.Text(r, "ProductIdManual"),
                    ProductName = Database.Text(r, "Name"),
                    ImageName = Database.Text(r, "ImageName"),
                    StockValue = Database.Int(r, "StockValue"),
                    StockBalanceAlert = Database.Int(r, "StockBalanceAlert"),
                    AlertType = Database.Int(r, "AlertType"),
                    CustomerID = Database.Int(r, "CustomerID"),
                    CustomerName = Database.Text(r, "CompanyName"),
                    TotalItemsCount = Database.Int(r, "TotalItemsCount").Value,
                    TotalItemsCountAllStatuses = Database.Int(r, "AllStatuses").Value,
                    Status1Count = Database.Int(r, "Status1").Value,
                    Status2Count = Database.Int(r, "Status2").Value
                },
                ("@customer", customerID), ("@children", includeChildCustomers == true), ("@webshop", webshopID), ("@type", alertType),
                ("@size", pageSize), ("@skip", (pageIndex - 1) * pageSize));
            if (alerts.Count == 1 && alerts[0].ProductID == null && alerts[0].TotalItemsCountAllStatuses == 0)
            {
                alerts.Clear();
            }
            return alerts;
        }

        /// <summary>
        /// The stock alerts of the order's products: those at or below their alert level (AlertType 1) or sold out
        /// (AlertType 2), with the shop to tell.
        /// </summary>
        public List<StockAlert> GetStockAlertsByOrderID(int orderID)
        {
            return Database.Query(
                "SELECT p.*, CASE WHEN p.StockValue <= 0 THEN 2 ELSE 1 END AS AlertType, c.CompanyName, c.ImageName AS CustomerImageName, " +
                "IFNULL(c.LayoutColor, '') AS CustomerTheme, c.ContactEmail, c.SupportEmail FROM Products p LEFT JOIN Customers c ON c.CustomerID = p.CustomerID " +
                "WHERE p.ProductID IN (SELECT ProductID FROM OrderItems WHERE OrderID = @order) AND p.IsDeleted = 0 AND p.StockValue <= p.StockBalanceAlert ORDER BY p.ProductID",
                r => new StockAlert
                {
                    ProductID = Database.Int(r, "ProductID"),
                    ProductIdManual = Database.Text(r, "ProductIdManual"),
                    ProductName = Database.Text(r, "Name"),
                    ImageName = Database.Text(r, "ImageName"),
                    StockValue = Database.Int(r, "StockValue"),
                    StockBalanceAlert = Database.Int(r, "StockBalanceAlert"),
                    AlertType = Database.Int(r, "AlertType"),
                    SupplierID = Database.Int(r, "SupplierID"),
                    CustomerID = Database.Int(r, "CustomerID"),
                    CustomerName = Database.Text(r, "CompanyName"),
                    CustomerImageName = Database.Text(r, "CustomerImageName"),
                    CustomerTheme = Database.Text(r, "CustomerTheme"),
                    CustomerContactEmail = Database.Text(r, "ContactEmail"),
                    CustomerSupportEmail = Database.Text(r, "SupportEmail")
                }, ("@order", orderID));
        }

        /// <summary>
        /// The shop's product that stands for a voucher product, found by the product ID that both share: its
        /// ProductIdManual, ProductID and ProductUpdate ('True' when a voucher product is mapped to it already).
        /// </summary>
        public DataTable GetProductIDManual(object productIdManual)
        {
            return Database.Table(
                "SELECT p.ProductIdManual, CASE WHEN EXISTS (SELECT 1 FROM VoucherProducts v WHERE v.ProductID = p.ProductID) THEN 'True' ELSE 'False' END AS ProductUpdate, " +
                "p.ProductID FROM Products p WHERE p.ProductIdManual = @id AND p.IsDeleted = 0", ("@id", productIdManual));
        }

        /// <summary>
        /// The ID of a value named by its kind (Key): C a currency by its code, U a product unit by its name, CI a
        /// category (shared or of the customer) by its English name, S a supplier by its name, UI the first
        /// administrator of the customer whose id is given as the name; 0 when there is none.
        /// </summary>
        public int GetIdforValues(string name, string key, int customerId)
        {
            string sql;
            switch (key)
            {
                case "C": sql = "SELECT CurrencyID FROM Currencies WHERE Code = @name"; break;
                case "U": sql = "SELECT ProductUnitID FROM ProductUnits WHERE Name = @name"; break;
                case "CI": sql = "SELECT c.CategoryID FROM Categories c JOIN Translations t ON t.ObjectType = 'Categories' AND t.ObjectID = c.CategoryID " +
                    "AND t.PropertyName = 'CategoryName' AND t.LanguageCode = 'en' WHERE t.PropertyValue = @name AND c.IsDeleted = 0 " +
                    "AND (c.CustomerID IS NULL OR c.CustomerID = @customer) ORDER BY c.CustomerID IS NULL"; break;
                case "S": sql = "SELECT SupplierID FROM Suppliers WHERE Name = @name COLLATE NOCASE"; break;
                case "UI": sql = "SELECT UserID FROM ShopAdmins WHERE CustomerID = CAST(@name AS INTEGER)"; break;
                default: return 0;
            }
            return (int)Database.Scalar(sql, ("@name", name), ("@customer", customerId));
        }

        /// <summary>
        /// Adds the product of a bulk upload: named by its English ProductName text, in the shop of its first
        /// ProductCustomers entry, with its texts, price tiers and categories.
        /// </summary>
        public void createProduct(Product product)
        {
            string name = product.Translations?.FirstOrDefault(t => t.PropertyName == "ProductName" && t.LanguageCode == "en")?.PropertyValue ?? product.ProductIdManual;
            string material = product.Translations?.FirstOrDefault(t => t.PropertyName == "Material" && t.LanguageCode == "en")?.PropertyValue;
            int productID = (int)Database.Scalar("INSERT INTO Products (ProductIdManual, Name, CustomerID, SupplierID, Material, ImageName, Price, StockValue, StockBalanceAlert, " +
                "IsDeleted, CreatedByCustomerID, CreatedByUserID, CurrencyID, ProductUnitID, HSCode, CountryOfOrigin, MRP, ShippingPrice, MinimumProductionOrder) VALUES (@manual, @name, @customer, " +
                "@supplier, @material, @image, @price, @stock, @alert, @deleted, @createdBy, @user, @currency, @unit, @hs, @origin, @mrp, @shipping, @mpq); SELECT last_insert_rowid()",
                ("@manual", product.ProductIdManual), ("@name", name), ("@customer", product.ProductCustomers?.FirstOrDefault()?.CustomerID ?? product.CreatedByCustomerID),
                ("@supplier", product.SupplierID), ("@material", material), ("@image", product.ImageName), ("@price", product.ProductPrices?.FirstOrDefault()?.Price),
                ("@stock", product.StockBalance), ("@alert", product.StockBalanceAlert), ("@deleted", product.isDeleted), ("@createdBy", product.CreatedByCustomerID),
                ("@user", product.CreatedByUserID), ("@currency", product.CurrencyID), ("@unit", product.ProductUnitID), ("@hs", product.HSCode),
                ("@origin", product.CountryOfOrigin), ("@mrp", product.MRP), ("@shipping", product.ShippingPrice),
                ("@mpq", product.MinimumProductionOrder));
            Translations.Save("Products", productID, product.Translations);
            foreach (ProductPrice price in product.ProductPrices ?? new List<ProductPrice>())
            {
                Database.Execute("INSERT INTO ProductPrices (ProductID, MinimumQuantity, MaximumQuantity, Price, IsFixedPrice) VALUES (@id, @min, @max, @price, @fixed)",
                    ("@id", productID), ("@min", price.MinimumQuantity), ("@max", price.MaximumQuantity), ("@price", price.Price), ("@fixed", price.isFixedPrice));
            }
            foreach (Product_Category category in product.ProductCategories ?? new List<Product_Category>())
            {
                Database.Execute("INSERT INTO Product_Categories (ProductID, CategoryID, CustomerID) VALUES (@id, @category, @customer)",
                    ("@id", productID), ("@category", category.CategoryID), ("@customer", category.CustomerID));
            }
        }
    }
}
