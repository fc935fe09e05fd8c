/*
 * HTTP tests of the campaign endpoints, run through WebServiceFixture, which also reads and writes
 * the database directly with site.Sql. The helpers create a uniquely named campaign, post rewards
 * for a member, read a user's stored balance and insert a fresh admin user, so each test works on
 * rows of its own. Successes are read through site.Send and site.Get as parsed JSON. Refusals go
 * through Post or the raw client so that their status code and body text can be checked.
 */
using System.Net;
using System.Text.Json.Nodes;

namespace WebService.Tests;

/// <summary>Reward campaigns of the fixture's shop: the campaigns, their users' reward points, their products and the banners.</summary>
[Collection("web app")]
public class CampaignTests(WebServiceFixture site)
{
    /// <summary>
    /// The Guid suffix keeps names distinct, since a repeated name is refused. CreatedBy defaults
    /// to the fixture's shop, and the reply is the new id.
    /// </summary>
    private async Task<long> NewCampaign(long? shop = null) =>
        (long)(await site.Send(HttpMethod.Post, "CreateCampaign", new { CampaignName = $"C {Guid.NewGuid():N}", CreatedBy = shop ?? site.CustomerID }))!;

    /// <summary>
    /// Posts to Campaign/{path} with the member's id, email and phone, which the RewardPoints
    /// endpoint uses for its mail and text.
    /// </summary>
    private Task<JsonNode?> Reward(string path, long campaign, Member user, decimal points) =>
        site.Send(HttpMethod.Post, "Campaign/" + path, new { CampaignId = campaign, user.UserID, user.Email, PhoneNumber = user.Phone, RewardPoints = points });

    /// <summary>
    /// Reads the balance straight from the Users table rather than through the API.
    /// </summary>
    private decimal Balance(Member user) => Convert.ToDecimal(site.Sql("SELECT RewardPoints FROM Users WHERE UserID = $1", user.UserID));

    /// <summary>
    /// Each call inserts another user named admin under the fixture's shop and returns its id, so
    /// lists filtered by that user start empty.
    /// </summary>
    private long Admin() => (long)site.Sql("INSERT INTO Users (CustomerID, UserName) VALUES ($1, 'admin') RETURNING UserID", site.CustomerID)!;

    /// <summary>
    /// Returns the raw response without parsing, for requests that are expected to be refused.
    /// </summary>
    private Task<HttpResponseMessage> Post(string path, object body) =>
        site.Http.PostAsync(WebServiceFixture.Api + path, System.Net.Http.Json.JsonContent.Create(body));

    [Fact]
    public async Task CreateRefusesTheSameNameAndTheBasicPlansSecond()
    {
        var name = $"Summer {site.Tag}";
        Assert.True((long)(await site.Send(HttpMethod.Post, "CreateCampaign", new { CampaignName = name, CreatedBy = site.CustomerID }))! > 0);
        var again = await Post("CreateCampaign", new { CampaignName = name, CreatedBy = site.CustomerID });
        // The same name for the same shop is a 400 whose body reports the duplicate.
        Assert.Equal(HttpStatusCode.BadRequest, again.StatusCode);
        Assert.Contains("Campaign already Avaliable", await again.Content.ReadAsStringAsync());
        // A new customer with SubscriptionID 1 may create one campaign. Its second create is
        // refused with the count message.
        var basic = (long)site.Sql("INSERT INTO Customers (CompanyName, SubscriptionID) VALUES ('Basic', 1) RETURNING CustomerID")!;
        await NewCampaign(basic);
        Assert.Contains("Create Campaign Count exceed", await (await Post("CreateCampaign", new { CampaignName = "Second", CreatedBy = basic })).Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task UpdateChangesWhatGetGives()
    {
        var id = await NewCampaign();
        // EndDate is sent as a date only and comes back from Get with a midnight time part.
        Assert.True((bool)(await site.Send(HttpMethod.Post, "UpdateCampaign", new { CampaignId = id, CampaignName = $"Renamed {site.Tag}", EndDate = "2030-01-31" }))!);
        var got = Assert.Single((await site.Get($"Campaign/{id}"))!.AsArray())!;
        Assert.Equal([$"Renamed {site.Tag}", "2030-01-31T00:00:00"], new[] { (string)got["CampaignName"]!, (string)got["EndDate"]! });
    }

    [Fact]
    public async Task ListGivesTheNewestAndThoseWithProducts()
    {
        var plain = await NewCampaign();
        // With one item per page, the first page holds the newest campaign, which is the one just
        // made.
        Assert.Equal(plain, (long)(await site.Get("Campaign?pageSize=1&pageIndex=1"))![0]!["CampaignId"]!);
        var mapped = await NewCampaign();
        await site.Get($"CampaignProduct/{Admin()}/{mapped}/{site.ShirtID}");
        // A newer campaign without products is added, so the IsProductMap filter, not recency,
        // must be what picks mapped.
        await NewCampaign();
        Assert.Equal(mapped, (long)(await site.Get("Campaign?pageSize=1&pageIndex=1&IsProductMap=true"))![0]!["CampaignId"]!);
    }

    [Fact]
    public async Task RewardPointsAreCreditedOnceMailedAndTexted()
    {
        var (user, campaign) = (site.NewMember(), await NewCampaign());
        // The mail search starts one second before the reward, so the message the reward sends
        // falls inside the window.
        var since = DateTime.UtcNow.AddSeconds(-1);
        Assert.True((bool)(await Reward("RewardPoints", campaign, user, 100))!);
        Assert.Equal(100m, Balance(user));
        // The mail must name the campaign, whose name is read back from the Campaigns table.
        Assert.Contains($"campaign {site.Sql("SELECT CampaignName FROM Campaigns WHERE CampaignID = $1", campaign)} of", await site.Mail(user.Email, since));
        Assert.Contains("reward", (string)(await site.Sms(user.Phone))["msg"]!, StringComparison.OrdinalIgnoreCase);
        // A second RewardPoints for the same campaign and user is refused, whatever the amount.
        var again = await Post("Campaign/RewardPoints", new { CampaignId = campaign, user.UserID, RewardPoints = 5 });
        Assert.Contains("Campaign already Added for the User", await again.Content.ReadAsStringAsync());
    }

    [Fact]
    public async Task ExtraRewardsAndUpdatesMoveTheBalance()
    {
        var (user, campaign) = (site.NewMember(), await NewCampaign());
        // ExtraRewards is refused until the user has a RewardPoints entry for the campaign.
        Assert.Contains("Campaign not avaliable", await (await Post("Campaign/ExtraRewards", new { CampaignId = campaign, user.UserID, RewardPoints = 5 })).Content.ReadAsStringAsync());
        await Reward("RewardPoints", campaign, user, 100);
        Assert.True((bool)(await Reward("ExtraRewards", campaign, user, 25))!);
        // Extra rewards add to the balance: 100 + 25 = 125.
        Assert.Equal(125m, Balance(user));
        // updatenRewardPoints takes a list of entries and sets the balance rather than adding to
        // it, so 125 becomes 60.
        Assert.Equal("User BudgetTrancation successfully Saved.",
            (string)(await site.Send(HttpMethod.Post, "Campaign/updatenRewardPoints", new[] { new { UserId = user.UserID, CampaignId = campaign, RewardPoints = 60 } }))!);
        Assert.Equal(60m, Balance(user));
    }

    [Fact]
    public async Task RewardListsOfTheCampaignTheShopAndTheUser()
    {
        var (user, campaign) = (site.NewMember(), await NewCampaign());
        var admin = Admin();
        await Reward("RewardPoints", campaign, user, 40);
        // The campaign's reward list holds the single entry just posted, with its 40 points.
        Assert.Equal(40m, (decimal)Assert.Single((await site.Get($"Campaign/GetRewardPointsCampaign/{campaign}"))!.AsArray())!["RewardPoints"]!);
        // The large page size lets Contains search the whole list rather than a single short page.
        Assert.Contains((await site.Get($"Campaign/MappedUserRewardList/{admin}?pageSize=1000&pageIndex=1"))!.AsArray(),
            m => (long)m!["CampaignId"]! == campaign && (long)m["UserId"]! == user.UserID);
        // A fresh member is linked to exactly one campaign.
        Assert.Equal(campaign, (long)Assert.Single((await site.Get($"UserCampaignList/{user.UserID}"))!.AsArray())!["CampaignId"]!);
    }

    [Fact]
    public async Task ProductIsMappedOnceAndListed()
    {
        var (campaign, admin) = (await NewCampaign(), Admin());
        // Mapping through GET returns true the first time, and the same mapping again is a 400.
        Assert.True((bool)(await site.Get($"CampaignProduct/{admin}/{campaign}/{site.ShirtID}"))!);
        Assert.Equal(HttpStatusCode.BadRequest, (await site.Http.GetAsync(WebServiceFixture.Api + $"CampaignProduct/{admin}/{campaign}/{site.ShirtID}")).StatusCode);
        // Listed by campaign and shop, the mapping shows the shirt.
        var shop = Assert.Single((await site.Get($"CampaignProduct/{campaign}/{site.CustomerID}"))!.AsArray())!;
        Assert.Equal(site.ShirtID, (long)shop["ProductId"]!);
        // Listed by the fresh admin, only this one mapping exists.
        var mapped = Assert.Single((await site.Get($"CampaignProductList?pageSize=10&pageIndex=1&userId={admin}"))!.AsArray())!;
        Assert.Equal([campaign, site.ShirtID], new[] { (long)mapped["CampaignId"]!, (long)mapped["ProductId"]! });
    }

    [Fact]
    public async Task AddAllAndDeleteOneAndAll()
    {
        var campaign = await NewCampaign();
        // The same body serves the add and the single delete, and with ProductId replaced it
        // serves the delete-all.
        var both = new { UserId = Admin(), CampaignId = campaign, ProductId = new[] { site.ShirtID, site.ScarfID } };
        Assert.True((bool)(await site.Send(HttpMethod.Post, "CampaignProductAll", both))!);
        Assert.Equal(2L, site.Sql("SELECT COUNT(*) FROM CampaignProducts WHERE CampaignID = $1", campaign));
        Assert.True((bool)(await site.Get($"DeleteProduct/{both.UserId}/{campaign}/{site.ShirtID}"))!);
        // After the shirt is deleted, the scarf is the only row left for the campaign.
        Assert.Equal(site.ScarfID, site.Sql("SELECT ProductID FROM CampaignProducts WHERE CampaignID = $1", campaign));
        // The with expression copies the anonymous object and changes only ProductId.
        Assert.True((bool)(await site.Send(HttpMethod.Post, "DeleteProductALL", both with { ProductId = new[] { site.ScarfID } }))!);
        Assert.Equal(0L, site.Sql("SELECT COUNT(*) FROM CampaignProducts WHERE CampaignID = $1", campaign));
    }

    [Fact]
    public async Task ExcludeAllAndIncludeAllTurnTheProductOutAndBack()
    {
        var campaign = await NewCampaign();
        var shirt = new { UserId = Admin(), CampaignId = campaign, ProductId = new[] { site.ShirtID } };
        await site.Send(HttpMethod.Post, "CampaignProductAll", shirt);
        // Reads IsExcluded of the first product listed for the campaign and shop, which here is
        // the only one.
        async Task<bool> Excluded() => (bool)(await site.Get($"CampaignProduct/{campaign}/{site.CustomerID}"))![0]!["IsExcluded"]!;
        Assert.True((bool)(await site.Send(HttpMethod.Post, "IncludeProductALL", shirt))!);
        Assert.False(await Excluded());
        Assert.True((bool)(await site.Send(HttpMethod.Post, "ExcludeProductALL", shirt))!);
        Assert.True(await Excluded());
        // Excluding twice keeps the product excluded, so the call sets the flag rather than
        // toggling it.
        Assert.True((bool)(await site.Send(HttpMethod.Post, "ExcludeProductALL", shirt))!);
        Assert.True(await Excluded());
        Assert.True((bool)(await site.Send(HttpMethod.Post, "IncludeProductALL", shirt))!);
        Assert.False(await Excluded());
    }

    [Fact]
    public async Task PriceRangesFromTheLowest()
    {
        var ranges = (await site.Get("CampaignPriceRangeList"))!.AsArray();
        // Ranges come ordered by MinPrice starting from 0, and the last one has no MaxPrice,
        // leaving it open above.
        Assert.Equal([0m, 500m, 1000m, 5000m], ranges.Select(r => (decimal)r!["MinPrice"]!));
        Assert.Null(ranges[^1]!["MaxPrice"]);
    }

    [Fact]
    public async Task BannerIsCreatedAndReadWithWhatItIsMadeOf()
    {
        Assert.True((bool)(await site.Send(HttpMethod.Post, "Campaign/CreateBanner",
            new { CustomerId = site.CustomerID, BannerName = $"Banner {site.Tag}", ProductId = site.ShirtID, LogoPrintTypeId = 2, TargetAudienceId = 3 }))!);
        var banner = Assert.Single((await site.Get($"Campaign/GetBanners/{site.CustomerID}"))!.AsArray())!;
        // GetBanners returns names taken from the product and lookup records, not the ids that
        // were posted.
        Assert.Equal([$"Shirt {site.Tag}", "Embroidery", "Returning customers"], new[] { "ProductName", "LogoPrintType", "CustomerType" }.Select(n => (string)banner[n]!));
        Assert.Equal($"Banner {site.Tag}", (string)(await site.Get($"Campaign/GetBanner/{banner["BannerID"]}"))![0]!["BannerName"]!);
        // The banner master lists the choices for a banner: products, three logo print types and
        // target audiences, the first being All customers.
        var master = await site.Get("Campaign/GetBannerMaster");
        Assert.Contains(master!["BannerProducts"]!.AsArray(), p => (long)p!["ProductId"]! == site.ShirtID);
        Assert.Equal(3, master["LogoPrintTypes"]!.AsArray().Count);
        Assert.Equal("All customers", (string)master["TargetAudiences"]![0]!["CustomerType"]!);
    }
}
