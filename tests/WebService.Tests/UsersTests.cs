/*
 * Drives the users endpoints against the running web app, most tests first making a shop and user
 * of their own with NewMember so that lists and lookups see only that data. Requests expected to
 * succeed go through site.Get or site.Send, which fail the test on any non-success status. Where
 * an error status is the expected answer, the test calls site.Http directly and checks the code
 * itself. Some outcomes are read straight from the database with site.Sql, and mail and SMS are
 * awaited from their sinks.
 */
using System.Net;
using System.Text.Json.Nodes;

namespace WebService.Tests;

[Collection("web app")]
public class UsersTests(WebServiceFixture site)
{
    private static long Id(JsonNode? user) => (long)user!["UserID"]!;

    [Fact]
    public async Task LoginByBodyAndByQuery()
    {
        var user = site.NewMember();
        // The body login carries the CustomerID, while the query-string form below names only user
        // name, password and role code.
        Assert.Equal(user.UserID, Id(await site.Login(user, "Secret123")));
        Assert.Equal(user.UserID, Id(await site.Get($"Users?username={user.UserName}&password=Secret123&RoleCode=user")));
    }

    [Fact]
    public async Task EmptyUserNameIsNotFound()
    {
        // Posted through Http rather than site.Send, since Send would fail the test on the
        // expected 404.
        var response = await site.Http.PostAsync(WebServiceFixture.Api + "users/login",
            System.Net.Http.Json.JsonContent.Create(new { UserName = "", Password = "Secret123", RoleCode = "user" }));
        Assert.Equal(HttpStatusCode.NotFound, response.StatusCode);
        Assert.Contains("User not found.", await response.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task OneTimePasswordIsMailedAndLogsInOnce()
    {
        var user = site.NewMember();
        // The call answers with the user's id under "UserId" and stores an OTP on the user's row,
        // which is read back next so that the mail and SMS can be matched against it.
        Assert.Equal(user.UserID, (long)(await site.Get($"Users/Recipientlogin?Email={user.Email}&Mobile={user.Phone}"))!["UserId"]!);
        var otp = (long)site.Sql("SELECT OTP FROM Users WHERE UserID = $1", user.UserID)!;
        Assert.Contains($"<b>{otp}</b>", await site.Mail(user.Email));
        // Domain[4..] drops the "shop" prefix, leaving the part NewMember also put in the company
        // name: domain "shopab12cd34ef" gives "Shop ab12cd34ef (shopab12cd34ef)".
        Assert.Equal($"Your one-time password for Shop {user.Domain[4..]} ({user.Domain}) is {otp}.", (string)(await site.Sms(user.Phone))["msg"]!);
        var login = $"Users?username={user.UserName}&password={otp}&RoleCode=user&Domain={user.Domain}&login=true";
        Assert.Equal(user.UserID, Id(await site.Get(login)));
        // The same OTP login now gives 404, so the password works once; Http is used because
        // site.Get would fail on that status.
        Assert.Equal(HttpStatusCode.NotFound, (await site.Http.GetAsync(WebServiceFixture.Api + login)).StatusCode);
    }

    [Fact]
    public async Task OneTimePasswordIsValidatedOnce()
    {
        var user = site.NewMember();
        await site.Get($"Users/Recipientlogin?Email={user.Email}&Mobile=");
        // Left as object, since it is only written into query strings.
        var otp = site.Sql("SELECT OTP FROM Users WHERE UserID = $1", user.UserID);
        // An OTP of 0 gives 400; the right OTP then gives true once and 400 when reused.
        Assert.Equal(HttpStatusCode.BadRequest, (await site.Http.GetAsync(WebServiceFixture.Api + $"Users/RecipientValidateOTP?UserID={user.UserID}&OTP=0")).StatusCode);
        Assert.True((bool)(await site.Get($"Users/RecipientValidateOTP?UserID={user.UserID}&OTP={otp}"))!);
        Assert.Equal(HttpStatusCode.BadRequest, (await site.Http.GetAsync(WebServiceFixture.Api + $"Users/RecipientValidateOTP?UserID={user.UserID}&OTP={otp}")).StatusCode);
    }

    [Fact]
    public async Task SmartWorkTokenCreatesTheUser()
    {
        var name = $"sw{site.Tag}";
        var token = (string)(await site.Send(HttpMethod.Get, "users/GetSwToken", new { UserName = name, Email = $"{name}@test.example", Country = "DK", AddressLine1 = "Road 1" }))!;
        // Joining Currencies lets the row match only when the created user got a CurrencyID that
        // exists in that table.
        Assert.Equal(name, site.Sql("SELECT UserName FROM Users u JOIN Currencies c ON c.CurrencyID = u.CurrencyID WHERE Token = $1 AND CustomerID = 1120", token));
    }

    [Fact]
    public async Task GetGivesTheUserWithItsShop()
    {
        var user = site.NewMember();
        var got = await site.Get($"users/{user.UserID}");
        // NewMember's default role 4 is expected to read back as role code "user".
        Assert.Equal([user.UserName, user.Domain, "user"], new[] { "UserName", "DomainName", "RoleCode" }.Select(n => (string)got![n]!));
    }

    [Fact]
    public async Task ListFiltersAndPages()
    {
        var user = site.NewMember();
        // A bare second user in the same shop gives the list two rows; with one row per page, page
        // 2 must hold the one inserted later.
        site.Sql("INSERT INTO Users (CustomerID, UserName) VALUES ($1, 'second')", user.CustomerID);
        var page = await site.Get($"users/list/{user.CustomerID}?pageSize=1&pageIndex=2");
        Assert.Equal(2, (int)page!["TotalItemsCount"]!);
        Assert.Equal("second", (string)Assert.Single(page["ItemsCollection"]!.AsArray())!["UserName"]!);
        Assert.Equal(user.UserID, Id(Assert.Single((await site.Get($"users/list/{user.CustomerID}?username={user.UserName}"))!["ItemsCollection"]!.AsArray())));
    }

    [Fact]
    public async Task DownloadGivesAllTheUsers()
    {
        var user = site.NewMember();
        site.Sql("INSERT INTO Users (CustomerID, UserName) VALUES ($1, 'second')", user.CustomerID);
        // The download ignores pageSize=1 and returns both rows.
        Assert.Equal(2, (await site.Get($"GetUsersDownload/list/{user.CustomerID}?pageSize=1"))!["ItemsCollection"]!.AsArray().Count);
    }

    [Fact]
    public async Task WidgetShowsTheNewestFirst()
    {
        var user = site.NewMember();
        var newer = site.Sql("INSERT INTO Users (CustomerID, UserName) VALUES ($1, 'newer'); SELECT last_insert_rowid()", user.CustomerID);
        var widget = await site.Get($"users/widget?customerID={user.CustomerID}");
        // Newest first: if the member is user 41 and the inserted row 42, the expected ids are
        // [42, 41].
        Assert.Equal([(long)newer!, user.UserID], widget!["ItemsCollection"]!.AsArray().Select(Id));
    }

    [Fact]
    public async Task UpdateKeepsDeliveryAddresses()
    {
        var user = site.NewMember();
        foreach (var address in new[] { "Main 1", "Side 2" })
            await site.Send(HttpMethod.Put, $"users/{user.UserID}", new { user.CustomerID, Name = "New name", user.Email, Country = "DK", DeliveryCountry = "DK", DeliveryAddress = address });
        var addresses = (await site.Get($"users/{user.UserID}?returnAllDeliveryAddresses=true"))!["DeliveryAddresses"]!.AsArray();
        Assert.Equal([false, true], addresses.Select(a => (bool)a!["IsDefaultAddress"]!));
        var first = (long)addresses[0]!["UsersDeliveryAddressID"]!;
        // Making the first address the default answers with the user, whose DeliveryAddress now
        // shows Main 1 and whose name kept the PUT's change.
        var updated = await site.Send(HttpMethod.Put, $"users/updateuserdeliveryaddressdefaultstatus/{first}/true");
        Assert.Equal(["New name", "Main 1"], new[] { "Name", "DeliveryAddress" }.Select(n => (string)updated![n]!));
        var left = (await site.Send(HttpMethod.Delete, $"users/deleteuserdeliveryaddress/{first}?returnAllDeliveryAddresses=true"))!["DeliveryAddresses"]!.AsArray();
        Assert.Equal("Side 2", (string)Assert.Single(left)!["DeliveryAddress"]!);
    }

    [Fact]
    public async Task OneFieldIsUpdated()
    {
        var user = site.NewMember();
        // The field and its value travel together as one path segment.
        Assert.True((bool)(await site.Send(HttpMethod.Put, $"users/{user.UserID}/City=Vejle"))!);
        Assert.Equal("Vejle", (string)(await site.Get($"users/{user.UserID}"))!["City"]!);
    }

    [Fact]
    public async Task LanguageAndCurrencyAreUpdated()
    {
        var user = site.NewMember();
        Assert.True((bool)(await site.Send(HttpMethod.Put, $"updateuserlanguageandcurrency/{user.UserID}", new { LanguageID = 2, CurrencyID = 7 }))!);
        var got = await site.Get($"users/{user.UserID}");
        Assert.Equal(("dk", 7), ((string)got!["LanguageCode"]!, (int)got["CurrencyID"]!));
    }

    [Fact]
    public async Task DeletedUserIsGone()
    {
        var user = site.NewMember();
        // The delete is soft: the row stays with IsDeleted set to 1, and getting the user
        // afterwards gives 500, read through Http since site.Get would fail on it.
        Assert.True((bool)(await site.Send(HttpMethod.Delete, $"Users?id={user.UserID}"))!);
        Assert.Equal(HttpStatusCode.InternalServerError, (await site.Http.GetAsync(WebServiceFixture.Api + $"users/{user.UserID}")).StatusCode);
        Assert.Equal(1L, site.Sql("SELECT IsDeleted FROM Users WHERE UserID = $1", user.UserID));
    }

    [Fact]
    public async Task PermanentlyDeletedUserIsRemoved()
    {
        var user = site.NewMember();
        // Unlike the delete by query, this removes the row, so the count is 0.
        Assert.True((bool)(await site.Send(HttpMethod.Delete, $"users/deleteuserpermanently/{user.UserID}"))!);
        Assert.Equal(0L, site.Sql("SELECT COUNT(*) FROM Users WHERE UserID = $1", user.UserID));
    }

    [Fact]
    public async Task UsersInARole()
    {
        var admin = site.NewMember(roleID: 3);
        // Contains rather than an exact list, since users from other tests may also be in role 3.
        Assert.Contains(admin.UserID, (await site.Get("Users?roleName=Distributor"))!.AsArray().Select(Id));
    }

    [Fact]
    public async Task SearchFindsByName()
    {
        var user = site.NewMember();
        // UserName[4..] drops the "user" prefix, leaving the random part NewMember also put into
        // Name; customerID keeps the match to this member.
        Assert.Equal(user.UserID, (long)Assert.Single((await site.Get($"Users?name={user.UserName[4..]}&customerID={user.CustomerID}"))!.AsArray())!["UserID"]!);
    }

    [Fact]
    public async Task UserNameTakenByAnother()
    {
        var user = site.NewMember();
        // The upper-cased name with userID 0 still counts as taken, so the check ignores case; for
        // the user's own id the same name is not taken.
        Assert.True((bool)(await site.Get($"Users?username={user.UserName.ToUpper()}&customerID={user.CustomerID}&userID=0"))!);
        Assert.False((bool)(await site.Get($"Users?username={user.UserName}&customerID={user.CustomerID}&userID={user.UserID}"))!);
    }

    [Fact]
    public async Task PlainPasswordsAreHashed()
    {
        var user = site.NewMember(plainPassword: true);
        // PATCH on Users rewrites the stored plain password as the lowercase hex SHA-256 that
        // UsersKit.Hash gives, and login still accepts Secret123 afterwards.
        Assert.True((bool)(await site.Send(HttpMethod.Patch, "Users"))!);
        Assert.Equal(UsersKit.Hash("Secret123"), site.Sql("SELECT Password FROM Users WHERE UserID = $1", user.UserID));
        Assert.Equal(user.UserID, Id(await site.Login(user, "Secret123")));
    }

    [Fact]
    public async Task TokenOnlyForTheRightPassword()
    {
        var user = site.NewMember();
        // The returned token must equal the one stored on the user's row; the wrong password is
        // posted through Http because a 400 is expected.
        var token = (string)(await site.Send(HttpMethod.Post, "users/Token", new { user.UserName, Password = "Secret123", user.CustomerID }))!;
        Assert.Equal(token, site.Sql("SELECT Token FROM Users WHERE UserID = $1", user.UserID));
        var wrong = await site.Http.PostAsync(WebServiceFixture.Api + "users/Token", System.Net.Http.Json.JsonContent.Create(new { user.UserName, Password = "wrong", user.CustomerID }));
        Assert.Equal(HttpStatusCode.BadRequest, wrong.StatusCode);
    }

    [Fact]
    public async Task ChangedPasswordLogsIn()
    {
        var user = site.NewMember();
        // ChangePassword finds the shop by its domain name, passed as CustomerName.
        await site.Send(HttpMethod.Post, "users/ChangePassword", new { user.UserName, Password = "Changed123", CustomerName = user.Domain });
        Assert.Equal(user.UserID, Id(await site.Login(user, "Changed123")));
    }

    [Fact]
    public async Task SubscriptionIsUpgraded()
    {
        var user = site.NewMember();
        Assert.Equal("Success", (string)(await site.Get($"Users/UpgradeSubscription?CustomerID={user.CustomerID}&SubscriptionID=1"))!);
        // Subscription 1 is expected to read back as Basic and valid, ending 30 days after today's
        // UTC date, compared as yyyy-MM-dd.
        var validity = Assert.Single((await site.Get($"Users/GetSubcriptionValidityDetails?CustomerID={user.CustomerID}"))!.AsArray());
        Assert.Equal(("Basic", 1), ((string)validity!["SubscriptionName"]!, (int)validity["IsValid"]!));
        Assert.Equal(DateTime.UtcNow.Date.AddDays(30).ToString("yyyy-MM-dd"), (string)validity["SubscriptionEndDate"]!);
    }

    [Fact]
    public async Task KycReminderGoesBySms()
    {
        var user = site.NewMember();
        await site.Get($"users/KYCStatus/{user.UserID}");
        Assert.Equal("Please complete your KYC verification with Tailspin.", (string)(await site.Sms(user.Phone))["msg"]!);
    }

    [Fact]
    public async Task ImportMakesUsersAndMailsTheFirst()
    {
        // One second back so that a mail file written in the same second as the start still passes
        // Mail's last-write filter.
        var since = DateTime.UtcNow.AddSeconds(-1);
        var email = $"import.{site.Tag}@test.example";
        var customer = site.NewMember().CustomerID;
        site.Sql("INSERT INTO UsersImport (Email, Name) VALUES ($1, 'Imported')", email);
        // The import turns the UsersImport row into a user whose user name is its email, in the
        // shop given as defaultCustomerID.
        Assert.EndsWith(" users imported", (string)(await site.Send(HttpMethod.Post, $"users/import/1000?defaultCustomerID={customer}"))!);
        Assert.Equal(customer, site.Sql("SELECT CustomerID FROM Users WHERE UserName = $1", email));
        // A second call with onlySendEmails=true sends the mails; the one awaited goes to the
        // fixed check address below, not to the imported email.
        Assert.EndsWith(" emails sent", (string)(await site.Send(HttpMethod.Post, "users/import/1?onlySendEmails=true"))!);
        Assert.Contains("Subject: WSA webshop user account created", await site.Mail("import-check@mail.example", since));
    }
}
