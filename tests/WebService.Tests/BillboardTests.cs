/*
 * Drives the web service's billboard routes over HTTP and checks the result straight in the
 * database with parameterised SQL. Each test makes a new customer as its shop, so ad positions
 * start at 1 and no other test can change them. Positions are 1-based and kept contiguous: adds go
 * last, a delete moves later ads up one, and a move shifts the ads in between. The last test sends
 * a pincode lookup and reads the outgoing courier call back from the log kept for the tests.
 */
using System.Net;
using System.Net.Http.Json;
using System.Text.Json.Nodes;

namespace WebService.Tests;

/// <summary>Billboard ads, each test on a shop of its own so that the positions are its own.</summary>
[Collection("web app")]
public class BillboardTests(WebServiceFixture site)
{
    /// <summary>A new shop with the ads titled, in that order; their IDs.</summary>
    private async Task<(long Shop, long[] Ads)> ShopWith(params string[] titles)
    {
        // RETURNING gives back the new customer ID in the same statement; the run's tag in the
        // name keeps shops from different runs apart.
        var shop = (long)site.Sql("INSERT INTO Customers (CompanyName) VALUES ($1) RETURNING CustomerID", $"Ads {site.Tag}")!;
        // All titles are posted as one array, so their order in the request sets their positions.
        await site.Send(HttpMethod.Post, $"billboard/add/{shop}", titles.Select(t => new { Title = t, ImageName = t + ".png" }));
        // Ads are found again by title, so titles must be unique within one shop.
        return (shop, titles.Select(t => (long)site.Sql("SELECT BillboardAdID FROM BillboardAds WHERE CustomerID = $1 AND Title = $2", shop, t)!).ToArray());
    }

    /// <summary>
    /// Titles are joined in position order with no separator, giving strings such as "ABC".
    /// </summary>
    private string Order(long shop) => (string)site.Sql("SELECT group_concat(Title, '') FROM (SELECT Title FROM BillboardAds WHERE CustomerID = $1 ORDER BY Position)", shop)!;

    [Fact]
    public async Task AdsAreAddedLastAndRead()
    {
        var (shop, ads) = await ShopWith("A", "B");
        // The third ad is posted alone and without an image name, and it still goes after the two
        // already there.
        await site.Send(HttpMethod.Post, $"billboard/add/{shop}", new[] { new { Title = "C" } });
        Assert.Equal("ABC", Order(shop));
        var ad = await site.Get($"billboard/{ads[1]}");
        // The second ad sits at position 2, which shows positions start at 1.
        Assert.Equal(["B", "B.png", "2"], new[] { (string)ad!["Title"]!, (string)ad["ImageName"]!, ad["Position"]!.ToString() });
    }

    [Fact]
    public async Task ChildShopAdsBelongToTheCampaign()
    {
        var campaign = (long)(await site.Send(HttpMethod.Post, "CreateCampaign", new { CampaignName = $"Kids {site.Tag}", CreatedBy = site.CustomerID }))!;
        // The campaign ID as the second path segment ties the child shop's ad to that campaign in
        // its CampaignID column.
        await site.Send(HttpMethod.Post, $"billboard/add/{site.ChildCustomerID}/{campaign}", new[] { new { Title = $"Kids {site.Tag}" } });
        Assert.Equal(campaign, site.Sql("SELECT CampaignID FROM BillboardAds WHERE CustomerID = $1 AND Title = $2", site.ChildCustomerID, $"Kids {site.Tag}"));
    }

    [Fact]
    public async Task UpdateChangesTheAd()
    {
        var (_, ads) = await ShopWith("A");
        Assert.True((bool)(await site.Send(HttpMethod.Post, $"billboard/{ads[0]}", new { Title = "New", LinkURL = "/sale" }))!);
        Assert.Equal("/sale", (string)(await site.Get($"billboard/{ads[0]}"))!["LinkURL"]!);
    }

    [Fact]
    public async Task DeleteMovesTheLaterAdsUp()
    {
        var (shop, ads) = await ShopWith("A", "B", "C");
        // Deleting the ad at position 1 moves B from 2 to 1 and C from 3 to 2.
        Assert.True((bool)(await site.Send(HttpMethod.Delete, $"billboard/{ads[0]}"))!);
        Assert.Equal(1L, site.Sql("SELECT Position FROM BillboardAds WHERE BillboardAdID = $1", ads[1]));
        Assert.Equal("BC", Order(shop));
    }

    [Fact]
    public async Task ChangePositionMovesThoseBetween()
    {
        var (shop, _) = await ShopWith("A", "B", "C", "D");
        // Moving 4 to 2 puts D second and pushes B and C down one: ABCD becomes ADBC.
        Assert.Equal("Position changed successfully.", (string)(await site.Send(HttpMethod.Put, "billboard/changePosition", new { CustomerID = shop, CurrentPosition = 4, DesiredPosition = 2 }))!);
        Assert.Equal("ADBC", Order(shop));
        // Moving 1 to 3 puts A third and pulls D and B up one: ADBC becomes DBAC.
        await site.Send(HttpMethod.Put, "billboard/changePosition", new { CustomerID = shop, CurrentPosition = 1, DesiredPosition = 3 });
        Assert.Equal("DBAC", Order(shop));
    }

    [Fact]
    public async Task MovingToTheSamePositionIsRefused()
    {
        var (shop, _) = await ShopWith("A", "B");
        // The HTTP client is used directly so the status code and body of the refused request can
        // be read.
        var response = await site.Http.PutAsJsonAsync(WebServiceFixture.Api + "billboard/changePosition", new { CustomerID = shop, CurrentPosition = 2, DesiredPosition = 2 });
        Assert.Equal(HttpStatusCode.BadRequest, response.StatusCode);
        Assert.Contains("Since Moving to same position", await response.Content.ReadAsStringAsync());
        Assert.Equal("AB", Order(shop));
    }

    [Fact]
    public async Task LocationFinderAsksTheCourierForThePincode()
    {
        // The six-digit pincode is random so that the log lookup below finds this test's own call.
        var pin = Random.Shared.Next(100_000, 999_999).ToString();
        Assert.Equal("0", (string)(await site.Send(HttpMethod.Post, $"billboard/CallLocationFinderService?pinCode={pin}"))!);
        var sent = await BlueDartTests.Sent(site, "GetServicesforPincode", s => (string?)s["pinCode"] == pin);
        // The login in the profile sent on this route differs from the one the courier test
        // expects on the courier's own route.
        Assert.Equal("Valid Login ID", (string)sent["profile"]!["LoginID"]!);
    }
}
