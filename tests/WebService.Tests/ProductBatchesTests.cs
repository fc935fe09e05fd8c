/*
 * Tests the product batch endpoints: creating, paging, lookup by code, updating, soft deleting,
 * adding and removing products, and refusing duplicate names. Create posts a name and code, both
 * tagged, with an optional customer, and returns the new id as a string. Items queries the list
 * and returns its ItemsCollection.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json.Nodes;

namespace WebService.Tests;

[Collection("web app")]
public class ProductBatchesTests(WebServiceFixture site)
{
    /// <summary>
    /// The reply is a string id, so the tests compare it through int.Parse.
    /// </summary>
    private async Task<string> Create(string name, long? customerID = null) =>
        (string)(await site.Send(HttpMethod.Post, "ProductBatches", new { Name = $"{name} {site.Tag}", BatchCode = $"{name}-{site.Tag}", CustomerID = customerID }))!;

    private async Task<JsonArray> Items(string query) => (await site.Get("ProductBatches?" + query))!["ItemsCollection"]!.AsArray();

    [Fact]
    public async Task ListComesAPageAtATime()
    {
        await Create("First", site.ChildCustomerID);
        var second = await Create("Second", site.ChildCustomerID);
        // The child customer must hold exactly the two batches made here. Page 2 of size 1 holds
        // the second, so pages count from 1 and follow creation order.
        var page = await site.Get($"ProductBatches?CustomerID={site.ChildCustomerID}&pageSize=1&pageIndex=2");
        Assert.Equal(2, (int)page!["TotalItemsCount"]!);
        Assert.Equal(int.Parse(second), (int)Assert.Single(page["ItemsCollection"]!.AsArray())!["ProductBatchID"]!);
    }

    [Fact]
    public async Task CreatedBatchIsListed()
    {
        var id = await Create("Created");
        Assert.Equal(int.Parse(id), (int)Assert.Single(await Items($"batchCode=Created-{site.Tag}"))!["ProductBatchID"]!);
    }

    [Fact]
    public async Task UpdateChangesNameAndCode()
    {
        var id = await Create("Old");
        await site.Send(HttpMethod.Put, "ProductBatches", new { ProductBatchID = int.Parse(id), Name = $"New {site.Tag}", BatchCode = $"New-{site.Tag}" });
        Assert.Equal($"New {site.Tag}", (string)Assert.Single(await Items($"batchCode=New-{site.Tag}"))!["Name"]!);
    }

    [Fact]
    public async Task DeletedBatchIsListedOnlyWithTheDeleted()
    {
        var id = await Create("Deleted");
        Assert.True((bool)(await site.Send(HttpMethod.Delete, $"ProductBatches/{id}"))!);
        Assert.Empty(await Items($"batchCode=Deleted-{site.Tag}"));
        // A deleted batch is hidden by default. It shows up only with includeDeleted, and then
        // with IsDeleted true.
        Assert.True((bool)Assert.Single(await Items($"batchCode=Deleted-{site.Tag}&includeDeleted=true"))!["IsDeleted"]!);
    }

    [Fact]
    public async Task ProductIsAddedAndRemoved()
    {
        var id = await Create("Members");
        Assert.Equal("Success", (string)(await site.Send(HttpMethod.Post, $"productBatches/{id}/{site.ShirtID}"))!);
        // Filtering by the shirt's manual id must find the batch that now holds the shirt.
        Assert.Equal(int.Parse(id), (int)Assert.Single(await Items($"productIdManual=S-{site.Tag}"))!["ProductBatchID"]!);
        Assert.Equal("Success", (string)(await site.Send(HttpMethod.Delete, $"productBatches/{id}/{site.ShirtID}"))!);
        Assert.Empty(await Items($"productIdManual=S-{site.Tag}"));
    }

    [Fact]
    public async Task SecondBatchWithTheSameNameIsRefused()
    {
        await Create("Twice");
        // The name differs from the existing batch only in case and no code is sent, so the name
        // check must ignore case.
        var response = await site.Http.PostAsJsonAsync(WebServiceFixture.Api + "ProductBatches", new { Name = $"twice {site.Tag}" });
        Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
        Assert.Contains("another Product Batch with the same Name", await response.Content.ReadAsStringAsync());
    }
}
