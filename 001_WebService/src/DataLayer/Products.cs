using System.Collections.Generic;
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
    }
}
