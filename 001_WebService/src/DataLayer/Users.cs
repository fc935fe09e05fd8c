using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading.Tasks;
using Microsoft.Data.Sqlite;
using Models;

namespace DataLayer
{
    /// <summary>
    /// The users of the shops: their logins, passwords, one-time passwords, tokens, delivery addresses and
    /// subscriptions. Passwords are kept as their SHA-256 (hex).
    /// </summary>
    public class Users
    {
        private const string UserColumns =
            "SELECT u.*, r.RoleCode, l.LanguageCode, c.DomainName, IFNULL(c.LayoutColor, '') AS CustomerTheme, c.ImageName AS CustomerImage, " +
            "c.Website AS CustomerWebsite, c.ContactEmail AS CustomerContactEmail, c.ContactNumber AS CustomerContactNumber, " +
            "d.DeliveryCompanyName, d.DeliveryAddress, d.DeliveryCity, d.DeliveryPostalCode, d.DeliveryCountry, d.DeliveryCountryID ";
        private const string UserTables =
            "FROM Users u LEFT JOIN Roles r ON r.RoleID = u.RoleID LEFT JOIN Languages l ON l.LanguageID = u.LanguageID " +
            "LEFT JOIN Customers c ON c.CustomerID = u.CustomerID " +
            "LEFT JOIN UsersDeliveryAddresses d ON d.UserID = u.UserID AND d.IsDefaultAddress = 1 ";
        private const string UserFilters =
            "WHERE (@deleted = 1 OR u.IsDeleted = 0) " +
            "AND (@customer = 0 OR u.CustomerID = @customer OR (@children = 1 AND c.ParentCustomerID = @customer)) " +
            "AND (@role = 0 OR u.RoleID = @role) AND (@roleCode IS NULL OR r.RoleCode = @roleCode COLLATE NOCASE) " +
            "AND (@username IS NULL OR instr(lower(u.UserName), lower(@username)) > 0) " +
            "AND (@name IS NULL OR instr(lower(u.Name), lower(@name)) > 0) " +
            "AND (@company IS NULL OR instr(lower(u.CompanyName), lower(@company)) > 0) " +
            "AND (@email IS NULL OR instr(lower(u.Email), lower(@email)) > 0) " +
            "AND (@country IS NULL OR u.Country = @country COLLATE NOCASE) " +
            "AND (@awaitingApproval = 0 OR u.IsRequireUsersApproved = 0) " +
            "AND (@distributor IS NULL OR u.DistributorUserID = @distributor) ";

        private static string Hash(string password)
        {
            return password == null ? null : BitConverter.ToString(SHA256.Create().ComputeHash(Encoding.UTF8.GetBytes(password))).Replace("-", "").ToLowerInvariant();
        }

        #region reading users
        /// <summary>The user (not deleted), with all its delivery addresses when asked; null when there is none, or
        /// when distributorUserID is given and is not the user's distributor.</summary>
        public User getUser(int id, bool returnAllDeliveryAddresses, int? distributorUserID)
        {
            User user = Database.Query(UserColumns + UserTables + "WHERE u.UserID = @id AND u.IsDeleted = 0 AND (@distributor IS NULL OR u.DistributorUserID = @distributor)",
                Read, ("@id", id), ("@distributor", distributorUserID)).FirstOrDefault();
            return WithAddresses(user, returnAllDeliveryAddresses);
        }

        /// <summary>The user whether deleted or not.</summary>
        public User getDeletedUser(int id, bool returnAllDeliveryAddresses, bool? isDeleted)
        {
            return WithAddresses(Database.Query(UserColumns + UserTables + "WHERE u.UserID = @id", Read, ("@id", id)).FirstOrDefault(), returnAllDeliveryAddresses);
        }

        /// <summary>
        /// A page of the users of the shop (every shop for 0; with its child shops' users when asked), filtered by
        /// role, by parts of user name, name, company and e-mail, by country, by distributor, and to those still
        /// waiting for approval when IsRequireUsersApproved is set.
        /// </summary>
        public List<User> getUsers(int pageSize, int pageIndex, bool includeDeleted, int customerID, int roleID, string username, string name, string companyName, string email, string country, string roleCode, bool IsRequireUsersApproved, int? distributorUserID, bool includChildShopUsers)
        {
            return Database.Query(UserColumns + ", COUNT(*) OVER () AS TotalItemsCount " + UserTables + UserFilters + "ORDER BY u.UserID LIMIT @size OFFSET @skip", Read,
                Filters(includeDeleted, customerID, roleID, username, name, companyName, email, country, roleCode, IsRequireUsersApproved, distributorUserID, includChildShopUsers)
                    .Concat(new (string, object)[] { ("@size", pageSize), ("@skip", (pageIndex - 1) * pageSize) }).ToArray());
        }

        /// <summary>All the users that getUsers gives a page of.</summary>
        public List<User> getUsersDownload(bool includeDeleted, int customerID, int roleID, string username, string name, string companyName, string email, string country, string roleCode, bool IsRequireUsersApproved, int? distributorUserID, bool includChildShopUsers)
        {
            return Database.Query(UserColumns + ", COUNT(*) OVER () AS TotalItemsCount " + UserTables + UserFilters + "ORDER BY u.UserID", Read,
                Filters(includeDeleted, customerID, roleID, username, name, companyName, email, country, roleCode, IsRequireUsersApproved, distributorUserID, includChildShopUsers));
        }

        /// <summary>A page of the newest users of the shop (every shop when null), for the dashboard's widget.</summary>
        public List<User> GetUsersWidgetData(int pageSize, int pageIndex, int? customerID, bool includChildShopUsers, bool showDeletedUsers)
        {
            return Database.Query(UserColumns + ", COUNT(*) OVER () AS TotalItemsCount " + UserTables + UserFilters + "ORDER BY u.CreatedDate DESC, u.UserID DESC LIMIT @size OFFSET @skip", Read,
                Filters(showDeletedUsers, customerID ?? 0, 0, null, null, null, null, null, null, false, null, includChildShopUsers)
                    .Concat(new (string, object)[] { ("@size", pageSize), ("@skip", (pageIndex - 1) * pageSize) }).ToArray());
        }

        public List<User> getUsersInRole(string roleName)
        {
            return Database.Query(UserColumns + UserTables + "WHERE u.IsDeleted = 0 AND (r.RoleName = @role COLLATE NOCASE OR r.RoleCode = @role COLLATE NOCASE) ORDER BY u.UserID", Read, ("@role", roleName));
        }

        /// <summary>The shop's users whose name or user name holds name.</summary>
        public List<SearchUsers> getSearchUsers(string name, int customerID)
        {
            return Database.Query("SELECT UserID, UserName, Name, Email FROM Users WHERE IsDeleted = 0 AND CustomerID = @customer " +
                "AND (instr(lower(Name), lower(@name)) > 0 OR instr(lower(UserName), lower(@name)) > 0) ORDER BY Name",
                r => new SearchUsers { UserID = Database.Int(r, "UserID").Value, UserName = Database.Text(r, "UserName"), Name = Database.Text(r, "Name"), Email = Database.Text(r, "Email") },
                ("@name", name), ("@customer", customerID));
        }

        /// <summary>Whether another user (not userID) of the shop has that user name.</summary>
        public bool UsernameExist(string username, int customerID, int userID)
        {
            return Database.Scalar("SELECT COUNT(*) FROM Users WHERE UserName = @name COLLATE NOCASE AND CustomerID = @customer AND UserID <> @id AND IsDeleted = 0",
                ("@name", username), ("@customer", customerID), ("@id", userID)) > 0;
        }

        public string GetRoleCode(string username)
        {
            return Database.Query("SELECT r.RoleCode FROM Users u JOIN Roles r ON r.RoleID = u.RoleID WHERE u.UserName = @name COLLATE NOCASE AND u.IsDeleted = 0",
                r => Database.Text(r, "RoleCode"), ("@name", username)).FirstOrDefault();
        }

        public bool checkRoleExist(int userid, string RoleCode)
        {
            return Database.Scalar("SELECT COUNT(*) FROM Users u JOIN Roles r ON r.RoleID = u.RoleID WHERE u.UserID = @id AND r.RoleCode = @role COLLATE NOCASE",
                ("@id", userid), ("@role", RoleCode)) > 0;
        }

        /// <summary>
        /// The id of the user (0 when none) with that user name and password, or with that one-time password when
        /// login is set (which it then uses up), in the shop given by its id or its domain when they are given.
        /// </summary>
        public int loginUser(string username, string password, int? customerID, string RoleCode, string domain, bool login = false)
        {
            int userID = (int)Database.Scalar("SELECT u.UserID FROM Users u LEFT JOIN Customers c ON c.CustomerID = u.CustomerID " +
                "WHERE u.UserName = @name COLLATE NOCASE AND u.IsDeleted = 0 AND (@customer IS NULL OR u.CustomerID = @customer) " +
                "AND (@domain IS NULL OR c.DomainName = @domain COLLATE NOCASE) " +
                "AND CASE WHEN @login = 1 THEN u.OTP IS NOT NULL AND CAST(u.OTP AS TEXT) = @password ELSE u.Password = @hash END",
                ("@name", username), ("@customer", customerID), ("@domain", domain), ("@login", login), ("@password", password), ("@hash", Hash(password)));
            if (login && userID > 0)
            {
                Database.Execute("UPDATE Users SET OTP = NULL WHERE UserID = @id", ("@id", userID));
            }
            Database.Execute("UPDATE Users SET LastActivityDate = datetime('now') WHERE UserID = @id", ("@id", userID));
            return userID;
        }
        #endregion

        #region passwords
        /// <summary>"OK!" when the password has 8 characters or more, a letter and a digit, and does not hold the user
        /// name; else what it lacks.</summary>
        public static string checkPassword(string password, string username)
        {
            if (string.IsNullOrEmpty(password) || password.Length < 8)
                return "The password must have at least 8 characters.";
            if (!password.Any(char.IsLetter) || !password.Any(char.IsDigit))
                return "The password must have both letters and digits.";
            if (!string.IsNullOrEmpty(username) && password.IndexOf(username, StringComparison.OrdinalIgnoreCase) >= 0)
                return "The password must not hold the user name.";
            return "OK!";
        }

        /// <summary>Gives the shop's user a new password, made of the PasswordSerious characters, and returns the
        /// user with it (Password); a user without Email when there is no such user.</summary>
        public User forgotPassword(string username, int customerID)
        {
            User user = FindUser(username, customerID);
            if (user.Email != null)
            {
                string chars = System.Configuration.ConfigurationManager.AppSettings["PasswordSerious"];
                byte[] random = new byte[10];
                using (var generator = RandomNumberGenerator.Create())
                {
                    generator.GetBytes(random);
                }
                user.Password = new string(random.Select(b => chars[b % chars.Length]).ToArray());
                SetPassword(user.UserID, user.Password);
            }
            return user;
        }

        /// <summary>Sets the new password when autopass is the user's present password; returns the user, without
        /// Email when it is not.</summary>
        public User recoveryPassword(string username, string newpass, string autopass, int customerID)
        {
            User user = FindUser(username, customerID);
            if (user.Email != null && Database.Scalar("SELECT COUNT(*) FROM Users WHERE UserID = @id AND Password = @hash", ("@id", user.UserID), ("@hash", Hash(autopass))) > 0)
            {
                SetPassword(user.UserID, newpass);
                return user;
            }
            return new User();
        }

        /// <summary>Sets the password of the user of the shop whose company or domain name is customerName.</summary>
        public User ChangePassword(string userName, string password, string customerName)
        {
            int customerID = (int)Database.Scalar("SELECT CustomerID FROM Customers WHERE CompanyName = @name COLLATE NOCASE OR DomainName = @name COLLATE NOCASE", ("@name", customerName));
            User user = FindUser(userName, customerID);
            if (user.Email != null)
            {
                SetPassword(user.UserID, password);
            }
            return user;
        }

        /// <summary>Sets the user's password, when adminID is an administrator.</summary>
        public async Task<bool> PasswordUpdateByAdmin(string password, int? userID, int adminID)
        {
            bool isAdmin = Database.Scalar("SELECT COUNT(*) FROM Users u JOIN Roles r ON r.RoleID = u.RoleID WHERE u.UserID = @admin AND u.IsDeleted = 0 AND r.RoleCode IN ('admin', 'superadmin')", ("@admin", adminID)) > 0;
            return await Task.FromResult(isAdmin && SetPassword(userID.Value, password));
        }

        /// <summary>Replaces every password still kept as it was typed by its SHA-256.</summary>
        public bool updatePasswords()
        {
            var plain = Database.Query("SELECT UserID, Password FROM Users WHERE Password IS NOT NULL AND (length(Password) <> 64 OR Password GLOB '*[^0-9a-f]*')",
                r => (ID: Database.Int(r, "UserID").Value, Password: Database.Text(r, "Password")));
            foreach (var user in plain)
            {
                SetPassword(user.ID, user.Password);
            }
            return true;
        }

        private User FindUser(string username, int customerID)
        {
            return Database.Query("SELECT u.UserID, u.Name, u.Email, l.LanguageCode FROM Users u LEFT JOIN Languages l ON l.LanguageID = u.LanguageID " +
                "WHERE u.UserName = @name COLLATE NOCASE AND u.CustomerID = @customer AND u.IsDeleted = 0",
                r => new User { UserID = Database.Int(r, "UserID").Value, Name = Database.Text(r, "Name"), Email = Database.Text(r, "Email"), LanguageCode = Database.Text(r, "LanguageCode") ?? "en" },
                ("@name", username), ("@customer", customerID)).FirstOrDefault() ?? new User();
        }

        private static bool SetPassword(int userID, string password)
        {
            return Database.Execute("UPDATE Users SET Password = @hash WHERE UserID = @id", ("@hash", Hash(password)), ("@id", userID)) > 0;
        }
        #endregion

        #region one-time passwords and tokens
        /// <summary>The user (UserID, UserName, CustomerID) with that e-mail address or mobile number.</summary>
        public DataTable Recipientlogin(string email, string mobile)
        {
            return Database.Table("SELECT UserID, UserName, IFNULL(CustomerID, 0) AS CustomerID FROM Users WHERE IsDeleted = 0 AND ((@email <> '' AND Email = @email COLLATE NOCASE) OR (@mobile <> '' AND PhoneNumber = @mobile)) ORDER BY UserID LIMIT 1",
                ("@email", email ?? ""), ("@mobile", mobile ?? ""));
        }

        public bool UpdateRecipientEmailOTP(string mobile, string email, int otp, int userID)
        {
            return Database.Execute("UPDATE Users SET OTP = @otp WHERE UserID = @id", ("@otp", otp), ("@id", userID)) > 0;
        }

        /// <summary>Whether otp is the one-time password sent to the user; it is then used up.</summary>
        public bool ValidateOTPFullFillment(int userID, int otp)
        {
            return Database.Execute("UPDATE Users SET OTP = NULL WHERE UserID = @id AND OTP = @otp", ("@id", userID), ("@otp", otp)) > 0;
        }

        /// <summary>A new token for the shop's user whose password is given; "" when there is none.</summary>
        public string UpdateToken(userToken ut)
        {
            string token = Security.EncryptForAngular(DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + "-" + ut.UserName + "-" + ut.CustomerID);
            return Database.Execute("UPDATE Users SET Token = @token WHERE UserName = @name COLLATE NOCASE AND CustomerID = @customer AND Password = @hash AND IsDeleted = 0",
                ("@token", token), ("@name", ut.UserName), ("@customer", ut.CustomerID), ("@hash", Hash(ut.Password))) > 0 ? token : "";
        }
        #endregion

        #region changing users
        /// <summary>Adds the user (in the role named by RoleCode, else as a user; with its delivery address as its default
        /// one); its id, 0 when the shop has a user of that name already.</summary>
        public int? createUser(User user)
        {
            if (UsernameExist(user.UserName, user.CustomerID ?? 0, 0))
            {
                return 0;
            }
            int id = (int)Database.Scalar("INSERT INTO Users (CustomerID, UserName, Name, FirstName, LastName, Email, PhoneNumber, CompanyName, Address, City, PostalCode, Country, " +
                "CountryID, LanguageID, CurrencyID, UserType, PaymentByInvoice, PaymentByCard, RewardPoints, Token, IsRequireUsersApproved, IsDeleted, Password, RoleID) " +
                "VALUES (@customer, @username, @name, @first, @last, @email, @phone, @company, @address, @city, @postal, @country, @countryID, @language, @currency, @type, " +
                "@invoice, @card, @points, @token, @approved, @deleted, @hash, coalesce((SELECT RoleID FROM Roles WHERE RoleCode = @role COLLATE NOCASE), 4)); SELECT last_insert_rowid()",
                ("@customer", user.CustomerID), ("@username", user.UserName), ("@name", user.Name), ("@first", user.FirstName), ("@last", user.LastName), ("@email", user.Email),
                ("@phone", user.PhoneNumber), ("@company", user.CompanyName), ("@address", user.Address), ("@city", user.City), ("@postal", user.PostalCode), ("@country", user.Country),
                ("@countryID", user.CountryID), ("@language", user.LanguageID), ("@currency", user.CurrencyID), ("@type", user.UserType), ("@invoice", user.PaymentByInvoice),
                ("@card", user.PaymentByCard), ("@points", user.RewardPoints), ("@token", user.Token), ("@approved", user.IsRequireUsersApproved == true),
                ("@deleted", user.isDeleted == true), ("@hash", Hash(user.Password)), ("@role", user.RoleCode));
            SaveDeliveryAddress(id, user);
            return id;
        }

        /// <summary>
        /// Saves the user's details (its password too when one is given, its role when RoleCode is given); a delivery
        /// address that the user does not have yet becomes its default one. False when there is no such user.
        /// </summary>
        public bool updateUser(User user, int id)
        {
            int updated = Database.Execute("UPDATE Users SET CustomerID = coalesce(@customer, CustomerID), UserName = coalesce(@username, UserName), Name = @name, FirstName = @first, LastName = @last, " +
                "Email = @email, PhoneNumber = @phone, CompanyName = @company, Address = @address, City = @city, PostalCode = @postal, Country = @country, CountryID = @countryID, " +
                "LanguageID = coalesce(@language, LanguageID), CurrencyID = coalesce(@currency, CurrencyID), UserType = coalesce(@type, UserType), PaymentByInvoice = @invoice, " +
                "PaymentByCard = @card, IsRequireUsersApproved = coalesce(@approved, IsRequireUsersApproved), IsParentShop = coalesce(@parent, IsParentShop), " +
                "IsDeleted = coalesce(@deleted, IsDeleted), Password = coalesce(@hash, Password), RoleID = coalesce((SELECT RoleID FROM Roles WHERE RoleCode = @role COLLATE NOCASE), RoleID) " +
                "WHERE UserID = @id",
                ("@customer", user.CustomerID), ("@username", user.UserName), ("@name", user.Name), ("@first", user.FirstName), ("@last", user.LastName), ("@email", user.Email),
                ("@phone", user.PhoneNumber), ("@company", user.CompanyName), ("@address", user.Address), ("@city", user.City), ("@postal", user.PostalCode), ("@country", user.Country),
                ("@countryID", user.CountryID), ("@language", user.LanguageID), ("@currency", user.CurrencyID), ("@type", user.UserType), ("@invoice", user.PaymentByInvoice),
                ("@card", user.PaymentByCard), ("@approved", user.IsRequireUsersApproved), ("@parent", user.IsParentShop), ("@deleted", user.isDeleted),
                ("@hash", string.IsNullOrEmpty(user.Password) ? null : Hash(user.Password)), ("@role", user.RoleCode), ("@id", id));
            if (updated > 0)
            {
                SaveDeliveryAddress(id, user);
            }
            return updated > 0;
        }

        private static void SaveDeliveryAddress(int userID, User user)
        {
            if (string.IsNullOrEmpty(user.DeliveryAddress) || Database.Scalar("SELECT COUNT(*) FROM UsersDeliveryAddresses WHERE UserID = @id AND DeliveryAddress IS @address " +
                "AND DeliveryCity IS @city AND DeliveryPostalCode IS @postal AND DeliveryCountry IS @country AND DeliveryCompanyName IS @company",
                ("@id", userID), ("@address", user.DeliveryAddress), ("@city", user.DeliveryCity), ("@postal", user.DeliveryPostalCode), ("@country", user.DeliveryCountry),
                ("@company", user.DeliveryCompanyName)) > 0)
            {
                return;
            }
            Database.Execute("UPDATE UsersDeliveryAddresses SET IsDefaultAddress = 0 WHERE UserID = @id", ("@id", userID));
            Database.Execute("INSERT INTO UsersDeliveryAddresses (UserID, DeliveryCompanyName, DeliveryAddress, DeliveryCity, DeliveryPostalCode, DeliveryCountry, DeliveryCountryID, IsDefaultAddress) " +
                "VALUES (@id, @company, @address, @city, @postal, @country, @countryID, 1)",
                ("@id", userID), ("@company", user.DeliveryCompanyName), ("@address", user.DeliveryAddress), ("@city", user.DeliveryCity), ("@postal", user.DeliveryPostalCode),
                ("@country", user.DeliveryCountry), ("@countryID", user.DeliveryCountryID));
        }

        /// <summary>Sets one field, given as "Field=value" (Field one of the user's own text fields).</summary>
        public bool updateUserField(string field_value_pair, int id)
        {
            string[] fieldAndValue = field_value_pair.Split(new[] { '=' }, 2);
            string[] fields = { "Name", "FirstName", "LastName", "Email", "PhoneNumber", "CompanyName", "Address", "City", "PostalCode", "Country", "UserType" };
            string field = fields.FirstOrDefault(f => f.Equals(fieldAndValue[0], StringComparison.OrdinalIgnoreCase));
            if (field == null || fieldAndValue.Length < 2)
            {
                throw new Exception("Unknown field: " + field_value_pair);
            }
            return Database.Execute("UPDATE Users SET " + field + " = @value WHERE UserID = @id", ("@value", fieldAndValue[1]), ("@id", id)) > 0;
        }

        public bool updateUserLanguageAndCurrency(UserLanguageAndCurrency userLC, int user_id)
        {
            return Database.Execute("UPDATE Users SET LanguageID = @language, CurrencyID = @currency WHERE UserID = @id",
                ("@language", userLC.LanguageID), ("@currency", userLC.CurrencyID), ("@id", user_id)) > 0;
        }

        /// <summary>Makes the address the user's default one (or not); the id of its user, 0 when there is no such
        /// address.</summary>
        public int updateUserDeliveryAddressDefaultStatus(int usersDeliveryAddressID, bool isDefaultAddress)
        {
            int userID = (int)Database.Scalar("SELECT UserID FROM UsersDeliveryAddresses WHERE UsersDeliveryAddressID = @id", ("@id", usersDeliveryAddressID));
            if (isDefaultAddress)
            {
                Database.Execute("UPDATE UsersDeliveryAddresses SET IsDefaultAddress = 0 WHERE UserID = @user", ("@user", userID));
            }
            Database.Execute("UPDATE UsersDeliveryAddresses SET IsDefaultAddress = @default WHERE UsersDeliveryAddressID = @id", ("@default", isDefaultAddress), ("@id", usersDeliveryAddressID));
            return userID;
        }

        /// <summary>Removes the address; the id of its user, 0 when there is no such address.</summary>
        public int deleteUserDeliveryAddress(int usersDeliveryAddressID)
        {
            int userID = (int)Database.Scalar("SELECT UserID FROM UsersDeliveryAddresses WHERE UsersDeliveryAddressID = @id", ("@id", usersDeliveryAddressID));
            Database.Execute("DELETE FROM UsersDeliveryAddresses WHERE UsersDeliveryAddressID = @id", ("@id", usersDeliveryAddressID));
            return userID;
        }

        /// <summary>Marks the user deleted.</summary>
        public bool deleteUser(int id)
        {
            return Database.Execute("UPDATE Users SET IsDeleted = 1 WHERE UserID = @id", ("@id", id)) > 0;
        }

        /// <summary>Removes the user and its delivery addresses for good.</summary>
        public bool deleteUserPersonalData(int user_id)
        {
            Database.Execute("DELETE FROM UsersDeliveryAddresses WHERE UserID = @id", ("@id", user_id));
            Database.Execute("UPDATE UsersImport SET UserID = NULL WHERE UserID = @id", ("@id", user_id));
            return Database.Execute("DELETE FROM Users WHERE UserID = @id", ("@id", user_id)) > 0;
        }

        /// <summary>
        /// Makes users of the waiting rows of UsersImport (at most numOfUsers; with testData, numOfUsers made-up users
        /// instead) in the given shop, role, language and currency, and tells how many. With onlySendEmails it makes
        /// none, and gives the e-mail address and the welcome text of each imported user instead, as
        /// "address[separator2]text" joined by "[separator1]" ("" when there are none).
        /// </summary>
        public string importUsers(int defaultCustomerID, int defaultRoleID, int defaultLanguageID, int defaultCurrencyID, int numOfUsers, bool testData, bool onlySendEmails)
        {
            if (onlySendEmails)
            {
                return string.Join("[separator1]", Database.Query("SELECT i.Email, u.UserName, i.Password FROM UsersImport i JOIN Users u ON u.UserID = i.UserID ORDER BY i.UsersImportID",
                    r => Database.Text(r, "Email") + "[separator2]<p>Your web shop account has been created.</p><p>User name: " + Database.Text(r, "UserName") +
                        "</p><p>Password: " + Database.Text(r, "Password") + "</p>"));
            }
            if (testData)
            {
                long first = Database.Scalar("SELECT coalesce(max(UsersImportID), 0) + 1 FROM UsersImport");
                for (long n = first; n < first + numOfUsers; n++)
                {
                    Database.Execute("INSERT INTO UsersImport (Email, Name, CompanyName) VALUES (@email, @name, 'Test')", ("@email", "testuser" + n + "@test.example"), ("@name", "Test user " + n));
                }
            }
            var waiting = Database.Query("SELECT UsersImportID, Email, Name, CompanyName FROM UsersImport WHERE UserID IS NULL ORDER BY UsersImportID LIMIT @count",
                r => new { ID = Database.Int(r, "UsersImportID").Value, Email = Database.Text(r, "Email"), Name = Database.Text(r, "Name"), Company = Database.Text(r, "CompanyName") },
                ("@count", numOfUsers));
            int imported = 0;
            foreach (var row in waiting)
            {
                string password = Guid.NewGuid().ToString("N").Substring(0, 10);
                int? userID = createUser(new User { CustomerID = defaultCustomerID, UserName = row.Email, Email = row.Email, Name = row.Name, CompanyName = row.Company,
                    LanguageID = defaultLanguageID, CurrencyID = defaultCurrencyID, Password = password, IsRequireUsersApproved = true });
                if (userID > 0)
                {
                    Database.Execute("UPDATE Users SET RoleID = @role WHERE UserID = @id", ("@role", defaultRoleID), ("@id", userID));
                    Database.Execute("UPDATE UsersImport SET UserID = @user, Password = @password WHERE UsersImportID = @id", ("@user", userID), ("@password", password), ("@id", row.ID));
                    imported++;
                }
            }
            return imported + " users imported";
        }
        #endregion

        #region subscriptions, KYC, rewards, SMS and e-mails
        /// <summary>Whether the subscription of the user's shop still runs (or the shop has none that ends).</summary>
        public bool CheckSubScriptionValidity(int userid)
        {
            return Database.Scalar("SELECT COUNT(*) FROM Users u LEFT JOIN Customers c ON c.CustomerID = u.CustomerID " +
                "WHERE u.UserID = @id AND (c.SubscriptionEndDate IS NULL OR c.SubscriptionEndDate >= date('now'))", ("@id", userid)) > 0;
        }

        /// <summary>
        /// Whether the shop's plan allows it one more of the feature: "Create Campaign" (the campaigns it created) or
        /// "Billboard" (its billboard ads); a plan with no limit for it allows any number. isError tells that the check failed.
        /// </summary>
        public bool CustomerPlanValidation(int customerID, string feature, out bool isError)
        {
            isError = false;
            try
            {
                long limit = Database.Scalar("SELECT coalesce((SELECT l.MaxCount FROM Customers c JOIN SubscriptionLimits l ON l.SubscriptionID = c.SubscriptionID " +
                    "WHERE c.CustomerID = @customer AND l.Feature = @feature), -1)", ("@customer", customerID), ("@feature", feature));
                return limit < 0 || Database.Scalar(feature == "Billboard" ? "SELECT COUNT(*) FROM BillboardAds WHERE CustomerID = @customer"
                    : "SELECT COUNT(*) FROM Campaigns WHERE CreatedBy = @customer", ("@customer", customerID)) < limit;
            }
            catch (SqliteException)
            {
                isError = true;
                return true;
            }
        }

        /// <summary>The subscription of the shop, given by its id or by one of its users.</summary>
        public SubScriptionDetails GetSubScriptionDetails(int? userID, int? customerID)
        {
            return Database.Query("SELECT s.* FROM Customers c JOIN Subscriptions s ON s.SubscriptionID = c.SubscriptionID " +
                "WHERE c.CustomerID = coalesce(@customer, (SELECT CustomerID FROM Users WHERE UserID = @user))",
                r => new SubScriptionDetails { SubscriptionID = Database.Int(r, "SubscriptionID").Value, SubscriptionName = Database.Text(r, "SubscriptionName"), IsSMSEnabled = Database.Int(r, "IsSMSEnabled") == 1 },
                ("@customer", customerID), ("@user", userID)).FirstOrDefault() ?? new SubScriptionDetails();
        }

        /// <summary>The shop's subscription: its name, end date, whether it still runs and whether it sends SMS.</summary>
        public DataTable GetSubcriptionValidityDetails(int customerID)
        {
            return Database.Table("SELECT c.CustomerID, s.SubscriptionID, s.SubscriptionName, c.SubscriptionEndDate, s.IsSMSEnabled, " +
                "CASE WHEN c.SubscriptionEndDate IS NULL OR c.SubscriptionEndDate >= date('now') THEN 1 ELSE 0 END AS IsValid " +
                "FROM Customers c JOIN Subscriptions s ON s.SubscriptionID = c.SubscriptionID WHERE c.CustomerID = @customer", ("@customer", customerID));
        }

        /// <summary>Gives the shop the subscription, from today for its validity days.</summary>
        public string UpgradeSubscription(int customerID, int subscriptionID)
        {
            int updated = Database.Execute("UPDATE Customers SET SubscriptionID = @subscription, " +
                "SubscriptionEndDate = date('now', '+' || (SELECT ValidityDays FROM Subscriptions WHERE SubscriptionID = @subscription) || ' days') " +
                "WHERE CustomerID = @customer AND EXISTS (SELECT 1 FROM Subscriptions WHERE SubscriptionID = @subscription)",
                ("@subscription", subscriptionID), ("@customer", customerID));
            return updated > 0 ? "Success" : "No such customer or subscription";
        }

        public DataTable GetKYCStatus(int userID)
        {
            return Database.Table("SELECT KYCStatus, Email, PhoneNumber AS Mobile FROM Users WHERE UserID = @id", ("@id", userID));
        }

        /// <summary>What the reward e-mails say of the user: its name, its shop's name, the campaign's name and its reward balance.</summary>
        public GetUserRewards GetChildRewardDetails(int userId, int? campaignId, string templateName)
        {
            return Database.Query("SELECT u.Name, c.CompanyName, u.RewardPoints, (SELECT CampaignName FROM Campaigns WHERE CampaignID = @campaign) AS CampaignName " +
                "FROM Users u LEFT JOIN Customers c ON c.CustomerID = u.CustomerID WHERE u.UserID = @id",
                r => new GetUserRewards { Name = Database.Text(r, "Name"), CompanyName = Database.Text(r, "CompanyName"), CampaignName = Database.Text(r, "CampaignName"), BalanceRewards = Convert.ToDecimal(r["RewardPoints"] is DBNull ? 0 : r["RewardPoints"]) },
                ("@id", userId), ("@campaign", campaignId)).FirstOrDefault() ?? new GetUserRewards();
        }

        public async Task<string> ReadSMSTemplate(string languageCode, string templateName)
        {
            return await Task.FromResult(new SMSRepo().GetSMSTemplateContent(languageCode, templateName)?.TemplateContent);
        }

        /// <summary>The e-mails sent to the receiver (of that type when given), newest first.</summary>
        public DataTable GetEmailID(EmailTrackingReq request)
        {
            return Database.Table("SELECT EmailID, ReceiverEmail, Subject, EmailType, IsSuccess, CreatedDate, OpenedDate, OpenedByRole FROM Emails " +
                "WHERE ReceiverEmail = @receiver COLLATE NOCASE AND (@type IS NULL OR EmailType = @type) ORDER BY EmailID DESC",
                ("@receiver", request.ReceiverEmail), ("@type", request.EmailType));
        }

        /// <summary>Marks the e-mail opened (by one in that role); its receiver, "" when there is no such e-mail.</summary>
        public string EmailUpdate(int mailId, string roleName)
        {
            Database.Execute("UPDATE Emails SET OpenedDate = datetime('now'), OpenedByRole = @role WHERE EmailID = @id", ("@role", roleName), ("@id", mailId));
            return Database.Query("SELECT ReceiverEmail FROM Emails WHERE EmailID = @id", r => Database.Text(r, "ReceiverEmail"), ("@id", mailId)).FirstOrDefault() ?? "";
        }
        #endregion

        #region shops, smart-work users, greetings and the daily e-mails
        /// <summary>Whether a shop has that domain.</summary>
        public bool IsValidDomainName(string domainName)
        {
            return Database.Scalar("SELECT COUNT(*) FROM Customers WHERE DomainName = @name COLLATE NOCASE AND IsDeleted = 0", ("@name", domainName)) > 0;
        }

        /// <summary>Whether a shop has that company name.</summary>
        public bool IsValidCompanyName(string companyName)
        {
            return Database.Scalar("SELECT COUNT(*) FROM Customers WHERE CompanyName = @name COLLATE NOCASE AND IsDeleted = 0", ("@name", companyName)) > 0;
        }

        /// <summary>Whether the shop has no user of that name yet.</summary>
        public bool isUsernameCustomerPair(string userName, int? customerID)
        {
            return !UsernameExist(userName, customerID ?? 0, 0);
        }

        /// <summary>Gives the shop's user of that name the token; its id, 0 when there is none.</summary>
        public int UpdateSmartWorkToken(string userName, int customerID, string token)
        {
            Database.Execute("UPDATE Users SET Token = @token WHERE UserName = @name COLLATE NOCASE AND CustomerID = @customer AND IsDeleted = 0",
                ("@token", token), ("@name", userName), ("@customer", customerID));
            return VerifySmartWorkToken(token);
        }

        /// <summary>The id of the user whose token it is (a newer token replaces it); 0 when there is none.</summary>
        public int VerifySmartWorkToken(string token)
        {
            return (int)Database.Scalar("SELECT UserID FROM Users WHERE Token = @token AND IsDeleted = 0", ("@token", token));
        }

        /// <summary>The user of the shop; null when the shop has no such user.</summary>
        public User getUserAfterTokenVerified(int userID, int customerID, bool returnAllDeliveryAddresses)
        {
            User user = getUser(userID, returnAllDeliveryAddresses, null);
            return user != null && user.CustomerID == customerID ? user : null;
        }

        /// <summary>Adds a person to greet (on a birthday or another day of theirs) with reward points; its id.</summary>
        public int createUserGreetings(User user)
        {
            return (int)Database.Scalar("INSERT INTO UserGreetings (CustomerID, CampaignId, FirstName, LastName, Email, PhoneNumber, UserMailCCList, RewardPoints, CompanyName, " +
                "UserDOB, UserAnniversaryDate, UserCompanyCreationDate, UserCompanyJoiningDate, UserGreetingType) VALUES (@customer, @campaign, @first, @last, @email, @phone, @cc, " +
                "@points, @company, @dob, @anniversary, @creation, @joining, @type); SELECT last_insert_rowid()",
                ("@customer", user.CustomerID), ("@campaign", user.CampaignId), ("@first", user.FirstName), ("@last", user.LastName), ("@email", user.Email),
                ("@phone", user.PhoneNumber), ("@cc", user.UserMailCCList), ("@points", user.RewardPoints), ("@company", user.CompanyName), ("@dob", Day(user.UserDOB)),
                ("@anniversary", Day(user.UserAnniversaryDate)), ("@creation", Day(user.UserCompanyCreationDate)), ("@joining", Day(user.UserCompanyJoiningDate)),
                ("@type", user.UserGreetingType));
        }

        /// <summary>The people to greet today: one of whose days falls on today's day and month.</summary>
        public DataTable GetGreetingUserList()
        {
            return Database.Table("SELECT g.FirstName, g.LastName, g.Email, g.PhoneNumber, g.RewardPoints, g.CompanyName, g.CustomerID, g.CampaignId, c.DomainName, " +
                "g.UserMailCCList FROM UserGreetings g JOIN Customers c ON c.CustomerID = g.CustomerID WHERE strftime('%m-%d', 'now') IN " +
                "(substr(g.UserDOB, 6), substr(g.UserAnniversaryDate, 6), substr(g.UserCompanyCreationDate, 6), substr(g.UserCompanyJoiningDate, 6)) ORDER BY g.UserGreetingID");
        }

        /// <summary>
        /// The users (with the administrator of their shop) who have not been active for 90 days and have not been told
        /// so since; they are then marked told.
        /// </summary>
        public DataTable BulkEmailForNonActive()
        {
            DataTable users = Database.Table("SELECT u.UserName, u.Email, u.UserID AS UserId, coalesce(u.LastActivityDate, u.CreatedDate) AS LastActivityDate, u.CustomerID, " +
                "coalesce(a.AdminEmail, c.ContactEmail) AS AdminEmail, coalesce(a.AdminName, c.CompanyName) AS AdminName " +
                "FROM Users u JOIN Customers c ON c.CustomerID = u.CustomerID LEFT JOIN ShopAdmins a ON a.CustomerID = u.CustomerID " +
                "WHERE u.IsDeleted = 0 AND u.Email IS NOT NULL AND coalesce(u.LastActivityDate, u.CreatedDate) < datetime('now', '-90 days') " +
                "AND (u.InactiveMailDate IS NULL OR u.InactiveMailDate < coalesce(u.LastActivityDate, u.CreatedDate)) ORDER BY u.UserID");
            foreach (DataRow user in users.Rows)
            {
                Database.Execute("UPDATE Users SET InactiveMailDate = datetime('now') WHERE UserID = @id", ("@id", user["UserId"]));
            }
            return users;
        }

        /// <summary>
        /// Moves on the orders: a digital order whose vouchers the provider has answered for is delivered, an order whose
        /// goods all have a waybill is shipped. The orders moved (OrderID, Status).
        /// </summary>
        public DataTable UpdateOrderStatus()
        {
            DataTable orders = Database.Table("UPDATE Orders SET DeliveryStatus = 'Delivered', DeliveredDate = datetime('now') WHERE DeliveryStatus <> 'Delivered' AND OrderStatusID <> 2 " +
                "AND NOT EXISTS (SELECT 1 FROM OrderItems i WHERE i.OrderID = Orders.OrderID AND i.IsPhysical = 1) " +
                "AND EXISTS (SELECT 1 FROM VoucherOrderResponses v WHERE v.OrderID = Orders.OrderID) RETURNING OrderID, DeliveryStatus AS Status");
            orders.Merge(Database.Table("UPDATE Orders SET DeliveryStatus = 'Shipped' WHERE DeliveryStatus = 'Pending' AND OrderStatusID <> 2 " +
                "AND EXISTS (SELECT 1 FROM OrderItems i WHERE i.OrderID = Orders.OrderID AND i.IsPhysical = 1) " +
                "AND NOT EXISTS (SELECT 1 FROM OrderItems i WHERE i.OrderID = Orders.OrderID AND (i.IsPhysical = 0 OR coalesce(i.AwbNo, '') = '')) RETURNING OrderID, DeliveryStatus AS Status"));
            return orders;
        }

        /// <summary>
        /// The items whose users have not been told of them yet: digital items of delivered orders (first table) and
        /// goods with a waybill (second table); they are then marked told.
        /// </summary>
        public DataSet BulkEMailOrderStatus()
        {
            const string items = "SELECT i.OrderItemID, u.Name, u.Email, u.UserID AS UserId, p.Name AS ItemName, i.AwbNo, o.DeliveredDate FROM OrderItems i " +
                "JOIN Products p ON p.ProductID = i.ProductID JOIN Orders o ON o.OrderID = i.OrderID JOIN Users u ON u.UserID = o.UserID WHERE i.StatusMailDate IS NULL AND ";
            var result = new DataSet();
            result.Tables.Add(Database.Table(items + "i.IsPhysical = 0 AND o.DeliveryStatus = 'Delivered' ORDER BY i.OrderItemID"));
            result.Tables.Add(Database.Table(items + "i.IsPhysical = 1 AND coalesce(i.AwbNo, '') <> '' ORDER BY i.OrderItemID"));
            foreach (DataTable table in result.Tables)
            {
                foreach (DataRow item in table.Rows)
                {
                    Database.Execute("UPDATE OrderItems SET StatusMailDate = datetime('now') WHERE OrderItemID = @id", ("@id", item["OrderItemID"]));
                }
            }
            return result;
        }

        private static string Day(DateTime? date)
        {
            return date?.ToString("yyyy-MM-dd");
        }
        #endregion

        private static (string, object)[] Filters(bool includeDeleted, int customerID, int roleID, string username, string name, string companyName, string email, string country, string roleCode, bool awaitingApproval, int? distributorUserID, bool includChildShopUsers)
        {
            return new (string, object)[] { ("@deleted", includeDeleted), ("@customer", customerID), ("@children", includChildShopUsers), ("@role", roleID), ("@roleCode", roleCode),
                ("@username", username), ("@name", name), ("@company", companyName), ("@email", email), ("@country", country), ("@awaitingApproval", awaitingApproval), ("@distributor", distributorUserID) };
        }

        private static User WithAddresses(User user, bool returnAllDeliveryAddresses)
        {
            if (user != null && returnAllDeliveryAddresses)
            {
                user.DeliveryAddresses = Database.Query("SELECT * FROM UsersDeliveryAddresses WHERE UserID = @id ORDER BY UsersDeliveryAddressID",
                    r => new UserDeliveryAddress
                    {
                        UsersDeliveryAddressID = Database.Int(r, "UsersDeliveryAddressID").Value,
                        DeliveryCompanyName = Database.Text(r, "DeliveryCompanyName"),
                        DeliveryAddress = Database.Text(r, "DeliveryAddress"),
                        DeliveryCity = Database.Text(r, "DeliveryCity"),
                        DeliveryPostalCode = Database.Text(r, "DeliveryPostalCode"),
                        DeliveryCountry = Database.Text(r, "DeliveryCountry"),
                        DeliveryCountryID = Database.Int(r, "DeliveryCountryID"),
                        IsDefaultAddress = Database.Int(r, "IsDefaultAddress") == 1
                    }, ("@id", user.UserID));
            }
            return user;
        }

        private static User Read(SqliteDataReader r)
        {
            return new User
            {
                UserID = Database.Int(r, "UserID").Value,
                CustomerID = Database.Int(r, "CustomerID"),
                UserName = Database.Text(r, "UserName"),
                Name = Database.Text(r, "Name"),
                FirstName = Database.Text(r, "FirstName"),
                LastName = Database.Text(r, "LastName"),
                Email = Database.Text(r, "Email"),
                PhoneNumber = Database.Text(r, "PhoneNumber"),
                CompanyName = Database.Text(r, "CompanyName"),
                Address = Database.Text(r, "Address"),
                City = Database.Text(r, "City"),
                PostalCode = Database.Text(r, "PostalCode"),
                Country = Database.Text(r, "Country"),
                CountryID = Database.Int(r, "CountryID"),
                DeliveryCompanyName = Database.Text(r, "DeliveryCompanyName"),
                DeliveryAddress = Database.Text(r, "DeliveryAddress"),
                DeliveryCity = Database.Text(r, "DeliveryCity"),
                DeliveryPostalCode = Database.Text(r, "DeliveryPostalCode"),
                DeliveryCountry = Database.Text(r, "DeliveryCountry"),
                DeliveryCountryID = Database.Int(r, "DeliveryCountryID"),
                LanguageID = Database.Int(r, "LanguageID"),
                LanguageCode = Database.Text(r, "LanguageCode"),
                UserLanguageCode = Database.Text(r, "LanguageCode"),
                CurrencyID = Database.Int(r, "CurrencyID"),
                RoleCode = Database.Text(r, "RoleCode"),
                UserType = Database.Text(r, "UserType"),
                PaymentByInvoice = Database.Int(r, "PaymentByInvoice") == 1,
                PaymentByCard = Database.Int(r, "PaymentByCard") == 1,
                RewardPoints = r["RewardPoints"] is DBNull ? (decimal?)null : Convert.ToDecimal(r["RewardPoints"]),
                KYCStatus = Database.Int(r, "KYCStatus") == 1,
                Token = Database.Text(r, "Token"),
                isDeleted = Database.Int(r, "IsDeleted") == 1,
                IsRequireUsersApproved = Database.Int(r, "IsRequireUsersApproved") == 1,
                IsParentShop = Database.Int(r, "IsParentShop") == 1,
                DomainName = Database.Text(r, "DomainName"),
                CustomerTheme = Database.Text(r, "CustomerTheme"),
                CustomerImage = Database.Text(r, "CustomerImage"),
                CustomerWebsite = Database.Text(r, "CustomerWebsite"),
                ContactEmail = Database.Text(r, "CustomerContactEmail"),
                ContactNumber = Database.Text(r, "CustomerContactNumber"),
                TotalItemsCount = Enumerable.Range(0, r.FieldCount).Any(i => r.GetName(i) == "TotalItemsCount") ? Database.Int(r, "TotalItemsCount") : null
            };
        }
    }
}
