using System.Linq;
using Models;

namespace DataLayer
{
    /// <summary>The shops (customers).</summary>
    public class Customers
    {
        /// <summary>The shop, with its parent's contact address; null when there is none.</summary>
        public Customer getCustomer(int customerID)
        {
            return Database.Query("SELECT c.*, p.ContactEmail AS ParentContactEmail FROM Customers c LEFT JOIN Customers p ON p.CustomerID = c.ParentCustomerID WHERE c.CustomerID = @id",
                r => new Customer
                {
                    CustomerID = Database.Int(r, "CustomerID").Value,
                    CompanyName = Database.Text(r, "CompanyName"),
                    ParentCustomerID = Database.Int(r, "ParentCustomerID"),
                    ParentCustomerContactEmail = Database.Text(r, "ParentContactEmail"),
                    DomainName = Database.Text(r, "DomainName"),
                    DomainSuffix = Database.Text(r, "DomainSuffix"),
                    ContactEmail = Database.Text(r, "ContactEmail"),
                    ContactNumber = Database.Text(r, "ContactNumber"),
                    SupportEmail = Database.Text(r, "SupportEmail"),
                    SMSApiKey = Database.Text(r, "SMSApiKey"),
                    LayoutColor = Database.Text(r, "LayoutColor"),
                    RequireUsersApproval = Database.Int(r, "RequireUsersApproval") == 1
                }, ("@id", customerID)).FirstOrDefault();
        }

        public Customer GetCustomer(int customerID)
        {
            return getCustomer(customerID);
        }

        /// <summary>The company name of the shop with that domain, else of the shop of the user of that name.</summary>
        public string GetCustomerName(string userName, string domainName)
        {
            return Database.Query("SELECT CompanyName FROM Customers WHERE DomainName = @domain COLLATE NOCASE " +
                "UNION ALL SELECT c.CompanyName FROM Users u JOIN Customers c ON c.CustomerID = u.CustomerID WHERE u.UserName = @name COLLATE NOCASE",
                r => Database.Text(r, "CompanyName"), ("@domain", domainName), ("@name", userName)).FirstOrDefault();
        }

        public bool isRequireUsersApproval(int? customerID)
        {
            return Database.Scalar("SELECT RequireUsersApproval FROM Customers WHERE CustomerID = @id", ("@id", customerID)) == 1;
        }
    }
}
