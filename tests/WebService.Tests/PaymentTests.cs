/*
 * Drives payments through a payment gateway reached over HTTP: the web service makes gateway
 * orders, and the tests themselves create payments against them and set their status. Each test
 * then calls a Payment endpoint and reads the PaymentInfo row kept for its order reference, or
 * asks the gateway for the order or payment status. Prices and top-up plans are written into the
 * database first, so the endpoints have amounts to charge. Amounts at the gateway are in paise,
 * while kept amounts are in rupees: 50000 paise is kept as 500.
 */
using System.Net;
using System.Net.Http.Json;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

namespace WebService.Tests;

/// <summary>
/// Payments through the Razorpay stand-in: orders are made by the web app (or here, as the gateway's API), payments
/// only by these tests, which stand for the customer at the checkout and alone mark a payment paid or failed.
/// </summary>
[Collection("web app")]
public class PaymentTests(WebServiceFixture site)
{
    /// <summary>
    /// Gateway routes used by the tests, including test-only ones under "_test" that create
    /// payments and set their status.
    /// </summary>
    private const string Gateway = "http://127.0.0.1:5090/razorpay/";
    /// <summary>
    /// Base address of the payment pages the service renders as HTML forms.
    /// </summary>
    private const string Pages = "http://127.0.0.1:8080/PelviLin/WebAPI/Form/Payment/";

    /// <summary>
    /// A new order reference: "P", the run's tag and six random digits.
    /// </summary>
    private string Reference() => $"P{site.Tag}{Random.Shared.Next(100_000, 999_999)}";

    /// <summary>
    /// Posts JSON to the gateway, sending an empty object when there is no body, and returns the
    /// parsed answer.
    /// </summary>
    private async Task<JsonNode> AtGateway(string path, object? body = null) =>
        (await (await site.Http.PostAsJsonAsync(Gateway + path, body ?? new { })).Content.ReadFromJsonAsync<JsonNode>())!;

    /// <summary>A payment of a new order of the amount (paise) at the gateway, marked as told (else left unpaid).</summary>
    private async Task<(string Order, string Payment)> Pay(long amount, string method, string? status, string? reference = null)
    {
        var order = (string)(await AtGateway("v1/orders", new { amount, currency = "INR" }))["id"]!;
        // The reference goes into the payment's notes. The webhook test reads it back from there.
        var payment = (string)(await AtGateway("_test/payments", new { order_id = order, method, notes = new Dictionary<string, string?> { ["ReferenceNumber"] = reference } }))["id"]!;
        // The status becomes part of the path, for example "authorized" or "failed". Null leaves
        // the payment unpaid.
        if (status != null) await AtGateway($"_test/payments/{payment}/{status}");
        return (order, payment);
    }

    private Task<JsonNode?> Post(string path) => site.Send(HttpMethod.Post, "Payment/" + path);

    /// <summary>
    /// Reads one column or SQL expression from the newest PaymentInfo row of the reference. Null
    /// when no row exists.
    /// </summary>
    private object? Kept(string reference, string column) =>
        site.Sql($"SELECT {column} FROM PaymentInfo WHERE OrderReference = $1 ORDER BY PaymentInfoID DESC", reference);

    /// <summary>
    /// Writes a priced order, with amount and promo discount, and returns its new reference.
    /// </summary>
    private string Priced(long amount, long discount)
    {
        var reference = Reference();
        site.Sql("INSERT INTO PaymentOrders (OrderReference, Amount, PromoDiscount) VALUES ($1, $2, $3)", reference, amount, discount);
        return reference;
    }

    [Fact]
    public async Task PaymentInfoIsKept()
    {
        var reference = Reference();
        site.Sql("INSERT OR IGNORE INTO PaymentInfo (PaymentInfoID) VALUES (40000)"); // ids past 32767 are kept as well
        Assert.True((bool)(await site.Send(HttpMethod.Post, "Payment/PaymentInfoInsert", new { OrderIdRewardKart = reference, Amt = 12.5, F_Code = "i" }))!["IsSuccess"]!);
        // The decimal amount is kept exactly.
        Assert.Equal(12.5, Kept(reference, "Amt"));
    }

    [Theory]
    [InlineData("GetShoppingCartbasedPrice", "750")]
    [InlineData("GetFeeAfterPromoCode", "700")]
    public async Task OrderIsPriced(string job, string amount)
    {
        // With a price of 750 and a discount of 50, the cart price stays 750 and the fee after the
        // promo is 700.
        Assert.Equal(amount, (string)(await site.Send(HttpMethod.Post, "Payment/" + job, new { OrderIdBralaLin = Priced(750, 50) }))!);
    }

    [Fact]
    public async Task ProductBasedAmountIsTheCartsPrice()
    {
        Assert.Equal("300", (string)(await Post($"GetProductIdbasedamount?OrderId={Priced(300, 20)}"))!);
    }

    [Fact]
    public async Task PaymentResponseIsEmpty()
    {
        // An unknown reference has no response, so IsSuccess is false.
        Assert.False((bool)(await site.Get($"Payment/GetPaymentResponse?ReferenceNumber={Reference()}"))!["IsSuccess"]!);
    }

    [Theory]
    [InlineData("card")]
    [InlineData("upi")]
    [InlineData("netbanking")]
    public async Task PostPaymentCapturesOnlyAPaidPayment(string method)
    {
        var reference = Reference();
        var (_, payment) = await Pay(50000, method, null);
        var post = $"RazorpayPostPayment?razorpay_paymentId={payment}&OrderId={reference}";
        // While the payment is unpaid, the post-payment call fails and the status stays "N".
        Assert.False((bool)(await Post(post))!["IsSuccess"]!);
        Assert.Equal("N", (string)(await site.Get($"Payment/VerifyPaymentStatus?ReferenceNumber={reference}"))!);
        // Authorising the payment lets the same call capture it and mark the reference "Y".
        await AtGateway($"_test/payments/{payment}/authorized");
        Assert.True((bool)(await Post(post))!["IsSuccess"]!);
        Assert.Equal("Y", (string)(await site.Get($"Payment/VerifyPaymentStatus?ReferenceNumber={reference}"))!);
        Assert.Equal("captured", (string)(await site.Http.GetFromJsonAsync<JsonNode>(Gateway + "v1/payments/" + payment))!["status"]!);
        // 50000 paise is kept as 500.
        Assert.Equal(500L, Kept(reference, "Amt"));
    }

    [Fact]
    public async Task FailedPaymentIsKept()
    {
        var reference = Reference();
        // A failed payment of 20050 paise is kept as 200.5 under F_Code "f", together with the
        // error code the gateway reports.
        var (_, payment) = await Pay(20050, "netbanking", "failed");
        Assert.True((bool)(await Post($"RazorpayFailedPayment?razorpay_paymentId={payment}&OrderId={reference}"))!["IsSuccess"]!);
        Assert.Equal("f BAD_REQUEST_ERROR", Kept(reference, "F_Code || ' ' || TransactionMessage"));
        Assert.Equal(200.5, Kept(reference, "Amt"));
    }

    [Fact]
    public async Task FailedPaymentByOrderIsKept()
    {
        var reference = Reference();
        var (order, _) = await Pay(20000, "card", null);
        Assert.True((bool)(await Post($"RazorpayFailedPaymentByOrderId?razorpay_OrderId={order}&OrderId={reference}"))!["IsSuccess"]!);
        // Looked up by gateway order: the row keeps that order ID and the order's "attempted"
        // status.
        Assert.Equal($"f {order} attempted", Kept(reference, "F_Code || ' ' || AtomTxnId || ' ' || AuthStatus"));
    }

    [Fact]
    public async Task FetchPagesThroughTheLastPayments()
    {
        var (_, payment) = await Pay(10000, "card", "authorized");
        // The fetched list wraps each payment's fields under Attributes.
        Assert.Contains((await site.Get("Payment/RazorPayFetchPayment"))!.AsArray(), p => (string?)p!["Attributes"]?["id"] == payment);
        // Reads the gateway's log of received requests and keeps the skip value of each
        // payment-list request. The last two show a first page at skip 0 and then a later page.
        var pages = JsonNode.Parse(await site.Http.GetStringAsync("http://127.0.0.1:5090/_sent/razorpay"))!.AsArray()
            .Where(s => (string?)s!["path"] == "/razorpay/v1/payments").Select(s => (int)s!["skip"]!).ToList();
        Assert.Equal(0, pages[^2]);
        Assert.True(pages[^1] > 0);
    }

    [Fact]
    public async Task WebhookCapturesAnAuthorizedPaymentThatItsSignatureVouchesFor()
    {
        async Task Notify(string reference, string payment, string secret)
        {
            // A payment.authorized event naming the payment and carrying the reference in its
            // notes.
            var body = JsonSerializer.Serialize(new { payload = new { payment = new { entity = new { id = payment, status = "authorized", notes = new { ReferenceNumber = reference } } } } });
            var request = new HttpRequestMessage(HttpMethod.Post, WebServiceFixture.Api + "Payment/RazorpayWebHookEvent")
            {
                Content = new StringContent(body, Encoding.UTF8, "application/json")
            };
            // The signature is the lowercase hex HMAC-SHA256 of the exact body bytes, keyed by the
            // given secret.
            request.Headers.Add("x-razorpay-signature", Convert.ToHexStringLower(HMACSHA256.HashData(Encoding.UTF8.GetBytes(secret), Encoding.UTF8.GetBytes(body))));
            // The webhook answers 204 whether or not the signature matches.
            Assert.Equal(HttpStatusCode.NoContent, (await site.Http.SendAsync(request)).StatusCode);
        }
        var (reference, forged) = (Reference(), Reference());
        var (order, payment) = await Pay(20000, "wallet", "authorized", reference);
        await Notify(forged, payment, "not the webhook secret");
        // With a wrong secret nothing is kept for the reference.
        Assert.Null(Kept(forged, "F_Code"));
        await Notify(reference, payment, "standin-webhook"); // the webhook secret of Web.config
        // A vouched event captures the payment and keeps F_Code "t" with the gateway order ID.
        Assert.Equal($"t {order} paytm", Kept(reference, "F_Code || ' ' || mmp_Transaction || ' ' || BankName"));
    }

    [Fact]
    public async Task SchedulerCapturesAndKeepsThePayment()
    {
        var reference = Reference();
        var (order, payment) = await Pay(10000, "card", "authorized");
        await Post($"RazorpayPostPaymentScheduller?razorpay_paymentId={payment}&OrderIdBralaLin={reference}");
        // 10000 paise is kept as 100, with the payment ID.
        Assert.Equal($"t {payment} 100", Kept(reference, "F_Code || ' ' || AtomTxnId || ' ' || Amt"));
        Assert.Equal("paid", (string)(await site.Http.GetFromJsonAsync<JsonNode>(Gateway + "v1/orders/" + order))!["status"]!);
    }

    /// <summary>
    /// Inserts a top-up plan at the given price and returns its new WalletID.
    /// </summary>
    private long NewPlan(int price) =>
        (long)site.Sql("INSERT INTO WalletTopUps (Name, Price) VALUES ($1, $2); SELECT last_insert_rowid()", $"Plan {site.Tag}", price)!;

    [Fact]
    public async Task TopUpPlansAreListed()
    {
        var plan = NewPlan(250);
        Assert.Equal(250, (int)(await site.Get("wallets"))!.AsArray().Single(w => (long)w!["WalletID"]! == plan)!["Price"]!);
    }

    [Fact]
    public async Task TopUpOrderIsMadeForThePlan()
    {
        var user = site.NewMember();
        // The plan's 40000 becomes the order amount, and the user's shop domain is returned with
        // it.
        var answer = (await site.Get($"wallets/top-up-order?walletID={NewPlan(40000)}&userID={user.UserID}"))!;
        Assert.Equal((40000m, user.Domain), ((decimal)answer["amount"]!, (string)answer["domainName"]!));
        // At the gateway the order holds 40000 × 100 = 4000000 paise.
        Assert.Equal(4000000, (int)(await site.Http.GetFromJsonAsync<JsonNode>(Gateway + "v1/orders/" + answer["id"]))!["amount"]!);
    }

    [Fact]
    public async Task TopUpOrderOfAnUnknownPlanFails()
    {
        // No plan has WalletID 0, so order creation fails with a 500 and its message.
        var response = await site.Http.GetAsync(WebServiceFixture.Api + "wallets/top-up-order?walletID=0&userID=0");
        Assert.Equal(HttpStatusCode.InternalServerError, response.StatusCode);
        Assert.Contains("An error occurred while creating top-up order.", await response.Content.ReadAsStringAsync());
    }

    /// <summary>The page's hidden field, and the gateway's order that it names.</summary>
    private async Task<(Func<string, string> Field, JsonNode Order)> Page(string page)
    {
        // Fetches the rendered page and reads a hidden input's value by its name with a regex. The
        // result is an empty string if the input is missing.
        var html = await site.Http.GetStringAsync(Pages + page);
        string Field(string name) => Regex.Match(html, $"name=\"{name}\" value=\"([^\"]*)\"").Groups[1].Value;
        // The order_id field names the gateway order, which is fetched so its amount can be
        // checked.
        return (Field, (await site.Http.GetFromJsonAsync<JsonNode>(Gateway + "v1/orders/" + Field("order_id")))!);
    }

    [Fact]
    public async Task PaymentRequestPageOrdersTheCartsPrice()
    {
        var reference = Priced(750, 0);
        var (field, order) = await Page($"PaymentRequest.aspx?OrderId={reference}&ApplicationSource=web");
        // A price of 750 appears as 75000 paise, both in the form and in the gateway order.
        Assert.Equal(("75000", 75000), (field("amount"), (int)order["amount"]!));
        Assert.StartsWith(reference, (string)order["receipt"]!);
        // Opening the page keeps a row with F_Code "i", the gateway order ID and 750.
        Assert.Equal($"i {field("order_id")} 750", Kept(reference, "F_Code || ' ' || mmp_Transaction || ' ' || Amt"));
    }

    [Fact]
    public async Task TopUpRequestPageOrdersThePlan()
    {
        var user = site.NewMember();
        // A plan of 400 gives a gateway order of 40000 paise.
        var (field, order) = await Page($"TopUpRequest.aspx?walletID={NewPlan(400)}&userID={user.UserID}&campaignID=1");
        Assert.Equal(40000, (int)order["amount"]!);
        // The callback address returns to the wallet page of the user's shop.
        Assert.Equal($"http://127.0.0.1:8080/wallet?shop={user.Domain}", field("callback_url"));
        // The initiating row is found by gateway order ID, since the top-up has no cart reference.
        Assert.Equal("i 400", site.Sql("SELECT F_Code || ' ' || Amt FROM PaymentInfo WHERE mmp_Transaction = $1", field("order_id")));
    }
}
