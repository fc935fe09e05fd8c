using System.Data;

namespace DataLayer
{
    /// <summary>The orders, as the bulk voucher codes and the MIS report mails read them.</summary>
    public partial class Orders
    {
        /// <summary>The user (Mobile, Email, UserName, UserID), shop (ProgramName, CustomerID, DomainName) of the order.</summary>
        public DataTable GetOrderDetailsDigitalProduct(int orderID)
        {
            return Database.Table("SELECT u.PhoneNumber AS Mobile, u.Email, u.UserName, c.CompanyName AS ProgramName, u.UserID, o.CustomerID, c.DomainName " +
                "FROM Orders o JOIN Users u ON u.UserID = o.UserID JOIN Customers c ON c.CustomerID = o.CustomerID WHERE o.OrderID = @id", ("@id", orderID));
        }

        /// <summary>The shops with orders in the last 30 days, with their administrator.</summary>
        public DataTable GetDetailsMisReport()
        {
            return Database.Table("SELECT c.CustomerID, c.DomainName, c.CompanyName AS companyname, a.AdminName, a.AdminEmail FROM Customers c " +
                "JOIN ShopAdmins a ON a.CustomerID = c.CustomerID WHERE c.IsDeleted = 0 " +
                "AND EXISTS (SELECT 1 FROM Orders o WHERE o.CustomerID = c.CustomerID AND o.OrderDate >= datetime('now', '-30 days')) ORDER BY c.CustomerID");
        }

        /// <summary>The order lines of the last 30 days of the shop with that domain.</summary>
        public DataTable MisReportMailToAdmin(string domainName)
        {
            return Database.Table("SELECT o.OrderID, o.OrderDate, o.DeliveryStatus, u.UserName, u.Name, p.Name AS ItemName, i.Quantity, i.UnitPrice FROM Orders o " +
                "JOIN Customers c ON c.CustomerID = o.CustomerID LEFT JOIN Users u ON u.UserID = o.UserID JOIN OrderItems i ON i.OrderID = o.OrderID " +
                "JOIN Products p ON p.ProductID = i.ProductID " +
                "WHERE c.DomainName = @domain COLLATE NOCASE AND o.OrderDate >= datetime('now', '-30 days') ORDER BY o.OrderID, i.OrderItemID", ("@domain", domainName));
        }
    }
}
