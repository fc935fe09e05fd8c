/*
 * Tests the category endpoints: creating categories with English translations, listing,
 * autocomplete, paging, linking to a webshop, reading, updating and deleting, supplier mapping,
 * packing types and validation. Create posts the fixture customer with a single English
 * CategoryName, plus optional supplier keys, and returns the new id. IDs pulls CategoryID values
 * out of an array reply. Own is the query string that limits listings to categories created by the
 * fixture customer. Each name carries site.Tag so lookups by name find only this run's rows.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json.Nodes;

namespace WebService.Tests;

[Collection("web app")]
public class CategoriesTests(WebServiceFixture site)
{
    /// <summary>
    /// supplierID and supplierCategoryID stay null except in the supplier test.
    /// </summary>
    private async Task<long> Create(string name, int? supplierID = null, string? supplierCategoryID = null) =>
        (long)(await site.Send(HttpMethod.Post, "Categories", new
        {
            site.CustomerID, supplierID, supplierCategoryID,
            Translations = new[] { new { LanguageCode = "en", PropertyName = "CategoryName", PropertyValue = name } }
        }))!;

    /// <summary>
    /// Expects an array of objects that each carry CategoryID. A missing value throws.
    /// </summary>
    private static long[] IDs(JsonNode? list) => list!.AsArray().Select(c => (long)c!["CategoryID"]!).ToArray();

    private string Own => $"customerCreatedCategories=true&customerID={site.CustomerID}";

    [Fact]
    public async Task CreatedCategoryIsListedWithItsTexts()
    {
        var id = await Create($"Listed {site.Tag}");
        // Single throws if the new id is listed zero times or more than once.
        var listed = (await site.Get($"Categories?translations=true&{Own}"))!.AsArray().Single(c => (long)c!["CategoryID"]! == id)!;
        Assert.Equal($"Listed {site.Tag}", (string)listed["Translations"]![0]!["PropertyValue"]!);
    }

    [Fact]
    public async Task AutoCompleteFindsCategoriesByPartOfTheirName()
    {
        var id = await Create($"Auto {site.Tag}");
        // The query is lower-case "auto" while the name is "Auto", so the search must match part
        // of the name regardless of case and return only this category.
        Assert.Equal([id], IDs(await site.Get($"AutoCompleteCategories?name=auto%20{site.Tag}")));
    }

    [Fact]
    public async Task CategoriesComeAPageAtATime()
    {
        await Create($"Page1 {site.Tag}");
        await Create($"Page2 {site.Tag}");
        // With pageSize 1, page 2 must hold exactly one category. TotalItemsCount must equal the
        // database count of the customer's categories that are not deleted.
        var page = await site.Get($"FetchCategoriesWithPagination?{Own}&pageSize=1&pageIndex=2");
        Assert.Single(page!["ItemsCollection"]!.AsArray());
        Assert.Equal((long)site.Sql("SELECT COUNT(*) FROM Categories WHERE CustomerID = $1 AND IsDeleted = 0", site.CustomerID)!, (long)page["TotalItemsCount"]!);
        var shared = await site.Get($"CategoriesWithPagination?customerID={site.CustomerID}&pageSize=1&pageIndex=2");
        Assert.Single(shared!["ItemsCollection"]!.AsArray());
        var json = await site.Get($"CategoriesWithPaginationJSON?customerID={site.CustomerID}&pageSize=1&pageIndex=2");
        // The JSON variant must report the same total as the plain shared listing.
        Assert.Equal((int)shared["TotalItemsCount"]!, (int)json!["TotalItemsCount"]!);
    }

    [Fact]
    public async Task WebshopShowsTheShopsCategoriesWithTheirProducts()
    {
        long top = await Create($"Top {site.Tag}"), sub = await Create($"Sub {site.Tag}");
        Assert.True((bool)(await site.Send(HttpMethod.Post, $"categories/{top}/{site.CustomerID}"))!);
        // Links top to the shop, then links sub to the shop under top.
        Assert.True((bool)(await site.Send(HttpMethod.Post, $"categories/{sub}/{site.CustomerID}/{top}"))!);
        // Puts the fixture shirt into sub and gives it tag 77, which feeds both the ProductCount
        // of 1 and the tag filter at 249.
        site.Sql("INSERT INTO Product_Categories (ProductID, CategoryID) VALUES ($1, $2); INSERT INTO ProductTags VALUES ($1, 77)", site.ShirtID, sub);
        var shop = (await site.Get($"webshopcategories?customerID={site.CustomerID}"))!.AsArray();
        Assert.Equal([top, sub], IDs(shop).Order());
        Assert.Equal(1, (int)shop.Single(c => (long)c!["CategoryID"]! == sub)!["ProductCount"]!);
        // The top-level listing must leave out sub, since sub sits under top.
        Assert.Equal([top], IDs(await site.Get($"Topwebshopcategories?customerID={site.CustomerID}")));
        Assert.Equal([sub], IDs(await site.Send(HttpMethod.Post, $"webshopcategories?customerID={site.CustomerID}", new[] { 77 })));
        // Unlinking sub from the shop must drop it from the webshop list, leaving only top.
        Assert.True((bool)(await site.Send(HttpMethod.Delete, $"categories/{sub}/{site.CustomerID}"))!);
        Assert.Equal([top], IDs(await site.Get($"webshopcategories?customerID={site.CustomerID}")));
    }

    [Fact]
    public async Task CategoryIsReadUpdatedAndDeleted()
    {
        // Id 0 returns an empty template that already carries the CategoryName translation.
        Assert.Equal("CategoryName", (string)(await site.Get("categories/0"))!["Translations"]![0]!["PropertyName"]!);
        var id = await Create($"Old {site.Tag}");
        Assert.True((bool)(await site.Send(HttpMethod.Post, $"categories/{id}", new
        {
            Translations = new[] { new { LanguageCode = "en", PropertyName = "CategoryName", PropertyValue = $"New {site.Tag}" } }
        }))!);
        Assert.Equal($"New {site.Tag}", (string)(await site.Get($"categories/{id}"))!["CategoryName"]!);
        // Delete replies with an object whose Status is true. A later GET of the same id must
        // fail.
        Assert.True((bool)(await site.Send(HttpMethod.Delete, $"categories/{id}"))!["Status"]!);
        Assert.False((await site.Http.GetAsync(WebServiceFixture.Api + $"categories/{id}")).IsSuccessStatusCode);
    }

    [Fact]
    public async Task SupplierCategoriesAreFoundAndCompared()
    {
        // A random supplier id from 1000 to 999999; the upper bound is exclusive.
        var supplier = Random.Shared.Next(1000, 1_000_000);
        var id = await Create($"Supplied {site.Tag}", supplier, "A1");
        Assert.Equal(id, (long)(await site.Get($"categories/by_supplier/{supplier}/A1"))!["CategoryID"]!);
        var compared = await site.Send(HttpMethod.Post, "comparecategories", new { SupplierID = supplier, SupplierCategoryIDs = new[] { "A1", "B2" } });
        // A1 is already mapped, so its category comes back. B2 is not, so it is listed as a new
        // supplier category id.
        Assert.Equal([id], IDs(compared!["Categories"]));
        Assert.Equal("B2", (string)compared["NewSupplierCategoryIDs"]![0]!);
    }

    [Fact]
    public async Task PackingTypesAreListed()
    {
        site.Sql("INSERT INTO PackingTypes (PackingType) VALUES ($1)", $"Crate {site.Tag}");
        Assert.Contains($"Crate {site.Tag}", (await site.Get("Categories/PackingType"))!.AsArray().Select(p => (string)p!["PackingType"]!));
    }

    [Fact]
    public async Task CategoryWithoutEnglishNameIsRefused()
    {
        // The name is only a space, so the check must treat whitespace as empty and answer 400
        // with the message below.
        var response = await site.Http.PostAsJsonAsync(WebServiceFixture.Api + "Categories", new
        {
            site.CustomerID, Translations = new[] { new { LanguageCode = "en", PropertyName = "CategoryName", PropertyValue = " " } }
        });
        Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
        Assert.Contains("The CategoryName field is required for English language.", await response.Content.ReadAsStringAsync());
    }
}
