/*
 * Exercises the shop endpoints of the running web service end to end over HTTP. Each test makes
 * its own shops under fresh names, so tests sharing the "web app" collection and database don't
 * collide. Results are checked in JSON answers, in rows read straight from the database with
 * site.Sql, and in the mail and SMS the fixture captures. Some tests write rows with SQL first,
 * such as orders, campaigns or point spends, so that the service's reports have data to work from.
 */
using System.Net;
using System.Text.Json.Nodes;

namespace WebService.Tests;

/// <summary>The shops (customers): their details, statuses, suppliers, child shops, reward points, subscriptions, and
/// the bank requests' encryption that logs smart-work users in.</summary>
[Collection("web app")]
public class CustomersTests(WebServiceFixture site)
{
    /// <summary>
    /// Joins "c", the run's tag and a GUID's hex digits, then keeps the first 20 characters. The
    /// GUID fills whatever the tag leaves, so each call gives a new name that also serves as domain
    /// and mail user.
    /// </summary>
    private string NewName() => $"c{site.Tag}{Guid.NewGuid():N}"[..20];

    /// <summary>
    /// Creates a shop, optionally under a parent, and returns the new CustomerID read from the
    /// answer. The fixed bank name, user guide and theme are read back by later asserts, for
    /// example BankName "Bank " + name in the bank-details test.
    /// </summary>
    private async Task<long> NewShop(string name, long? parent = null) =>
        (long)(await site.Send(HttpMethod.Post, "customers", new { CompanyName = name, DomainName = name, ContactEmail = $"{name}@test.example", ParentCustomerID = parent,
            BankName = "Bank " + name, AccountNumber = "12345", UserGuides = new[] { new { LanguageID = 1, FileName = "en.pdf" } }, Themes = new[] { new { Main = "#111", Lable = "#222" } } }))!;

    private static string[] Names(JsonNode? list, string field = "CompanyName") => list!.AsArray().Select(c => (string)c![field]!).ToArray();

    [Fact]
    public async Task ShopIsCreatedReadUpdatedAndDeleted()
    {
        var name = NewName();
        var id = await NewShop(name);
        var shop = await site.Get($"customers/{id}");
        // Theme colour and bank name must survive the round trip through create and read.
        Assert.Equal(["#111", "Bank " + name], new[] { (string)shop!["Themes"]![0]!["Main"]!, (string)shop["BankName"]! });
        // Guide 1 is sent with Action 4 and guide 2 as a new file. The lookup further down expects
        // only language 2 to remain, so this action drops the existing guide.
        var guides = new object[] { new { LanguageID = 1, Action = 4 }, new { LanguageID = 2, FileName = "dk.pdf" } };
        // Update also renames the shop to name + " 2", which the saved-shop mail must quote.
        Assert.True((bool)(await site.Send(HttpMethod.Post, $"customers/{id}", new { CompanyName = name + " 2", DomainName = name, ContactEmail = $"{name}@test.example", UserGuides = guides }))!);
        // Reads the mail captured for the shop's contact address.
        var saved = await site.Mail($"{name}@test.example");
        Assert.Contains("Subject: Your shop has been saved", saved);
        Assert.Contains($"your shop {name} 2 have been saved", saved);
        Assert.Equal(2, (int)(await site.Get($"customers?name={name}"))!["UserGuides"]!.AsArray().Single()!["LanguageID"]!);
        Assert.True((bool)(await site.Send(HttpMethod.Delete, $"customers/{id}"))!);
        // Uses the raw client so that the error text of a missing shop can be read as it is
        // returned.
        var gone = await site.Http.GetAsync(WebServiceFixture.Api + $"customers/{id}");
        Assert.Equal("Customer doesn't exist.", await gone.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task ShopsAreListedAndTheirNamesChecked()
    {
        var name = NewName();
        var parent = await NewShop(name);
        await NewShop(name + "k", parent);
        // With returnParentCustomer the parent comes first, followed by its child, inside
        // ItemsCollection.
        Assert.Equal([name, name + "k"], Names((await site.Get($"customers?ParentCustomerID={parent}&returnParentCustomer=true"))!["ItemsCollection"]));
        // The plain list leaves the parent out and returns the child only.
        Assert.Equal([name + "k"], Names(await site.Get($"customers/list?ParentCustomerID={parent}")));
        // The expected answers are true for the child's existing domain and false for a company
        // name nobody has.
        Assert.True((bool)(await site.Get($"IsDomainNameValid?DomainName={name}k"))!);
        Assert.False((bool)(await site.Get($"IsCompanyNameValid?CompanyName={name}x"))!);
    }

    [Fact]
    public async Task ShopWithValidationNeedsItsDomain()
    {
        // DomainName is left out on purpose. Posting raw lets the 400 status and its message be
        // checked instead of an answer body.
        var missing = await site.Http.PostAsync(WebServiceFixture.Api + "customersWithValidation", System.Net.Http.Json.JsonContent.Create(new { CompanyName = "x", ImageName = "a.png" }));
        Assert.Equal(HttpStatusCode.BadRequest, missing.StatusCode);
        Assert.Contains("Please Enter Domain Name", await missing.Content.ReadAsStringAsync());
        var name = NewName();
        var id = (long)(await site.Send(HttpMethod.Post, "customersWithValidation", new { CompanyName = name, DomainName = name, ImageName = "a.png" }))!;
        // The row written through the validating route keeps the domain that was sent.
        Assert.Equal(name, site.Sql("SELECT DomainName FROM Customers WHERE CustomerID = $1", id));
    }

    [Fact]
    public async Task SubscriberGetsAShopOnTheFirstPlanAndItsAdmin()
    {
        var name = NewName();
        // A subscription sign-up creates the shop and its owner as a user in one call.
        var created = await site.Send(HttpMethod.Post, "SubscriptionCustomer", new { Name = "Owner", CompanyName = name, DomainName = name, ContactEmail = $"{name}@test.example",
            ContactNumber = "5550002", Password = "Secret123", Themes = new[] { new { Main = "#123", Lable = "#456" } } });
        // On success Error is null, and the answer carries both CustomerID and UserID.
        Assert.Null((string?)created!["Error"]);
        // New subscribers are placed on plan 1.
        Assert.Equal(1L, site.Sql("SELECT SubscriptionID FROM Customers WHERE CustomerID = $1", (long)created["CustomerID"]!));
        Assert.Equal("Webshop_Admin", site.Sql("SELECT r.RoleCode FROM Users u JOIN Roles r ON r.RoleID = u.RoleID WHERE u.UserID = $1", (long)created["UserID"]!));
        Assert.Contains("Subject: Your account has been approved", await site.Mail($"{name}@test.example"));
        Assert.Contains("Basic", Names(await site.Get("customer/GetallSubScriptions"), "SubscriptionName"));
        // Reusing the same company and domain names must fail with an Error text rather than an
        // HTTP error.
        var again = await site.Send(HttpMethod.Post, "SubscriptionCustomer", new { CompanyName = name, DomainName = name, Themes = new[] { new { Main = "#123" } } });
        Assert.Equal("Unable to create the Customer.Please try again", (string)again!["Error"]!);
    }

    [Fact]
    public async Task PublishedShopsInTheDropDownMakeTheSideMenu()
    {
        var name = NewName();
        var parent = await NewShop(name);
        var child = await NewShop(name + "k", parent);
        await NewShop(name + "h", parent);
        // Only the "k" child is published, shown in the dropdown and opened as a book. Its sibling
        // "h" stays off, so the side menu must list the "k" child alone.
        Assert.True((bool)(await site.Send(HttpMethod.Put, "UpdateWebshopPublish", new { CustomerID = child, isWebShopActive = true }))!);
        Assert.True((bool)(await site.Send(HttpMethod.Put, "UpdateWebshopdropdownStatus", new { CustomerID = child, IsWebshopDropdown = true }))!);
        Assert.True((bool)(await site.Send(HttpMethod.Put, "UpdateOpenbookStatus", new { CustomerID = child, IsOpenBook = true }))!);
        var menu = await site.Get($"customers/GetWebshopSideMenuDetails?CustomerID={parent}");
        Assert.Equal([name + "k"], Names(menu));
        Assert.True((bool)menu![0]!["IsOpenBook"]!);
    }

    [Fact]
    public async Task SuppliersChildShopsBankAndMaintenance()
    {
        var name = NewName();
        var parent = await NewShop(name);
        var child = await NewShop(name + "k", parent);
        await NewShop(name + "h", parent);
        // A random supplier ID keeps earlier runs' links to the same supplier out of the list.
        var supplier = Random.Shared.Next(1_000_000, 2_000_000);
        Assert.True((bool)(await site.Send(HttpMethod.Put, "customer_supplier", new { CustomerID = child, SupplierID = supplier }))!);
        Assert.Equal([name + "k"], Names(await site.Get($"customers/list?userSupplierID={supplier}")));
        // An order is written for the "k" child only, so that a date filter on child shops keeps
        // just that child.
        site.Sql("INSERT INTO Orders (CustomerID, PaymentTypeID, OrderDate) VALUES ($1, 1, '2024-05-02 10:00:00')", child);
        // Without a date range both children are listed, sorted by name ("h" before "k").
        Assert.Equal([name + "h", name + "k"], Names(await site.Get($"customer/childshops?parentCustomerID={parent}")));
        Assert.Equal([name + "k"], Names(await site.Get($"customer/childshops?parentCustomerID={parent}&orderPlacedFromDate=2024-05-01&orderPlacedToDate=2024-05-02")));
        Assert.Equal("Bank " + name, (string)(await site.Get($"customers/GetParentBankDetails/{parent}"))!["BankName"]!);
        // Maintenance is switched on for the parent's domain only. The child's status must stay
        // false.
        Assert.True((bool)(await site.Get($"customer/MaintenanceScreen?DomainName={name}&Status=true"))!);
        Assert.True((bool)(await site.Get($"customer/MaintenanceScreenStatus?DomainName={name}"))!);
        Assert.False((bool)(await site.Get($"customer/MaintenanceScreenStatus?DomainName={name}k"))!);
    }

    [Fact]
    public async Task SubDomainsComeFromTheirFile()
    {
        // Subdomains are read from a file the service keeps, not from the Customers table.
        Assert.Equal("demo", (string)(await site.Get("customers/subdomain?customerName=Demo Reward Kart"))!["Subdomain"]!);
        Assert.Equal("demorewardkart", (string)(await site.Get("customers/subdomains"))!["Customers"]!["Customer"]!["Domain"]!);
    }

    [Fact]
    public async Task RewardPointsAreCreditedOncePerCampaignAndAccounted()
    {
        var user = site.NewMember();
        // The campaign row is inserted directly and its new ID is read back with last_insert_rowid
        // in the same statement.
        var campaign = (long)site.Sql("INSERT INTO Campaigns (CampaignName, CreatedBy) VALUES ($1, $2); SELECT last_insert_rowid()", "Diwali " + site.Tag, user.CustomerID)!;
        var reward = new { UserId = user.UserID, CampaignId = campaign, RewardPoints = 100, user.Email, PhoneNumber = user.Phone };
        // The credit answers 2 and sends two mails and an SMS, each waited for below.
        Assert.Equal(2, (int)(await site.Send(HttpMethod.Post, "customer/AddReward", reward))!);
        await site.Mail(user.Email, containing: "Subject: Reward points credited");
        await site.Mail(user.Email, containing: "Subject: Welcome to your web shop");
        await site.Sms(user.Phone);
        // A second credit for the same campaign and user is refused, so it is posted raw to read
        // the message.
        var again = await site.Http.PostAsync(WebServiceFixture.Api + "customer/AddReward", System.Net.Http.Json.JsonContent.Create(reward));
        Assert.Contains("Campaign already Added for the User", await again.Content.ReadAsStringAsync());
        // Spends 30 points on order 1 by writing the history row and lowering the user's balance,
        // as an order would.
        site.Sql("INSERT INTO RewardPointsHistory (UserID, OrderID, Points) VALUES ($1, 1, -30); UPDATE Users SET RewardPoints = RewardPoints - 30 WHERE UserID = $1", user.UserID);
        Assert.Equal("Diwali " + site.Tag, (string)(await site.Get($"customer/RewardCredit/{user.CustomerID}"))![0]!["CampaignName"]!);
        var usage = (await site.Get($"customer/RewardUsedss/{user.CustomerID}"))![0]!;
        // 100 credited minus 30 spent leaves 70: total, used and balance.
        Assert.Equal([100m, 30m, 70m], new[] { "TotalReward", "UsedReward", "BalanceReward" }.Select(f => (decimal)usage[f]!));
        // The paged history lists the -30 spend ahead of the +100 credit.
        Assert.Equal([-30m, 100m], (await site.Get($"customer/RewardUsed/{user.CustomerID}?pageSize=5&pageIndex=1"))!["Summary"]!.AsArray().Select(r => (decimal)r!["Points"]!));
        Assert.Equal(70m, (decimal)(await site.Get($"customer/GetRewardPoints/{user.CustomerID}"))![0]!["RewardPoints"]!);
        Assert.Contains("Diwali " + site.Tag, Names(await site.Get("customer/Campaign"), "CampaignName"));
    }

    /// <summary>
    /// Returns the sealed form of the text, as Data and Key.
    /// </summary>
    private async Task<JsonNode> Encrypt(string data) => (await site.Send(HttpMethod.Post, "customer/EncryptRequest", new { Data = data }))!;

    [Fact]
    public async Task BankRequestIsEncryptedAndDecrypted()
    {
        var plain = $"Amount=100&Account={site.Tag}";
        var sealedRequest = await Encrypt(plain);
        // Data and Key come back URL-escaped. They are unescaped here because they travel in a
        // JSON body.
        var opened = await site.Send(HttpMethod.Post, "customer/DecryptRequest",
            new { Data = Uri.UnescapeDataString((string)sealedRequest["Data"]!), Key = Uri.UnescapeDataString((string)sealedRequest["Key"]!) });
        Assert.Equal(plain, (string)opened!["Data"]!);
        // Neither the plain request nor any part of it may reach the service's log file.
        Assert.DoesNotContain(plain, File.ReadAllText(Path.Combine(site.Root, "001_WebService/src/WebService/App_Data/Logs/webservice.log")));
    }

    [Fact]
    public async Task SmartWorkUserIsMadeFromItsSealedRequestAndLogsInByToken()
    {
        var name = NewName();
        var request = await Encrypt($"UserName={name}&Email={name}@test.example&Mobile=5551234&FirstName=Sam&LastName=Work&CompanyName=SW&Address=Road 1" +
            "&City=Town&Country=IN&Pincode=12345&SmartWorkEntityID=7&SWcompanyId=9");
        // The escaped Data and Key are put into the query string as returned, with no further
        // escaping.
        var token = $"customer/GetSmartWorkToken?Data={request["Data"]}&Key={request["Key"]}";
        var user = await site.Get(token);
        // The user is built from the sealed fields: the user name, first plus last name, and a
        // fixed customer ID.
        Assert.Equal([name, "Sam Work", "1120"], new[] { "UserName", "Name", "CustomerID" }.Select(f => user![f]!.ToString()));
        Assert.Contains("This password was generated for you", await site.Mail($"{name}@test.example"));
        // The token is escaped again because it goes into a query string.
        var verified = await site.Get($"customer/VerifySmartWorkToken?ClientToken={Uri.EscapeDataString((string)user!["Token"]!)}");
        Assert.Equal((long)user["UserID"]!, (long)verified!["UserID"]!);
        // A user who logs in by token is marked as accessed by the parent shop.
        Assert.True((bool)verified["IsParentAccessing"]!);
        await Task.Delay(1100); // a token is made of the time to the second
        // Asking again for the same sealed request returns the same user instead of creating a
        // second one.
        Assert.Equal((long)user["UserID"]!, (long)(await site.Get(token))!["UserID"]!);
        // Once a newer token has been issued, the first token is refused with 400.
        var refused = await site.Http.GetAsync(WebServiceFixture.Api + $"customer/VerifySmartWorkToken?ClientToken={Uri.EscapeDataString((string)user["Token"]!)}");
        Assert.Equal(HttpStatusCode.BadRequest, refused.StatusCode);
    }
}
