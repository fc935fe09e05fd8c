/*
 * Tests the bulk-upload endpoints and the daily mailing endpoints of the web service. Each test
 * builds its spreadsheets in memory, posts them as a multipart form, and then checks database
 * rows, files on disk or sent mail through the shared fixture. Sheet writes a minimal xlsx
 * package, and Row supplies its fixed-width rows. Upload posts the file with extra form fields and
 * fails the test on any non-success status before parsing the JSON reply. Errors reads the per-row
 * creation errors out of that reply. The mailing tests upload nothing: they seed rows with SQL,
 * call a GET endpoint, and inspect the mailbox. Every test starts from a fresh member made by
 * site.NewMember.
 */
using System.IO.Compression;
using System.Security;
using System.Text.Json.Nodes;

namespace WebService.Tests;

/// <summary>Bulk uploads (users, greetings, products, voucher codes) from Excel files and a zip made here, and the
/// daily e-mails: to users not active, of order statuses, and the MIS report.</summary>
[Collection("web app")]
public class BulkCreationTests(WebServiceFixture site)
{
    /// <summary>An Excel workbook (xlsx) of one sheet with the rows given, every cell a text.</summary>
    private static byte[] Sheet(params string[][] rows)
    {
        // This stream must outlive the archive. With leaveOpen set to true, disposing the
        // ZipArchive at the end of the inner block writes the central directory into the stream
        // without closing it. Only after that does ToArray run. Reading the bytes inside the block
        // would give an archive with no directory.
        using var stream = new MemoryStream();
        using (var zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
        {
            // Each writer is disposed before the next entry is created. ZipArchive in Create mode
            // lets only one entry be open for writing at a time, so keeping writers open would
            // break the next CreateEntry call.
            void Add(string name, string xml)
            {
                using var writer = new StreamWriter(zip.CreateEntry(name).Open());
                writer.Write(xml);
            }
            // These are two namespace prefixes, reused by the content-type part and the
            // relationship parts below.
            const string package = "http://schemas.openxmlformats.org/package/2006/", office = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
            // The two defaults cover every .rels and .xml part, and the two overrides mark which
            // part is the workbook main part and which is the worksheet. A reader looks these up
            // to find the workbook.
            Add("[Content_Types].xml", $"<Types xmlns=\"{package}content-types\"><Default Extension=\"rels\" ContentType=\"application/vnd.openxmlformats-package.relationships+xml\"/>" +
                "<Default Extension=\"xml\" ContentType=\"application/xml\"/><Override PartName=\"/xl/workbook.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.sheet.main+xml\"/>" +
                "<Override PartName=\"/xl/worksheets/sheet1.xml\" ContentType=\"application/vnd.openxmlformats-officedocument.spreadsheetml.worksheet+xml\"/></Types>");
            // This is the package-level relationship to the workbook. The workbook's own
            // relationship part then points its rId1 at the sheet, and the r:id on the sheet
            // element must match that Id.
            Add("_rels/.rels", $"<Relationships xmlns=\"{package}relationships\"><Relationship Id=\"rId1\" Type=\"{office}/officeDocument\" Target=\"xl/workbook.xml\"/></Relationships>");
            Add("xl/workbook.xml", $"<workbook xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\" xmlns:r=\"{office}\"><sheets><sheet name=\"Sheet1\" sheetId=\"1\" r:id=\"rId1\"/></sheets></workbook>");
            Add("xl/_rels/workbook.xml.rels", $"<Relationships xmlns=\"{package}relationships\"><Relationship Id=\"rId1\" Type=\"{office}/worksheet\" Target=\"worksheets/sheet1.xml\"/></Relationships>");
            // Every value becomes an inline-string cell, so no shared-strings or styles part is
            // needed. Cells carry no r reference, so a reader places them by their order in the
            // row. SecurityElement.Escape turns characters such as & and < into entities, so "A &
            // B" still yields well-formed XML. Numbers given to Row arrive here already as text.
            Add("xl/worksheets/sheet1.xml", "<worksheet xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"><sheetData>" +
                string.Concat(rows.Select(row => "<row>" + string.Concat(row.Select(v => $"<c t=\"inlineStr\"><is><t>{SecurityElement.Escape(v)}</t></is></c>")) + "</row>")) +
                "</sheetData></worksheet>");
        }
        // This runs after the archive is disposed, so the returned bytes are a complete zip.
        return stream.ToArray();
    }

    /// <summary>A row of the width given, empty but for the cells given.</summary>
    private static string[] Row(int width, params (int Index, object Value)[] cells)
    {
        // Builds a row of width empty cells, then fills the listed indexes in order, so a later
        // tuple for the same index wins. For example, Row(34, (4, 75)) gives "75" at index 4 and
        // "" elsewhere. An index outside 0..width-1 throws IndexOutOfRangeException.
        var row = Enumerable.Repeat("", width).ToArray();
        foreach (var (index, value) in cells) row[index] = value.ToString()!;
        return row;
    }

    /// <summary>
    /// Plain fields go in first, then the file under the part name "file" with the given file name.
    /// The reply body is the assertion message, so a server error text shows up in the test
    /// failure. A successful reply that is not JSON makes JsonNode.Parse throw.
    /// </summary>
    private async Task<JsonNode?> Upload(string path, string fileName, byte[] file, params (string Name, object Value)[] fields)
    {
        using var form = new MultipartFormDataContent();
        foreach (var (name, value) in fields) form.Add(new StringContent(value.ToString()!), name);
        form.Add(new ByteArrayContent(file), "file", fileName);
        var response = await site.Http.PostAsync(WebServiceFixture.Api + path, form);
        var text = await response.Content.ReadAsStringAsync();
        Assert.True(response.IsSuccessStatusCode, text);
        return JsonNode.Parse(text);
    }

    /// <summary>
    /// Expects a creationError array of objects, each holding an Error string. A reply without that
    /// array throws instead of failing an assertion.
    /// </summary>
    private static string[] Errors(JsonNode? result) => result!["creationError"]!.AsArray().Select(e => (string)e!["Error"]!).ToArray();

    /// <summary>
    /// Inserts a campaign owned by the given customer and returns its SQLite row id, cast to long.
    /// </summary>
    private long NewCampaign(long customerID) =>
        (long)site.Sql("INSERT INTO Campaigns (CampaignName, CreatedBy) VALUES ($1, $2); SELECT last_insert_rowid()", "Campaign " + site.Tag, customerID)!;

    [Fact]
    public async Task UsersAreMadeFromASheetWithTheirCampaignPoints()
    {
        // The sheet has an empty first row, one full user and a row with only a first name. The
        // test expects exactly one error, from that last row, so the empty first row must produce
        // none.
        var shop = site.NewMember();
        var campaign = NewCampaign(shop.CustomerID);
        // The "N" format gives 32 hex digits without hyphens, which makes the e-mail unique for
        // each run.
        var email = $"v1.{Guid.NewGuid():N}@test.example";
        var user = Row(34, (0, "Vee"), (1, "One"), (2, email), (3, "5551001"), (4, 75), (5, "Co"), (18, "N"), (21, "Delivery street"));
        var result = await Upload("BulkCreation/BulkUserCreationV1", "users.xlsx", Sheet(Row(34), user, Row(34, (0, "NoMail"))),
            ("CustomerID", shop.CustomerID), ("DomainName", shop.Domain), ("CampaignId", campaign));
        Assert.Equal(["Email Number Should Not be Empty"], Errors(result));
        var id = site.Sql("SELECT UserID FROM Users WHERE UserName = $1 AND CustomerID = $2", email, shop.CustomerID);
        // Column 4 held 75, which must reach both the user's RewardPoints and a
        // RewardPointsHistory row tied to the campaign sent as CampaignId.
        Assert.Equal(75m, Convert.ToDecimal(site.Sql("SELECT RewardPoints FROM Users WHERE UserID = $1", id)));
        Assert.Equal(campaign, site.Sql("SELECT CampaignID FROM RewardPointsHistory WHERE UserID = $1 AND Points = 75", id));
    }

    [Fact]
    public async Task FirstVersionMakesTheUserWithTheFirstAndLastName()
    {
        var shop = site.NewMember();
        // The first version reads a different column layout: user name at 0, full name at 1,
        // password at 2, e-mail at 10 and points at 31. The single name cell must come back as
        // first name, a space, and last name.
        var row = Row(34, (0, "bulk" + site.Tag), (1, "Bulk Zero"), (2, "Secret123"), (5, "User"), (9, "5551000"), (10, "b0@test.example"), (31, 50));
        var result = await Upload("BulkCreation/BulkUserCreation", "users.xlsx", Sheet(Row(34), row), ("CustomerID", shop.CustomerID));
        Assert.Empty(Errors(result));
        Assert.Equal("Bulk Zero", site.Sql("SELECT FirstName || ' ' || LastName FROM Users WHERE UserName = $1 AND CustomerID = $2", "bulk" + site.Tag, shop.CustomerID));
    }

    [Fact]
    public async Task PeopleAreGreetedOnTheirDayWithPoints()
    {
        var shop = site.NewMember();
        var email = $"greta.{Guid.NewGuid():N}@test.example";
        var cc = $"cc.{Guid.NewGuid():N}@test.example";
        // The date is today's day and month in 1990, so the greeting run at 97 finds the occasion
        // due today. Column 7 holds the 30 points and column 6 the cc address.
        var person = Row(13, (1, "Greta Garbo"), (2, DateTime.Today.ToString("dd/MM/") + "1990"), (3, email), (4, "5551002"), (6, cc), (7, 30), (8, "GCo"), (12, "Birthday"));
        Assert.Empty(Errors(await Upload("BulkCreation/BulkUserCreationForGreetings", "people.xlsx", Sheet(Row(13), person),
            ("customerId", shop.CustomerID), ("CampaignId", NewCampaign(shop.CustomerID)))));
        // Only the first word of the name cell is expected as FirstName.
        Assert.Equal("Greta", site.Sql("SELECT FirstName FROM UserGreetings WHERE Email = $1", email));
        // This GET runs the greeting pass. The test then expects a user whose UserName is the
        // greeted e-mail, holding the 30 points.
        await site.Get("BulkCreation/BulkGreetingUserCreation");
        Assert.Equal(30m, Convert.ToDecimal(site.Sql("SELECT RewardPoints FROM Users WHERE UserName = $1", email)));
        // The mail is looked up by its Cc header, and it must show the greeted person in its To
        // line.
        Assert.Contains($"To: {email}", await site.Mail(cc, header: "Cc"));
    }

    [Fact]
    public async Task ProductsAreMadeFromAZipWithTheirImages()
    {
        var admin = site.NewMember(roleID: 2);
        // The sheet names the supplier (column 19) and the category (column 34) by text, so both
        // rows and the category's English name are seeded first for the upload to resolve them.
        var supplier = (long)site.Sql("INSERT INTO Suppliers (Name) VALUES ($1); SELECT last_insert_rowid()", "Supplies " + site.Tag)!;
        var category = (long)site.Sql("INSERT INTO Categories (CustomerID) VALUES ($1); SELECT last_insert_rowid()", admin.CustomerID)!;
        site.Sql("INSERT INTO Translations (ObjectType, ObjectID, LanguageCode, PropertyName, PropertyValue) VALUES ('Categories', $1, 'en', 'CategoryName', $2)", category, "Kitchen " + site.Tag);
        var manual = "MUG-" + site.Tag;
        // All 59 cells start as "1", then AddRange appends overrides that Row applies later, so
        // they win. For example, column 21 first gets "1" and then 50, which matches
        // MinimumProductionOrder = 50 at 120. Column 54 names the image, and that name must match
        // the zip entry written at 117.
        var cells = Enumerable.Range(0, 59).Select(i => (i, (object)"1")).ToList();
        cells.AddRange([(1, "Mug"), (7, "Porcelain"), (11, manual), (12, "no"), (19, "Supplies " + site.Tag), (27, "yes"), (34, "Kitchen " + site.Tag),
            (48, "15/03/2030"), (49, "15/03/2030"), (50, "15/03/2030"), (51, "15/03/2030"), (53, "15/03/2030"), (54, "mug.png"), (56, 250), (21, 50)]);
        using var zipped = new MemoryStream();
        using (var zip = new ZipArchive(zipped, ZipArchiveMode.Create, true))
        {
            // The workbook sits inside the zip next to its image. The image bytes are just the
            // text "image"; the test checks only that the file is stored.
            using (var sheet = zip.CreateEntry("products.xlsx").Open()) sheet.Write(Sheet(Row(59), Row(59, [.. cells])));
            using (var image = zip.CreateEntry("mug.png").Open()) image.Write("image"u8);
        }
        Assert.Empty(Errors(await Upload("BulkProduct", "products.zip", zipped.ToArray(), ("CustomerID", admin.CustomerID))));
        var id = site.Sql("SELECT ProductID FROM Products WHERE ProductIdManual = $1 AND Name = 'Mug' AND Material = 'Porcelain' AND SupplierID = $2 AND CreatedByUserID = $3 AND MinimumProductionOrder = 50",
            manual, supplier, admin.UserID);
        Assert.Equal(category, site.Sql("SELECT CategoryID FROM Product_Categories WHERE ProductID = $1", id));
        // The image is expected under ProductImages, in a folder for the supplier id and a
        // subfolder for the manual product id.
        Assert.True(File.Exists(Path.Combine(site.Root, $"001_WebService/src/WebService/App_Data/Files/ProductImages/{supplier}/{manual}/mug.png")));
    }

    [Fact]
    public async Task VoucherCodesOfAnOrderAreMailedToItsUser()
    {
        var user = site.NewMember();
        var order = (long)site.Sql("INSERT INTO Orders (CustomerID, UserID, PaymentTypeID) VALUES ($1, $2, 1); SELECT last_insert_rowid()", user.CustomerID, user.UserID)!;
        // The columns are name, value, card number, expiry date, PIN, terms URL and currency. The
        // mail to the order's user must quote the card number and PIN.
        var code = Row(7, (0, "Gift card"), (1, 500), (2, "GC-" + site.Tag), (3, "2030-12-31"), (4, "9876"), (5, "http://terms.test.example/"), (6, "INR"));
        Assert.Empty(Errors(await Upload("BulkCreation/BulkVoucherOrderProcess", "codes.xlsx", Sheet(Row(7), code), ("OrderID", order))));
        Assert.Contains($"card number GC-{site.Tag}, PIN 9876", await site.Mail(user.Email));
    }

    [Fact]
    public async Task UsersNotActiveAndTheirAdminAreToldOnce()
    {
        var user = site.NewMember();
        var admin = $"admin.{Guid.NewGuid():N}@test.example";
        // This admin shares the user's customer and has RoleID 2. The second mail, naming the
        // inactive user, must reach this admin.
        site.Sql("INSERT INTO Users (CustomerID, RoleID, UserName, Name, Email) VALUES ($1, 2, $2, 'Admin', $2)", user.CustomerID, admin);
        // Pushes the user's last activity 91 days back, one day past the 90 days named in the
        // expected mail subject.
        site.Sql("UPDATE Users SET LastActivityDate = datetime('now', '-91 days') WHERE UserID = $1", user.UserID);
        Assert.Equal("Mail sent to the Non-Active Customers", (string)(await site.Get("BulkCreation/BulkEmailForNonActive"))!);
        Assert.Contains("Subject: InActive for 90 days", await site.Mail(user.Email));
        Assert.Contains($"{user.UserName} has not logged in", await site.Mail(admin));
        // After the run, InactiveMailDate must be set on the user.
        Assert.NotNull(site.Sql("SELECT InactiveMailDate FROM Users WHERE UserID = $1", user.UserID));
    }

    [Fact]
    public async Task OrdersMoveOnAndTheirUsersAreTold()
    {
        var user = site.NewMember();
        // Makes an order holding a single item of a new product. The physical flag and waybill
        // number decide which status the order is moved to.
        long Order(string item, int physical, string? awb)
        {
            var id = (long)site.Sql("INSERT INTO Orders (CustomerID, UserID, PaymentTypeID) VALUES ($1, $2, 1); SELECT last_insert_rowid()", user.CustomerID, user.UserID)!;
            var product = site.Sql("INSERT INTO Products (Name, CustomerID) VALUES ($1, $2) RETURNING ProductID", item, user.CustomerID);
            site.Sql("INSERT INTO OrderItems (OrderID, ProductID, Quantity, UnitPrice, IsPhysical, AwbNo) VALUES ($1, $2, 1, 10, $3, $4)", id, product, physical, awb);
            return id;
        }
        var digital = Order("Gift card " + site.Tag, 0, null);
        // A voucher response is stored only for the digital order.
        site.Sql("INSERT INTO VoucherOrderResponses (OrderID, Response) VALUES ($1, 'issued')", digital);
        var goods = Order("Mug " + site.Tag, 1, "AWB" + site.Tag);
        Assert.Equal("Order Updated successfully", (string)(await site.Get("BulkCreation/UpdateOrderStatus"))!);
        // Results are read in the order of the input array: the digital order must become
        // Delivered, and the physical one with a waybill must become Shipped.
        Assert.Equal(["Delivered", "Shipped"], new[] { digital, goods }.Select(o => (string)site.Sql("SELECT DeliveryStatus FROM Orders WHERE OrderID = $1", o)!));
        await site.Get("BulkCreation/BulkEMailOrderStatus");
        await site.Mail(user.Email, containing: $"Your order of Gift card {site.Tag} was delivered");
        await site.Mail(user.Email, containing: $"shipped with waybill AWB{site.Tag}");
    }

    [Fact]
    public async Task MisReportIsMailedToTheShopAdminAsASheet()
    {
        var admin = site.NewMember(roleID: 2);
        var order = (long)site.Sql("INSERT INTO Orders (CustomerID, UserID, PaymentTypeID) VALUES ($1, $2, 1); SELECT last_insert_rowid()", admin.CustomerID, admin.UserID)!;
        // Two shirts at 250 each give the admin's shop an order to report on.
        site.Sql("INSERT INTO OrderItems (OrderID, ProductID, Quantity, UnitPrice) VALUES ($1, $2, 2, 250)", order, site.ShirtID);
        Assert.Equal("Success", (string)(await site.Get("BulkCreation/MisReportMailToAdmin"))!);
        // The consolidated report mail must name an attachment called after the customer id.
        Assert.Contains($"{admin.CustomerID}.xlsx", await site.Mail(admin.Email, containing: "Subject: Consolidated Report"));
    }

    [Fact]
    public async Task FileOfAnotherKindIsRefused()
    {
        var shop = site.NewMember();
        // A .txt file is refused in the reply body, not by status code: Upload has already
        // asserted an HTTP success.
        var result = await Upload("BulkCreation/BulkUserCreationV1", "users.txt", "not a sheet"u8.ToArray(), ("CustomerID", shop.CustomerID), ("DomainName", shop.Domain));
        Assert.Equal([false, "The file format is not supported."], new object[] { (bool)result!["IsSuccess"]!, (string)result["ErrorMessage"]! });
    }
}
