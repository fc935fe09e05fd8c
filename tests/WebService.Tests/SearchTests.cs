/*
 * Tests the product search endpoints against the fixture's shirt and scarf, which sit in
 * categories A and B. Found posts a search body and returns the ProductID values in the order they
 * are sent back. Because of that, the assertions check sorting as well as filtering. The GET
 * searches check name and material lookups within the fixture shop.
 */
using System.Text.Json.Nodes;

namespace WebService.Tests;

[Collection("web app")]
public class SearchTests(WebServiceFixture site)
{
    private async Task<long[]> Found(string path, object search)
    {
        var page = await site.Send(HttpMethod.Post, path, search);
        return page!["ItemsCollection"]!.AsArray().Select(p => (long)p!["ProductID"]!).ToArray();
    }

    [Fact]
    public async Task PreviewV1FiltersByCategory() =>
        Assert.Equal([site.ShirtID], await Found("SearchV1", new { CategoryID = site.CategoryA }));

    [Fact]
    public async Task PreviewV2SortsByPrice() =>
        Assert.Equal([site.ShirtID, site.ScarfID], await Found("SearchV2", new { SearchText = site.Tag, SortBy = 2 }));

    [Fact]
    public async Task PreviewV3JoinsTheCategories() =>
        Assert.Equal([site.ShirtID, site.ScarfID], await Found("SearchV3", new { CategoryIDs = new[] { site.CategoryA, site.CategoryB } }));

    [Fact]
    public async Task PostSearchSortsByVotes() =>
        Assert.Equal([site.ScarfID, site.ShirtID], await Found("Search", new { SearchText = site.Tag, SortBy = 3 }));

    [Fact]
    public async Task PostSearchV2PagesTheJoinedCategories()
    {
        // Pages of size 1 over the two joined categories must give the shirt, then the scarf, with
        // a total of 2.
        var page = await site.Send(HttpMethod.Post, "PostSearchV2?pageSize=1&pageIndex=1", new { CategoryIDs = new[] { site.CategoryA, site.CategoryB } });
        Assert.Equal(2, (int)page!["TotalItemsCount"]!);
        Assert.Equal(site.ShirtID, (long)Assert.Single(page["ItemsCollection"]!.AsArray())!["ProductID"]!);
        page = await site.Send(HttpMethod.Post, "PostSearchV2?pageSize=1&pageIndex=2", new { CategoryIDs = new[] { site.CategoryA, site.CategoryB } });
        Assert.Equal(site.ScarfID, (long)Assert.Single(page!["ItemsCollection"]!.AsArray())!["ProductID"]!);
    }

    [Fact]
    public async Task ProductNamesOfTheShop() =>
        Assert.Equal($"Shirt {site.Tag}", (string)Assert.Single((await site.Get($"Search?name={site.Tag}&customerID={site.CustomerID}"))!.AsArray())!["Name"]!);

    [Fact]
    public async Task MaterialsOfTheShop() =>
        Assert.Equal($"Cotton {site.Tag}", (string)Assert.Single((await site.Get($"Search?material={site.Tag}&customerID={site.CustomerID}"))!.AsArray())!["Material"]!);
}
