/*
 * Tests the courier routes of the web service: waybills for orders whose shipment rows are put
 * straight into the database, tracking by AWB number, and the location finder. Every outgoing
 * courier call is read back from a log served on a local HTTP endpoint, which holds the request
 * and the answer it got. The helper that reads that log is public and static so the billboard
 * tests can check their location-finder call the same way.
 */
using System.Text.Json.Nodes;

namespace WebService.Tests;

/// <summary>The courier (Blue Dart): waybills of orders whose shipment is in the database, tracking and the location finder,
/// each call read back from the courier's stand-in.</summary>
[Collection("web app")]
public class BlueDartTests(WebServiceFixture site)
{
    /// <summary>The call of that kind that the courier's stand-in got and that matches.</summary>
    public static async Task<JsonNode> Sent(WebServiceFixture site, string call, Func<JsonNode, bool> match) =>
        JsonNode.Parse(await site.Http.GetStringAsync("http://127.0.0.1:5090/_sent/bluedart"))!.AsArray()
            .Last(s => (string?)s!["call"] == call && match(s))!;

    /// <summary>Makes the waybill of a new order whose shipment is in the database through the site: the order and the call the courier got.</summary>
    private async Task<(int Order, JsonNode Sent)> WayBillOfNewOrder()
    {
        // A random order ID from 1,000,000 up to 1,999,999 keeps this order's rows and its
        // reference number apart from other runs.
        var order = Random.Shared.Next(1_000_000, 2_000_000);
        // The credit reference is "ORD" plus the order ID; the waybill request is later found in
        // the log by that value.
        site.Sql("INSERT INTO BlueDartShipments (OrderID, ConsigneeName, ConsigneeAddress1, ConsigneePincode, CustomerCode, CustomerName, CreditReferenceNo, ActualWeight) " +
            "VALUES ($1, 'Asha Rao', '12 MG Road', '560001', '000000', $2, $3, 1.5)", order, $"Shop {site.Tag}", $"ORD{order}");
        // The two items declare 240 and 700, so the request must declare a total of 940.
        site.Sql("INSERT INTO BlueDartShipmentItems (OrderID, ItemID, ItemName, DeclaredValue) VALUES ($1, 'S', 'Shirt', 240), ($1, 'W', 'Scarf', 700)", order);
        // The GET on the route makes the waybill from the rows just inserted and answers true.
        Assert.True((bool)(await site.Get($"BlueDart?OrderID={order}"))!);
        return (order, await Sent(site, "waybill", s => (string?)s["request"]!["Request"]!["Services"]!["CreditReferenceNo"] == $"ORD{order}"));
    }

    [Fact]
    public async Task WayBillOfAnOrderIsKeptWithItsBill()
    {
        var (order, sent) = await WayBillOfNewOrder();
        Assert.Equal(940.0, (double)sent["request"]!["Request"]!["Services"]!["DeclaredValue"]!);
        var awb = (string)sent["answer"]!["awbNo"]!;
        // The bill row is found by the AWB number the courier answered and by the order ID in the
        // bill's file path.
        var bill = (string)site.Sql("SELECT BillPath FROM BlueDartWayBills WHERE AWBNo = $1 AND BillPath LIKE $2", awb, $"%/{order}_%")!;
        // The stored path is relative to the web service project folder under the repository root.
        var pdf = File.ReadAllText(Path.Combine(site.Root, "001_WebService/src/WebService", bill));
        Assert.StartsWith("%PDF", pdf);
        Assert.Contains($"Blue Dart waybill {awb}", pdf);
    }

    [Fact]
    public async Task WayBillGenerationSendsTheRequestAndKeepsARefusal()
    {
        var name = $"Ravi {site.Tag}";
        // The route answers false when the courier refuses; the unique consignee name lets the log
        // lookup find this exact request.
        Assert.False((bool)(await site.Send(HttpMethod.Post, "BlueDart/WayBillGeneration?OrderId=1", new { ConsigneeName = name, ConsigneePincode = "11001", CustomerCode = "C1", PieceCount = 1 }))!);
        var sent = await Sent(site, "waybill", s => (string?)s["request"]!["Request"]!["Consignee"]!["ConsigneeName"] == name);
        Assert.True((bool)sent["answer"]!["isError"]!);
        // The refusal is kept as the latest error row, and its stored response names the consignee
        // pincode.
        Assert.Contains("consignee pincode", (string)site.Sql("SELECT Response FROM BlueDartWayBills WHERE IsError = 1 ORDER BY WayBillID DESC LIMIT 1")!);
    }

    [Fact]
    public async Task TrackingAsksForTheAwb()
    {
        // An eleven-digit random AWB that no waybill has is answered with an empty string, while
        // the courier is still asked about it.
        var awb = Random.Shared.NextInt64(10_000_000_000, 99_999_999_999).ToString();
        Assert.Equal("", (string)(await site.Get($"BlueDart/LocationTracking?AWBNumber={awb}"))!);
        Assert.Equal("ABC123", (string)(await Sent(site, "tracking", s => (string?)s["awb"] == awb))["apiKey"]!);
        // An AWB from a waybill just made is tracked with a success message instead.
        var made = (string)(await WayBillOfNewOrder()).Sent["answer"]!["awbNo"]!;
        Assert.Equal("Order tracked Successfully", (string)(await site.Get($"BlueDart/LocationTracking?AWBNumber={made}"))!);
    }

    [Fact]
    public async Task LocationFinderAsksForThePincodeWithTheAccount()
    {
        var pin = Random.Shared.Next(100_000, 999_999).ToString();
        Assert.Equal("", (string)(await site.Send(HttpMethod.Post, $"BlueDart/CallLocationFinderService?pinCode={pin}"))!);
        var profile = (await Sent(site, "GetServicesforPincode", s => (string?)s["pinCode"] == pin))["profile"]!;
        // The courier's own location-finder route sends a profile whose login and area are checked
        // here; its answer to the caller is an empty string.
        Assert.Equal(["standin", "BOM"], new[] { (string)profile["LoginID"]!, (string)profile["Area"]! });
    }
}
