/*
 * Tests brand creation and lookup by name, a brand with its company, paging, per-brand product
 * counts, company search and URL shortening. These run against the brand, shop and child shop
 * seeded by the fixture.
 */
using System.Text.Json.Nodes;

namespace WebService.Tests;

[Collection("web app")]
public class ProductBrandTests(WebServiceFixture site)
{
    [Fact]
    public async Task CreatedBrandIsFoundByName()
    {
        var name = $"New {site.Tag}";
        Assert.True((bool)(await site.Send(HttpMethod.Post, "ProductBrand", new { BrandName = name, site.CustomerID }))!);
        var found = Assert.Single((await site.Get($"GetBrandList?BrandName={Uri.EscapeDataString(name)}"))!.AsArray());
        Assert.Equal(site.CustomerID, (long)found!["CustomerID"]!);
    }

    [Fact]
    public async Task GetBrandGivesItsCompany()
    {
        var brand = await site.Get($"ProductBrand/{site.BrandID}");
        Assert.Equal($"Brand {site.Tag}", (string)brand!["BrandName"]!);
        Assert.Equal($"Shop {site.Tag}", (string)brand["CompanyName"]!);
    }

    [Fact]
    public async Task BrandsComeAPageAtATime()
    {
        // Page 1 of size 1 must return exactly one brand.
        Assert.Single((await site.Get("ProductBrand?pageSize=1&pageIndex=1"))!.AsArray());
    }

    [Fact]
    public async Task BrandCountCountsTheShopsProducts()
    {
        // CampignID is spelled as the endpoint reads it. The shop's single brand must count one
        // product.
        var count = Assert.Single((await site.Get($"ProductBrand?UserId=1&CustomerId={site.CustomerID}&CampignID=0"))!.AsArray());
        Assert.Equal(site.BrandID, (long)count!["BrandID"]!);
        Assert.Equal(1, (int)count["ProductCount"]!);
    }

    [Fact]
    public async Task CompanyListFiltersByName()
    {
        var companies = (await site.Get($"GetCompany?CompanyName={site.Tag}"))!.AsArray();
        Assert.Equal([site.CustomerID, site.ChildCustomerID], companies.Select(c => (long)c!["CustomerID"]!).Order());
    }

    [Fact]
    public async Task ShortUrlLeadsBackToTheOriginal()
    {
        var original = $"http://example.org/page?tag={site.Tag}";
        var shortUrl = (string)(await site.Get($"ProductBrand/GetTinyUrl?longUrl={Uri.EscapeDataString(original)}"))!;
        // The short URL must start with the service's own tinyurl address. Resolving it must give
        // the original back.
        Assert.StartsWith("http://127.0.0.1:5090/tinyurl/", shortUrl);
        Assert.Equal(original, (string)(await site.Get($"ProductBrand/GetOriginalUrl?tinyUrl={Uri.EscapeDataString(shortUrl)}"))!);
    }
}
