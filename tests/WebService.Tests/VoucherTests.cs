/*
 * Loads a voucher catalogue from the provider endpoint into the web app, then checks the imported
 * categories, brands and products and the order push back to the provider. Products are added at
 * the provider first, and then five import jobs run through the service. Tests share one import
 * through a static task, so the catalogue is built once per test process, however many tests await
 * it.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json.Nodes;

namespace WebService.Tests;

/// <summary>
/// The voucher catalogue: the provider's stand-in gets a product that the shop has (its ID is the shirt's
/// ProductIdManual) and one that it has not, then the web app imports the catalogue.
/// </summary>
[Collection("web app")]
public class VoucherTests(WebServiceFixture site)
{
    private const string Provider = "http://127.0.0.1:5090/voucher/";
    /// <summary>
    /// Holds the single import task shared by every test of the class.
    /// </summary>
    private static Task<long>? _imported;

    /// <summary>Imports the catalogue once; gives the provider's ID of the shop's product.</summary>
    private Task<long> Imported() => _imported ??= Import();

    private async Task<long> Import()
    {
        // Adds one product to the provider's catalogue under this run's brand and category, and
        // returns the ID the provider gives it.
        async Task<long> Add(string id, string price = "300") => (long)(await (await site.Http.PostAsJsonAsync(Provider + "_catalogue", new
        {
            external_product_id = id, name = $"Card {id}", brandName = $"Brand {site.Tag}", category = $"Cat {site.Tag}", price, source = "9"
        })).Content.ReadFromJsonAsync<JsonNode>())!["id"]!;
        await Add($"S-{site.Tag}", ""); // can't be imported: the import goes on without it
        // The same external ID added again with a valid price. Its provider ID is what tests look
        // up in the mappings.
        var id = await Add($"S-{site.Tag}", "299.50");
        // A product with no matching shop product, which the import must not keep.
        await Add($"N-{site.Tag}");
        // Runs the category and brand jobs before the mapping and product jobs. Each must answer
        // 204.
        foreach (var job in new[] { "GetCategoryList", "GetBrandList", "GetBrandProductMapping", "GetCategoryProductMapping", "GetProductList" })
            Assert.Equal(HttpStatusCode.NoContent, (await site.Http.GetAsync(WebServiceFixture.Api + "Categories/" + job)).StatusCode);
        return id;
    }

    /// <summary>
    /// Returns the single row whose column equals the value. It throws on none or several, so it
    /// also serves as an assertion.
    /// </summary>
    private async Task<JsonNode> Find(string path, string column, string value) =>
        (await site.Get(path))!.AsArray().Single(r => (string?)r![column] == value)!;

    [Fact]
    public async Task ImportKeepsTheProductsThatTheShopHas()
    {
        await Imported();
        var products = (await site.Get("Categories/GetVoucherProductList"))!.AsArray();
        // The "S-" product is linked to the shop's shirt through its ProductIdManual.
        Assert.Equal(site.ShirtID, (long)products.Single(p => (string?)p!["external_product_id"] == $"S-{site.Tag}")!["ProductID"]!);
        Assert.DoesNotContain(products, p => (string?)p!["external_product_id"] == $"N-{site.Tag}");
    }

    [Fact]
    public async Task ImportedCategoriesAndBrandsListTheirProducts()
    {
        var id = await Imported();
        var category = await Find("Categories/GetVoucherCategoryList", "name", $"Cat {site.Tag}");
        var brand = await Find("Categories/GetVoucherBrandList", "brand_name", $"Brand {site.Tag}");
        Assert.Equal($"Card S-{site.Tag}", (string)(await Find($"Categories/GetCategoryProductMappingList?CategoryId={category["id"]}", "product_id", id.ToString()))["name"]!);
        Assert.Equal($"Cat {site.Tag}", (string)(await Find($"Categories/GetBrandProductMappingList?BrandId={brand["id"]}", "product_id", id.ToString()))["category"]!);
        // For source 9 the brand counts one product.
        Assert.Equal(1, (int)(await Find("Categories/GetOMGBrand?Source=9", "brand_name", $"Brand {site.Tag}"))["ProductCount"]!);
    }

    [Fact]
    public async Task CountryNamesAreListed()
    {
        site.Sql("INSERT INTO Countries (CountryName, CountryCode) VALUES ($1, 'XX')", $"Land {site.Tag}");
        // Find throws unless the inserted country is listed.
        await Find("Categories/GetCountryName", "CountryName", $"Land {site.Tag}");
    }

    [Fact]
    public async Task PushedOrderIsAnsweredWithVouchers()
    {
        var id = await Imported();
        var order = Random.Shared.Next(1_000_000, 2_000_000);
        // An order line for two vouchers of the imported product.
        site.Sql("INSERT INTO VoucherOrderDetails (OrderID, brand_name, quantity, product_id, email, start_date, issuance_date) " +
                 "VALUES ($1, $2, 2, $3, $4, '2024-05-01', '2024-05-02')", order, $"Brand {site.Tag}", id.ToString(), $"{site.Tag}@example.org");
        Assert.Equal(HttpStatusCode.NoContent, (await site.Http.GetAsync(WebServiceFixture.Api + $"Categories/PushOrderDetails?OrderId={order}")).StatusCode);
        // Reads the request the provider received for this order's e-mail address.
        var sent = (await site.Http.GetFromJsonAsync<JsonArray>("http://127.0.0.1:5090/_sent/voucher"))!.Single(l => (string?)l!["email"] == $"{site.Tag}@example.org")!;
        // The start date is sent as day/month/year.
        Assert.Equal("01/05/2024", (string)sent["start_date"]!);
        // The provider's answer is stored as JSON text per order, holding one voucher per unit
        // ordered.
        var answer = JsonNode.Parse((string)site.Sql("SELECT Response FROM VoucherOrderResponses WHERE OrderID = $1", order)!)!;
        Assert.Equal(2, answer["vouchers"]!.AsArray().Count);
    }

    [Fact]
    public async Task GiftIsSavedAndListed()
    {
        // The service confirms the insert with a fixed message string.
        Assert.Equal("Insert gift has inserted successfuly", (string)(await site.Send(HttpMethod.Post, "Categories/InsertGiftingDetails", new
        {
            site.CustomerID, UserID = 1, ProductID = site.ShirtID, Quantity = 1, Amount = 300, RecipientName = $"Ann {site.Tag}", Message = "Enjoy"
        }))!);
        Assert.Equal("Enjoy", (string)(await Find("Categories/GetGiftingDetails", "RecipientName", $"Ann {site.Tag}"))["Message"]!);
    }
}
