/*
 * Tests order placement from a shopping cart, authorization by payment type, and the summary,
 * detail, profit, fulfilment and report endpoints. Place seeds a fresh member with a default
 * delivery address, two products, a campaign with a budget of 100 and a two-line cart. It then
 * places the order and, unless told not to, authorizes it. Place returns the ids in a Placed
 * record along with the placement reply. Every expected total in the tests traces back to that one
 * cart.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace WebService.Tests;

/// <summary>
/// Orders placed from a user's shopping cart (a mug at 12 instead of its price 10, cost 6, 25% VAT, and three pens at
/// their price 2, cost 1, no VAT: 30 without VAT, 36 with it), authorized, sent to fulfilment, and the reports on them.
/// </summary>
[Collection("web app")]
public class OrdersTests(WebServiceFixture site)
{
    /// <summary>
    /// Holds the member, the order, campaign and budget ids, and the JSON reply from placing the
    /// order.
    /// </summary>
    private record Placed(Member User, long Order, long Campaign, long Budget, JsonNode Payment);

    private async Task<Placed> Place(int paymentTypeID = 3, bool authorize = true)
    {
        var user = site.NewMember();
        site.Sql("INSERT INTO UsersDeliveryAddresses (UserID, DeliveryCompanyName, DeliveryAddress, DeliveryCity, IsDefaultAddress) VALUES ($1, 'Depot', 'Road 1', 'Aarhus', 1)", user.UserID);
        // The mug has 10 in stock with an alert level of 8. Two mugs taken from 10 leave exactly
        // 8, which is the level the Stock Alarm mail at 354 is checked against.
        var mug = (long)site.Sql("INSERT INTO Products (ProductIdManual, Name, CustomerID, Price, CostPrice, VATPercentage, StockValue, StockBalanceAlert, MinimumProductionOrder) " +
            "VALUES ($1, 'Mug', $2, 10, 6, 25, 10, 8, 3) RETURNING ProductID", $"M-{user.UserName}", user.CustomerID)!;
        var pen = (long)site.Sql("INSERT INTO Products (ProductIdManual, Name, CustomerID, Price, CostPrice, StockValue, StockBalanceAlert) VALUES ($1, 'Pen', $2, 2, 1, 100, 5) RETURNING ProductID",
            $"P-{user.UserName}", user.CustomerID)!;
        var campaign = (long)site.Sql("INSERT INTO Campaigns (CreatedBy, CampaignName) VALUES ($1, $2) RETURNING CampaignID", user.CustomerID, $"Campaign {user.UserName}")!;
        var budget = (long)site.Sql("INSERT INTO UserBudgets (UserID, CampaignID, Budget, Balance) VALUES ($1, $2, 100, 100) RETURNING UserBudgetID", user.UserID, campaign)!;
        // The mugs carry a fixed unit price of 12. The pens carry NULL, so they are priced from
        // the product (2). Worked totals: 2×12 = 24, plus 25% VAT = 30; 3×2 = 6 with no VAT; 36 in
        // all.
        site.Sql("INSERT INTO ShoppingCartItems (UserID, ProductID, Quantity, UnitPrice) VALUES ($1, $2, 2, 12), ($1, $3, 3, NULL)", user.UserID, mug, pen);
        var payment = (await site.Send(HttpMethod.Post, "orders/placeorderfromshoppingcart", new { user.UserID, PaymentTypeID = paymentTypeID }))!;
        var order = (long)payment["OrderID"]!;
        // With payment type 3, authorizing with a last segment of 0 succeeds. OrderIsAuthorized
        // shows that the same call is refused for payment type 1.
        if (authorize) Assert.True((bool)(await site.Send(HttpMethod.Put, $"orders/{order}/0", new { }))!);
        return new Placed(user, order, campaign, budget, payment);
    }

    [Fact]
    public async Task OrderFromTheCartIsConfirmedByMail()
    {
        var placed = await Place(authorize: false);
        Assert.Equal(36m, (decimal)placed.Payment["AmountWithVAT"]!);
        Assert.Equal(0L, site.Sql("SELECT COUNT(*) FROM ShoppingCartItems WHERE UserID = $1", placed.User.UserID));
        var mail = await site.Mail(placed.User.Email);
        Assert.Contains($"Subject: Order confirmation {placed.Order}", mail);
        Assert.Contains($"{placed.Order}_ORDER_CONFIRMATION.html", mail);
    }

    [Fact]
    public async Task OrderIsAuthorizedWithItsPaymentType()
    {
        var placed = await Place(paymentTypeID: 1, authorize: false);
        // This time is passed to site.Mail as a lower bound for the two mails checked below.
        var since = DateTime.UtcNow;
        var refused = await site.Http.PutAsJsonAsync(WebServiceFixture.Api + $"orders/{placed.Order}/0", new { });
        Assert.Equal(HttpStatusCode.BadRequest, refused.StatusCode);
        Assert.Contains("change the payment type", await refused.Content.ReadAsStringAsync());
        Assert.True((bool)(await site.Send(HttpMethod.Put, $"orders/{placed.Order}/3", new { }))!);
        // The budget of 100 less the order total of 36 leaves 64.
        Assert.Equal(64L, site.Sql("SELECT Balance FROM UserBudgets WHERE UserBudgetID = $1", placed.Budget));
        Assert.Equal("PROFORMA_INVOICE", site.Sql("SELECT InvoiceType FROM Invoices WHERE OrderID = $1 ORDER BY InvoiceID DESC", placed.Order));
        Assert.Contains("Mug now costs 10.00; you paid 12.00.", await site.Mail(placed.User.Email, since));
        // The contact address is built from the member's domain without its first four characters.
        Assert.Contains("Subject: Stock Alarm", await site.Mail($"contact.{placed.User.Domain[4..]}@test.example", since));
    }

    [Fact]
    public async Task OrderSummaryListsTheShopsOrders()
    {
        var placed = await Place();
        var order = Assert.Single((await site.Get($"ordersummary?customerID={placed.User.CustomerID}"))!.AsArray())!;
        // Each value is read as a decimal and cast to long, so 36.00 compares as 36. Status 3 is
        // the one expected after authorization.
        Assert.Equal([placed.Order, 3L, 36L], new[] { "OrderID", "OrderStatusID", "OrderCurrentAmountWithVAT" }.Select(n => (long)(decimal)order[n]!));
    }

    [Fact]
    public async Task OrderDetailsListItsLines()
    {
        var placed = await Place();
        var lines = (await site.Get($"orderdetails?customerID={placed.User.CustomerID}&OrderID={placed.Order}"))!.AsArray();
        Assert.Equal(["Mug", "Pen"], lines.Select(l => (string)l!["ProductName"]!));
        // Mug line: 24 plus 25% VAT = 30. Pen line: 6.
        Assert.Equal([30m, 6m], lines.Select(l => (decimal)l!["AmountWithVAT"]!));
    }

    [Fact]
    public async Task ProfitAndExtraProfitOfTheShop()
    {
        var placed = await Place();
        var profit = (await site.Get($"ordersprofit?customerID={placed.User.CustomerID}&includeCostPrice=true"))!;
        // Amount 30 without VAT; cost 2×6 + 3×1 = 15; profit 30 − 15 = 15.
        Assert.Equal([30m, 15m, 15m], new[] { "TotalAmount", "TotalCostPrice", "TotalProfit" }.Select(n => (decimal)profit[n]!));
        Assert.Equal(2, profit["Orders"]![0]!["OrderItems"]!.AsArray().Count);
        // The extra profit is the mark-up over list price: 2 mugs × (12 − 10) = 4.
        Assert.Equal(4m, (decimal)(await site.Get($"wsaordersextraprofit_temp?customerID={placed.User.CustomerID}"))!["TotalProfit"]!);
    }

    [Fact]
    public async Task OrderSubmittedToFulfilmentIsWrittenAndTracked()
    {
        var placed = await Place();
        Assert.Equal("True", (string)(await site.Send(HttpMethod.Post, $"orders/OrderSubmitedToFulFillment?orderID={placed.Order}"))!);
        // The CSV is expected to hold a header and one line per order item, 3 lines in all. Its
        // second line starts with the order id, the campaign name and the user id.
        var csv = File.ReadAllLines(Path.Combine(site.Root, $"001_WebService/src/WebService/App_Data/Files/loyalityexcel\\{placed.Order}.csv"));
        Assert.StartsWith($"{placed.Order},Campaign {placed.User.UserName},{placed.User.UserID},", csv[1]);
        Assert.Equal(3, csv.Length);
        // The latest upload row for this file must name the campaign as its company.
        Assert.Equal($"Campaign {placed.User.UserName}", site.Sql("SELECT CompanyName FROM FulfilmentUploads WHERE FileName = $1 ORDER BY FulfilmentUploadID DESC", $"{placed.Order}.csv"));
    }

    [Theory]
    [InlineData("GetUserCampaignOrdersReport?CampaignID={campaign}", "ProductName", "Mug")]
    [InlineData("GetUserActivityReport?UserID={user}", "OrdersAmountWithVAT", "36")]
    [InlineData("GetUserCampaignReport?UserID={user}", "Used", "36")]
    [InlineData("GetBudgetReport?UserId={user}", "Balance", "64")]
    [InlineData("GetCampaignUsageReport?CampaignID={campaign}", "TotalSpent", "36")]
    [InlineData("GetUserManagementReport?CustomerId={customer}", "UserID", "{user}")]
    [InlineData("GetOrderFulfilmentReport?CustomerId={customer}&DeliveryStatus=Pending", "Quantity", "5")]
    [InlineData("GetActivityOrderDetails?OrderNo={order}", "ProductName", "Mug")]
    [InlineData("GetPaymentReport?UserId={user}&FromDate=01-01-2020", "Amount", "36")]
    public async Task ReportsOnTheOrders(string report, string column, string expected)
    {
        var placed = await Place();
        string Fill(string text) => text.Replace("{campaign}", $"{placed.Campaign}").Replace("{user}", $"{placed.User.UserID}")
            .Replace("{customer}", $"{placed.User.CustomerID}").Replace("{order}", $"{placed.Order}");
        var result = (await site.Get("reports/" + Fill(report)))!;
        Assert.True((bool)result["IsSuccess"]!);
        var value = result["UserReportDetails"]![0]![column]!;
        // Numbers are turned into double before ToString, so 36.00 is compared as "36".
        Assert.Equal(Fill(expected), value.GetValueKind() == JsonValueKind.Number ? ((double)value).ToString() : (string)value!);
    }

    [Fact]
    public async Task OrderDetailsWithoutTheShopAreRefused()
    {
        // Without customerID, the request must be refused with a 400 that names the missing field.
        var response = await site.Http.GetAsync(WebServiceFixture.Api + "orderdetails?OrderID=1");
        Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
        Assert.Contains("customerID field is required.", await response.Content.ReadAsStringAsync());
    }
}
