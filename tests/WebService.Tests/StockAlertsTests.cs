/*
 * Checks the stock alerts of the fixture's seeded shop (shirt: stock 3, alert level 5) and of its
 * child shop (scarf: stock 0, level 2).
 */
namespace WebService.Tests;

[Collection("web app")]
public class StockAlertsTests(WebServiceFixture site)
{
    [Fact]
    public async Task AlertsOfTheShopAlone()
    {
        // Without IncludeChildCustomers the child shop's scarf stays out, leaving the shirt alone.
        var alert = Assert.Single((await site.Get($"products/stockalerts?customerID={site.CustomerID}"))!.AsArray());
        Assert.Equal(site.ShirtID, (long)alert!["ProductID"]!);
        Assert.Equal(1, (int)alert["AlertType"]!);
    }

    [Fact]
    public async Task PagedAlertsOfOneTypeWithTheChildShops()
    {
        var page = await site.Get($"products/stockalertswithpaging?customerID={site.CustomerID}&IncludeChildCustomers=true&alertType=2");
        // Only the scarf has type 2; the all-statuses count of 2 also takes in the shirt.
        Assert.Equal([1, 2, 1, 1], new[] { "TotalItemsCount", "TotalItemsCountAllStatuses", "Status1Count", "Status2Count" }.Select(n => (int)page![n]!));
        Assert.Equal(site.ScarfID, (long)Assert.Single(page!["ItemsCollection"]!.AsArray())!["ProductID"]!);
    }
}
