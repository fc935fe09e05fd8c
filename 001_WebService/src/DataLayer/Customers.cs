using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Microsoft.Data.Sqlite;
using Models;
using Newtonsoft.Json;

namespace DataLayer
{
    /// <summary>
    /// The shops (customers): their details, statuses, suppliers, child shops, and the reward points of their users.
    /// What the columns of Customers do not hold of a shop (bank account, themes, user guides, payment types, links,
    /// display options) is kept as JSON in its Settings column.
    /// </summary>
    public class Customers
    {
        private const string CustomerColumns =
            "SELECT c.*, p.ContactEmail AS ParentContactEmail, COUNT(*) OVER () AS TotalItemsCount " +
            "FROM Customers c LEFT JOIN Customers p ON p.CustomerID = c.ParentCustomerID ";

        #region reading shops
        /// <summary>The shop, with its parent's contact address; null when there is none.</summary>
        public Customer getCustomer(int customerID)
        {
            return getCustomer(customerID, null, true, false, null);
        }

        public Customer GetCustomer(int customerID)
        {
            return getCustomer(customerID);
        }

        /// <summary>The shop (deleted ones only when asked); null when there is none.</summary>
        public Customer getCustomer(int customerID, string languageCode, bool retrieveDeleted, bool retrieveTranslations, string cf)
        {
            return Database.Query(CustomerColumns + "WHERE c.CustomerID = @id AND (@deleted = 1 OR c.IsDeleted = 0)", Read,
                ("@id", customerID), ("@deleted", retrieveDeleted)).FirstOrDefault();
        }

        /// <summary>The shop whose domain or company name is name (in any case); null when there is none.</summary>
        public Customer getCustomer(int customerID, string languageCode, bool retrieveDeleted, bool retrieveTranslations, string name, string userLanguageCode, int? userID)
        {
            return Database.Query(CustomerColumns + "WHERE (c.CustomerID = @id OR c.DomainName = @name COLLATE NOCASE OR c.CompanyName = @name COLLATE NOCASE) " +
                "AND (@deleted = 1 OR c.IsDeleted = 0) ORDER BY c.CustomerID", Read, ("@id", customerID), ("@name", name), ("@deleted", retrieveDeleted)).FirstOrDefault();
        }

        /// <summary>
        /// A page of the shops: the child shops of parentCustomerID (with the parent itself when returnParentShops),
        /// the shop customerID, shops whose company name holds companyName, shops with a user in the role roleCode,
        /// only shops without a parent when IsNeedParentShop; by company name or by id.
        /// </summary>
        public List<Customer> getCustomers(int pageSize, int pageIndex, string languageCode, bool retrieveDeleted, bool retrieveTranslations, int? parentCustomerID,
            int? customerID, bool returnParentShops, bool? isOrderbyname, string companyName, string roleCode, bool IsNeedParentShop)
        {
            return Database.Query(CustomerColumns + "WHERE (@deleted = 1 OR c.IsDeleted = 0) " +
                "AND (@parent IS NULL OR c.ParentCustomerID = @parent OR (@withParent = 1 AND c.CustomerID = @parent)) " +
                "AND (@customer IS NULL OR c.CustomerID = @customer) AND (@onlyParents = 0 OR c.ParentCustomerID IS NULL) " +
                "AND (@company IS NULL OR @company = '' OR instr(lower(c.CompanyName), lower(@company)) > 0) " +
                "AND (@role IS NULL OR @role = '' OR EXISTS (SELECT 1 FROM Users u JOIN Roles r ON r.RoleID = u.RoleID WHERE u.CustomerID = c.CustomerID AND r.RoleCode = @role COLLATE NOCASE)) " +
                "ORDER BY CASE WHEN @byName = 1 THEN c.CompanyName END COLLATE NOCASE, c.CustomerID LIMIT @size OFFSET @skip", Read,
                ("@deleted", retrieveDeleted), ("@parent", parentCustomerID), ("@withParent", returnParentShops), ("@customer", customerID), ("@onlyParents", IsNeedParentShop),
                ("@company", companyName), ("@role", roleCode), ("@byName", isOrderbyname == true), ("@size", pageSize), ("@skip", (pageIndex - 1) * pageSize));
        }

        /// <summary>The shops (id, names, domain, parent) as getCustomers filters them, and those that buy from the
        /// supplier or undersupplier when one is given.</summary>
        public DataTable getCustomersList(int? parentCustomerID, int? userSupplierID, int? userUndersupplierID, bool returnParentShops, bool isOrderbyname)
        {
            return Database.Table("SELECT c.CustomerID, c.CompanyName, c.Name, c.DomainName, c.ParentCustomerID FROM Customers c WHERE c.IsDeleted = 0 " +
                "AND (@parent IS NULL OR c.ParentCustomerID = @parent OR (@withParent = 1 AND c.CustomerID = @parent)) " +
                "AND (@supplier IS NULL OR EXISTS (SELECT 1 FROM CustomerSuppliers s WHERE s.CustomerID = c.CustomerID AND s.SupplierID = @supplier)) " +
                "AND (@under IS NULL OR EXISTS (SELECT 1 FROM CustomerSuppliers s WHERE s.CustomerID = c.CustomerID AND s.SupplierID = @under)) " +
                "ORDER BY CASE WHEN @byName = 1 THEN c.CompanyName END COLLATE NOCASE, c.CustomerID",
                ("@parent", parentCustomerID), ("@withParent", returnParentShops), ("@supplier", userSupplierID), ("@under", userUndersupplierID), ("@byName", isOrderbyname));
        }

        /// <summary>The code of the default language of the shop with that domain or company name; null when there is none.</summary>
        public string getCustomerLanguage(string name)
        {
            return Database.Query("SELECT l.LanguageCode FROM Customers c JOIN Languages l ON l.LanguageID = c.DefaultLanguageID " +
                "WHERE c.DomainName = @name COLLATE NOCASE OR c.CompanyName = @name COLLATE NOCASE", r => Database.Text(r, "LanguageCode"), ("@name", name)).FirstOrDefault();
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

        /// <summary>Whether another shop (not customerID) has that domain.</summary>
        public bool isDomainExist(string domain, int? customerID)
        {
            return Database.Scalar("SELECT COUNT(*) FROM Customers WHERE DomainName = @domain COLLATE NOCASE AND IsDeleted = 0 AND (@id IS NULL OR CustomerID <> @id)",
                ("@domain", domain), ("@id", customerID)) > 0;
        }

        /// <summary>
        /// The child shops of the parent; with dates or a user, only those where an order was placed in that time (by
        /// that user).
        /// </summary>
        public List<Customer> GetChildShops(int? parentCustomerID, DateTime? orderPlacedFromDate, DateTime? orderPlacedToDate, int? userID)
        {
            return Database.Query(CustomerColumns + "WHERE c.ParentCustomerID = @parent AND c.IsDeleted = 0 " +
                "AND ((@from IS NULL AND @to IS NULL AND @user IS NULL) OR EXISTS (SELECT 1 FROM Orders o WHERE o.CustomerID = c.CustomerID " +
                "AND (@from IS NULL OR o.OrderDate >= @from) AND (@to IS NULL OR o.OrderDate <= @to) AND (@user IS NULL OR o.UserID = @user))) ORDER BY c.CompanyName",
                Read, ("@parent", parentCustomerID), ("@from", Date(orderPlacedFromDate)), ("@to", Date(orderPlacedToDate)), ("@user", userID));
        }

        /// <summary>The published child shops of the shop (else of the user's shop) that are shown in its drop-down.</summary>
        public List<WebshopSideMenuModal> GetWebshopSideMenuDetails(int? customerID, int? userID)
        {
            return Database.Query("SELECT CustomerID, CompanyName, DomainName, ImageName, IsOpenBook FROM Customers " +
                "WHERE ParentCustomerID = coalesce(@customer, (SELECT CustomerID FROM Users WHERE UserID = @user)) AND IsDeleted = 0 AND isWebShopActive = 1 AND IsWebshopDropdown = 1 " +
                "ORDER BY CompanyName",
                r => new WebshopSideMenuModal
                {
                    CustomerID = Database.Int(r, "CustomerID").Value,
                    CompanyName = Database.Text(r, "CompanyName"),
                    DomainName = Database.Text(r, "DomainName"),
                    ImageName = Database.Text(r, "ImageName"),
                    IsOpenBook = Database.Int(r, "IsOpenBook") == 1
                }, ("@customer", customerID), ("@user", userID));
        }

        /// <summary>The bank account of the shop; null when there is no such shop.</summary>
        public BankDetails getBankDetails(int customerID)
        {
            Customer customer = getCustomer(customerID, null, false, false, null);
            return customer == null ? null : new BankDetails
            {
                CustomerID = customerID,
                CompanyName = customer.CompanyName,
                BankName = customer.BankName,
                AccountNumber = customer.AccountNumber,
                IbanNumber = customer.IbanNumber,
                IFSC = customer.IFSC,
                SwiftNumber = customer.SwiftNumber
            };
        }

        public DataTable GetAllSubscription()
        {
            return Database.Table("SELECT SubscriptionID, SubscriptionName, IsSMSEnabled, ValidityDays FROM Subscriptions ORDER BY SubscriptionID");
        }
        #endregion

        #region changing shops
        /// <summary>Adds the shop (its user guides but those to delete); its id.</summary>
        public int? createCustomer(Customer customer)
        {
            customer.UserGuides = customer.UserGuides?.Where(g => g.Action != ActionOptions.Delete).ToList();
            return (int)Database.Scalar("INSERT INTO Customers (" + string.Join(", ", Columns.Select(c => c.Name)) + ", RequireUsersApproval, IsOpenBook, isWebShopActive, Settings) " +
                "VALUES (" + string.Join(", ", Columns.Select(c => "@" + c.Name)) + ", @approval, @openBook, @active, @settings); SELECT last_insert_rowid()",
                Values(customer).ToArray());
        }

        /// <summary>Adds the shop of a new subscriber, on the first plan from today; its id.</summary>
        public int? CreateSubscriptionCustomer(Customer customer)
        {
            int? customerID = createCustomer(customer);
            new Users().UpgradeSubscription(customerID.Value, (int)Database.Scalar("SELECT min(SubscriptionID) FROM Subscriptions"));
            return customerID;
        }

        /// <summary>
        /// Saves the shop's details; its user guides are those it had, each replaced by the given one of its language,
        /// added to, or removed when the given one's Action is Delete. False when there is no such shop.
        /// </summary>
        public bool updateCustomer(Customer customer, int customerID)
        {
            Customer saved = getCustomer(customerID, null, true, false, null);
            if (saved == null)
            {
                return false;
            }
            List<UserGuide> guides = saved.UserGuides ?? new List<UserGuide>();
            foreach (UserGuide guide in customer.UserGuides ?? new List<UserGuide>())
            {
                guides.RemoveAll(g => g.LanguageID == guide.LanguageID);
                if (guide.Action != ActionOptions.Delete)
                {
                    guides.Add(guide);
                }
            }
            customer.UserGuides = guides;
            return Database.Execute("UPDATE Customers SET " + string.Join(", ", Columns.Select(c => c.Name + " = @" + c.Name)) +
                ", RequireUsersApproval = @approval, IsOpenBook = @openBook, isWebShopActive = @active, Settings = @settings WHERE CustomerID = @id",
                Values(customer).Concat(new (string, object)[] { ("@id", customerID) }).ToArray()) > 0;
        }

        /// <summary>Marks the shop deleted.</summary>
        public bool deleteCustomer(int customerID)
        {
            return Database.Execute("UPDATE Customers SET IsDeleted = 1 WHERE CustomerID = @id", ("@id", customerID)) > 0;
        }

        /// <summary>Links the shop to the supplier (Delete: unlinks them); whether they are linked as asked.</summary>
        public bool updateCustomerSupplier(CustomerSupplier cs)
        {
            if (cs.Action == ActionOptions.Delete)
            {
                return Database.Execute("DELETE FROM CustomerSuppliers WHERE CustomerID = @customer AND SupplierID = @supplier", ("@customer", cs.CustomerID), ("@supplier", cs.SupplierID)) > 0;
            }
            return Database.Execute("INSERT OR IGNORE INTO CustomerSuppliers (CustomerID, SupplierID) SELECT CustomerID, @supplier FROM Customers WHERE CustomerID = @customer",
                ("@customer", cs.CustomerID), ("@supplier", cs.SupplierID)) > 0
                || Database.Scalar("SELECT COUNT(*) FROM CustomerSuppliers WHERE CustomerID = @customer AND SupplierID = @supplier", ("@customer", cs.CustomerID), ("@supplier", cs.SupplierID)) > 0;
        }

        public bool UpdateWebshopdropdownStatus(WebshopDropdownStatus status)
        {
            return Database.Execute("UPDATE Customers SET IsWebshopDropdown = @on WHERE CustomerID = @id", ("@on", status.IsWebshopDropdown), ("@id", status.CustomerID)) > 0;
        }

        public bool UpdateOpenbookStatus(OpenbookStatus status)
        {
            return Database.Execute("UPDATE Customers SET IsOpenBook = @on WHERE CustomerID = @id", ("@on", status.IsOpenBook), ("@id", status.CustomerID)) > 0;
        }

        public bool UpdateWebshopStatus(WebshopStatus status)
        {
            return Database.Execute("UPDATE Customers SET isWebShopActive = @on WHERE CustomerID = @id", ("@on", status.isWebShopActive), ("@id", status.CustomerID)) > 0;
        }

        /// <summary>Puts the shop with that domain under maintenance (status "true" or "1") or out of it; false when there
        /// is no such shop.</summary>
        public bool MaintenanceScreen(string domainName, string status)
        {
            bool on = string.Equals(status, "true", StringComparison.OrdinalIgnoreCase) || status == "1";
            return Database.Execute("UPDATE Customers SET IsMaintenance = @on WHERE DomainName = @domain COLLATE NOCASE", ("@on", on), ("@domain", domainName)) > 0;
        }

        /// <summary>Whether the shop with that domain is under maintenance.</summary>
        public bool MaintenanceScreenStatus(string domainName)
        {
            return Database.Scalar("SELECT max(IsMaintenance) FROM Customers WHERE DomainName = @domain COLLATE NOCASE", ("@domain", domainName)) == 1;
        }
        #endregion

        #region reward points
        /// <summary>
        /// Credits the user the reward points for the campaign: 2 when done, 1 when the user got points for that campaign
        /// already, 0 when there is no such user.
        /// </summary>
        public int CreditRewardPoints(AddRewards rewards)
        {
            if (Database.Scalar("SELECT COUNT(*) FROM Users WHERE UserID = @user AND IsDeleted = 0", ("@user", rewards.UserId)) == 0)
            {
                return 0;
            }
            if (rewards.CampaignId != null && Database.Scalar("SELECT COUNT(*) FROM CampaignUsers WHERE UserID = @user AND CampaignID = @campaign",
                ("@user", rewards.UserId), ("@campaign", rewards.CampaignId)) > 0)
            {
                return 1;
            }
            Database.Execute("INSERT INTO RewardPointsHistory (UserID, CampaignID, Points) VALUES (@user, @campaign, @points); " +
                "INSERT INTO CampaignUsers (CampaignID, UserID, RewardPoints) SELECT @campaign, @user, @points WHERE @campaign IS NOT NULL",
                ("@user", rewards.UserId), ("@campaign", rewards.CampaignId), ("@points", rewards.RewardPoints ?? 0));
            Database.Execute("UPDATE Users SET RewardPoints = coalesce(RewardPoints, 0) + @points WHERE UserID = @user", ("@points", rewards.RewardPoints ?? 0), ("@user", rewards.UserId));
            return 2;
        }

        /// <summary>The reward points credited to the users of the shop, newest first.</summary>
        public List<RewardPoints> GetRewaredCreditHistroy(int customerID)
        {
            return Database.Query("SELECT h.UserID, u.Name, u.Email, h.CampaignID, k.CampaignName, h.Points, h.CreatedDate FROM RewardPointsHistory h " +
                "JOIN Users u ON u.UserID = h.UserID LEFT JOIN Campaigns k ON k.CampaignID = h.CampaignID WHERE u.CustomerID = @customer AND h.Points > 0 " +
                "ORDER BY h.RewardID DESC",
                r => new RewardPoints
                {
                    UserID = Database.Int(r, "UserID").Value,
                    Name = Database.Text(r, "Name"),
                    Email = Database.Text(r, "Email"),
                    CampaignID = Database.Int(r, "CampaignID"),
                    CampaignName = Database.Text(r, "CampaignName"),
                    Points = Convert.ToDecimal(r["Points"]),
                    CreatedDate = r.GetDateTime(r.GetOrdinal("CreatedDate"))
                }, ("@customer", customerID));
        }

        /// <summary>For each user of the shop, the reward points credited, spent and left.</summary>
        public List<RewardUsage> UsedRewardHistory(int customerID)
        {
            return Database.Query("SELECT u.UserID, u.Name, coalesce(u.RewardPoints, 0) AS Balance, " +
                "coalesce((SELECT sum(Points) FROM RewardPointsHistory WHERE UserID = u.UserID AND Points > 0), 0) AS Total, " +
                "coalesce((SELECT -sum(Points) FROM RewardPointsHistory WHERE UserID = u.UserID AND Points < 0), 0) AS Used " +
                "FROM Users u WHERE u.CustomerID = @customer AND u.IsDeleted = 0 ORDER BY u.UserID",
                r => new RewardUsage
                {
                    UserID = Database.Int(r, "UserID").Value,
                    Name = Database.Text(r, "Name"),
                    TotalReward = Convert.ToDecimal(r["Total"]),
                    UsedReward = Convert.ToDecimal(r["Used"]),
                    BalanceReward = Convert.ToDecimal(r["Balance"])
                }, ("@customer", customerID));
        }

        /// <summary>A page of the reward points credited to and spent by the users of the shop, newest first.</summary>
        public DataTable RewardStatement(int customerID, int pageSize, int pageIndex)
        {
            return Database.Table("SELECT h.RewardID, h.UserID, u.Name, h.CampaignID, k.CampaignName, h.OrderID, h.Points, h.CreatedDate, COUNT(*) OVER () AS TotalItemsCount " +
                "FROM RewardPointsHistory h JOIN Users u ON u.UserID = h.UserID LEFT JOIN Campaigns k ON k.CampaignID = h.CampaignID " +
                "WHERE u.CustomerID = @customer ORDER BY h.RewardID DESC LIMIT @size OFFSET @skip",
                ("@customer", customerID), ("@size", pageSize), ("@skip", (pageIndex - 1) * pageSize));
        }

        /// <summary>The reward points that the users of the shop have.</summary>
        public DataTable GetRewardPoints(int customerID)
        {
            return Database.Table("SELECT UserID, Name, Email, RewardPoints FROM Users WHERE CustomerID = @customer AND IsDeleted = 0 ORDER BY UserID", ("@customer", customerID));
        }

        public DataTable GetCampaignMaster()
        {
            return Database.Table("SELECT CampaignID, CampaignName, CreatedBy FROM Campaigns ORDER BY CampaignID");
        }
        #endregion

        private static readonly (string Name, Func<Customer, object> Value)[] Columns =
        {
            ("CompanyName", c => c.CompanyName), ("Name", c => c.Name), ("ParentCustomerID", c => c.ParentCustomerID), ("DomainName", c => c.DomainName),
            ("DomainSuffix", c => c.DomainSuffix), ("ContactEmail", c => c.ContactEmail), ("ContactNumber", c => c.ContactNumber), ("SupportEmail", c => c.SupportEmail),
            ("ImageName", c => c.ImageName), ("LayoutColor", c => c.LayoutColor), ("SMSApiKey", c => c.SMSApiKey), ("DefaultLanguageID", c => c.DefaultLanguageID),
            ("SupplierID", c => c.SupplierID)
        };

        /// <summary>The values of the columns, and the settings (without the password that a new shop's first user is
        /// given).</summary>
        private static List<(string, object)> Values(Customer customer)
        {
            string password = customer.Password;
            customer.Password = null;
            var values = Columns.Select(c => ("@" + c.Name, c.Value(customer))).Concat(new (string, object)[]
            {
                ("@approval", customer.RequireUsersApproval), ("@openBook", customer.IsOpenBook), ("@active", customer.isWebShopActive),
                ("@settings", JsonConvert.SerializeObject(customer))
            }).ToList();
            customer.Password = password;
            return values;
        }

        private static string Date(DateTime? date)
        {
            return date?.ToString("yyyy-MM-dd HH:mm:ss");
        }

        private static Customer Read(SqliteDataReader r)
        {
            string settings = Database.Text(r, "Settings");
            Customer customer = settings == null ? new Customer() : JsonConvert.DeserializeObject<Customer>(settings);
            customer.CustomerID = Database.Int(r, "CustomerID");
            customer.CompanyName = Database.Text(r, "CompanyName");
            customer.Name = Database.Text(r, "Name");
            customer.ParentCustomerID = Database.Int(r, "ParentCustomerID");
            customer.ParentCustomerContactEmail = Database.Text(r, "ParentContactEmail");
            customer.DomainName = Database.Text(r, "DomainName");
            customer.DomainSuffix = Database.Text(r, "DomainSuffix");
            customer.ContactEmail = Database.Text(r, "ContactEmail");
            customer.ContactNumber = Database.Text(r, "ContactNumber");
            customer.SupportEmail = Database.Text(r, "SupportEmail");
            customer.ImageName = Database.Text(r, "ImageName");
            customer.SMSApiKey = Database.Text(r, "SMSApiKey");
            customer.LayoutColor = Database.Text(r, "LayoutColor");
            customer.RequireUsersApproval = Database.Int(r, "RequireUsersApproval") == 1;
            customer.DefaultLanguageID = Database.Int(r, "DefaultLanguageID") ?? customer.DefaultLanguageID;
            customer.SupplierID = Database.Int(r, "SupplierID");
            customer.IsOpenBook = Database.Int(r, "IsOpenBook") == 1;
            customer.isWebShopActive = Database.Int(r, "isWebShopActive") == 1;
            customer.IsWebshopDropdown = Database.Int(r, "IsWebshopDropdown") == 1;
            customer.Password = null;
            customer.TotalItemsCount = Database.Int(r, "TotalItemsCount");
            return customer;
        }
    }
}
