using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using Microsoft.Data.Sqlite;
using Models;

namespace DataLayer
{
    /// <summary>
    /// Reward campaigns: the campaigns of the shops, the reward points of their users (each credit also raises the user's
    /// RewardPoints), their products, the price ranges they are chosen in, and the shops' banners. The Task methods run at
    /// once and hand back a finished task.
    /// </summary>
    public class CampaignBO
    {
        private const string CampaignColumns =
            "SELECT c.*, (SELECT COUNT(*) FROM CampaignProducts cp WHERE cp.CampaignID = c.CampaignID) AS ProductCount, " +
            "COUNT(*) OVER () AS TotalItemsCount FROM Campaigns c ";
        private const string Credit = "UPDATE Users SET RewardPoints = coalesce(RewardPoints, 0) + @points WHERE UserID = @user";

        #region campaigns
        /// <summary>The new campaign's ID; 0 when the shop has a campaign of that name already, -1 when it has no name.</summary>
        public Task<int> CreateCampaign(Campaign campaign)
        {
            if (string.IsNullOrWhiteSpace(campaign.CampaignName))
                return Task.FromResult(-1);
            if (Database.Scalar("SELECT COUNT(*) FROM Campaigns WHERE CreatedBy = @by AND CampaignName = @name COLLATE NOCASE",
                ("@by", campaign.CreatedBy), ("@name", campaign.CampaignName)) > 0)
                return Task.FromResult(0);
            return Task.FromResult((int)Database.Scalar(
                "INSERT INTO Campaigns (CampaignName, StartDate, EndDate, CreatedBy) VALUES (@name, @start, @end, @by) RETURNING CampaignID",
                ("@name", campaign.CampaignName), ("@start", campaign.StartDate), ("@end", campaign.EndDate), ("@by", campaign.CreatedBy)));
        }

        /// <summary>Renames the campaign and sets its dates; false when there is no such campaign.</summary>
        public Task<bool> UpdateCampaign(Campaign campaign)
        {
            return Task.FromResult(Database.Execute("UPDATE Campaigns SET CampaignName = @name, StartDate = @start, EndDate = @end WHERE CampaignID = @id",
                ("@name", campaign.CampaignName), ("@start", campaign.StartDate), ("@end", campaign.EndDate), ("@id", campaign.CampaignId)) > 0);
        }

        /// <summary>One page of the campaigns, newest first; only those with products mapped when isProductMap.</summary>
        public Task<List<Campaign>> GetCampaigns(int pageSize, int pageIndex, bool isProductMap)
        {
            return Task.FromResult(Database.Query(CampaignColumns +
                "WHERE @mapped = 0 OR EXISTS (SELECT 1 FROM CampaignProducts cp WHERE cp.CampaignID = c.CampaignID) " +
                "ORDER BY c.CampaignID DESC LIMIT @size OFFSET @skip",
                ReadCampaign, ("@mapped", isProductMap), ("@size", pageSize), ("@skip", (pageIndex - 1) * pageSize)));
        }

        public Task<List<Campaign>> GetCampaign(int id)
        {
            return Task.FromResult(Database.Query(CampaignColumns + "WHERE c.CampaignID = @id", ReadCampaign, ("@id", id)));
        }
        #endregion

        #region reward points
        /// <summary>Maps the user to the campaign with the reward points: 2 done, 1 when the user is in the campaign already,
        /// 0 when the campaign, the user or the points are missing.</summary>
        public Task<int> AddRewardPoints(AddRewards rewards)
        {
            if (rewards.RewardPoints == null || Database.Scalar("SELECT (SELECT COUNT(*) FROM Campaigns WHERE CampaignID = @campaign) * " +
                "(SELECT COUNT(*) FROM Users WHERE UserID = @user)", ("@campaign", rewards.CampaignId), ("@user", rewards.UserId)) == 0)
                return Task.FromResult(0);
            if (InCampaign(rewards.CampaignId, rewards.UserId))
                return Task.FromResult(1);
            Database.Execute("INSERT INTO CampaignUsers (CampaignID, UserID, RewardPoints) VALUES (@campaign, @user, @points); " + Credit,
                ("@campaign", rewards.CampaignId), ("@user", rewards.UserId), ("@points", rewards.RewardPoints));
            return Task.FromResult(2);
        }

        /// <summary>Adds reward points to a user of the campaign: 2 done, 1 when the user is not in the campaign, 0 without points.</summary>
        public Task<int> AddExtraReward(AddRewards rewards)
        {
            if (rewards.RewardPoints == null)
                return Task.FromResult(0);
            if (!InCampaign(rewards.CampaignId, rewards.UserId))
                return Task.FromResult(1);
            Database.Execute("UPDATE CampaignUsers SET RewardPoints = RewardPoints + @points WHERE CampaignID = @campaign AND UserID = @user; " + Credit,
                ("@campaign", rewards.CampaignId), ("@user", rewards.UserId), ("@points", rewards.RewardPoints));
            return Task.FromResult(2);
        }

        /// <summary>Sets the reward points (budget) of users in campaigns, each user's balance moving by the difference; none
        /// is set when one of the users is not in its campaign.</summary>
        public string updateReward(List<updateRewards> rewards)
        {
            updateRewards missing = rewards.FirstOrDefault(r => !InCampaign(r.CampaignId, r.UserId));
            if (missing != null)
                return "User " + missing.UserId + " is not in campaign " + missing.CampaignId + ".";
            foreach (updateRewards reward in rewards)
            {
                Database.Execute("UPDATE Users SET RewardPoints = coalesce(RewardPoints, 0) + @points - " +
                    "(SELECT RewardPoints FROM CampaignUsers WHERE CampaignID = @campaign AND UserID = @user) WHERE UserID = @user; " +
                    "UPDATE CampaignUsers SET RewardPoints = @points WHERE CampaignID = @campaign AND UserID = @user",
                    ("@campaign", reward.CampaignId), ("@user", reward.UserId), ("@points", reward.RewardPoints));
            }
            return "User BudgetTrancation successfully Saved.";
        }

        /// <summary>The users of the campaign with their reward points there.</summary>
        public List<Getmy> GetRewardPointsCampaign(int campaignId)
        {
            return Database.Query("SELECT u.UserID, u.UserName, u.Name, u.Email, u.PhoneNumber, cu.RewardPoints FROM CampaignUsers cu " +
                "JOIN Users u ON u.UserID = cu.UserID WHERE cu.CampaignID = @campaign ORDER BY u.UserID",
                r => new Getmy
                {
                    UserId = Database.Int(r, "UserID").Value,
                    UserName = Database.Text(r, "UserName"),
                    Name = Database.Text(r, "Name"),
                    Email = Database.Text(r, "Email"),
                    PhoneNumber = Database.Text(r, "PhoneNumber"),
                    RewardPoints = Convert.ToDecimal(r["RewardPoints"])
                },
                ("@campaign", campaignId));
        }

        /// <summary>One page of the users, with their reward points, of the campaigns of the shop of the user userId.</summary>
        public Task<List<CampaingMappedUser>> GetMappedRewardList(int pageSize, int pageIndex, int userId)
        {
            return Task.FromResult(Database.Query(MappedUsers +
                "WHERE c.CreatedBy = (SELECT CustomerID FROM Users WHERE UserID = @user) ORDER BY c.CampaignID, u.UserID LIMIT @size OFFSET @skip",
                ReadMapping, ("@user", userId), ("@size", pageSize), ("@skip", (pageIndex - 1) * pageSize)));
        }

        /// <summary>The campaigns of the user, with its reward points in each.</summary>
        public Task<List<CampaingMappedUser>> GetUserCampaignList(int userId)
        {
            return Task.FromResult(Database.Query(MappedUsers + "WHERE cu.UserID = @user ORDER BY c.CampaignID", ReadMapping, ("@user", userId)));
        }

        private const string MappedUsers =
            "SELECT c.CampaignID, c.CampaignName, u.UserID, u.UserName, u.Email, cu.RewardPoints, NULL AS ProductID, NULL AS ProductName, " +
            "COUNT(*) OVER () AS TotalItemsCount FROM CampaignUsers cu JOIN Campaigns c ON c.CampaignID = cu.CampaignID JOIN Users u ON u.UserID = cu.UserID ";

        private static bool InCampaign(int? campaignId, int? userId)
        {
            return Database.Scalar("SELECT COUNT(*) FROM CampaignUsers WHERE CampaignID = @campaign AND UserID = @user", ("@campaign", campaignId), ("@user", userId)) > 0;
        }
        #endregion

        #region campaign products
        /// <summary>Maps the product to the campaign: 2 done, 1 when it is mapped already, 0 when the campaign or product is missing.</summary>
        public Task<int> CreateCampaignProduct(int productId, int campaignId, int userId)
        {
            if (Database.Scalar("SELECT (SELECT COUNT(*) FROM Campaigns WHERE CampaignID = @campaign) * (SELECT COUNT(*) FROM Products WHERE ProductID = @product)",
                ("@campaign", campaignId), ("@product", productId)) == 0)
                return Task.FromResult(0);
            if (Database.Scalar("SELECT COUNT(*) FROM CampaignProducts WHERE CampaignID = @campaign AND ProductID = @product", ("@campaign", campaignId), ("@product", productId)) > 0)
                return Task.FromResult(1);
            Database.Execute("INSERT INTO CampaignProducts (CampaignID, ProductID, UserID) VALUES (@campaign, @product, @user)",
                ("@campaign", campaignId), ("@product", productId), ("@user", userId));
            return Task.FromResult(2);
        }

        /// <summary>Takes the product out of the campaign: 2 done, 1 when it was not in it.</summary>
        public Task<int> DeleteCampaignProduct(int productId, int campaignId, int userId)
        {
            return Task.FromResult(Database.Execute("DELETE FROM CampaignProducts WHERE CampaignID = @campaign AND ProductID = @product",
                ("@campaign", campaignId), ("@product", productId)) > 0 ? 2 : 1);
        }

        /// <summary>Excludes the campaign's product: 2 done, 1 when it is not in the campaign.</summary>
        public Task<int> ExcludeProductAll(int productId, int campaignId, int userId)
        {
            return SetExcluded(productId, campaignId, userId, true);
        }

        /// <summary>Includes the campaign's product again: 2 done, 1 when it is not in the campaign.</summary>
        public Task<int> IncludeProductAll(int productId, int campaignId, int userId)
        {
            return SetExcluded(productId, campaignId, userId, false);
        }

        private static Task<int> SetExcluded(int productId, int campaignId, int userId, bool excluded)
        {
            return Task.FromResult(Database.Execute("UPDATE CampaignProducts SET IsExcluded = @excluded, UserID = @user WHERE CampaignID = @campaign AND ProductID = @product",
                ("@campaign", campaignId), ("@product", productId), ("@user", userId), ("@excluded", excluded)) > 0 ? 2 : 1);
        }

        /// <summary>One page of the products mapped to campaigns by the user (by anyone for 0).</summary>
        public Task<List<CampaingMappedUser>> GetCampaignProductList(int pageSize, int pageIndex, int userId)
        {
            return Task.FromResult(Database.Query(
                "SELECT c.CampaignID, c.CampaignName, u.UserID, u.UserName, u.Email, NULL AS RewardPoints, p.ProductID, p.Name AS ProductName, " +
                "COUNT(*) OVER () AS TotalItemsCount FROM CampaignProducts cp JOIN Campaigns c ON c.CampaignID = cp.CampaignID " +
                "JOIN Products p ON p.ProductID = cp.ProductID LEFT JOIN Users u ON u.UserID = cp.UserID " +
                "WHERE @user = 0 OR cp.UserID = @user ORDER BY c.CampaignID, p.ProductID LIMIT @size OFFSET @skip",
                ReadMapping, ("@user", userId), ("@size", pageSize), ("@skip", (pageIndex - 1) * pageSize)));
        }

        /// <summary>The shop's products (those in the campaign alone when mappedOnly), by name and brand when given, each
        /// telling whether it is in the campaign and excluded there.</summary>
        public Task<List<CampaignProduct>> GetCampaignProductList(int campaignId, bool mappedOnly, string productName, int? brandId, int customerId)
        {
            return Task.FromResult(Database.Query(
                "SELECT p.ProductID, p.ProductIdManual, p.Name, p.Price, cp.ProductID IS NOT NULL AS IsMapped, coalesce(cp.IsExcluded, 0) AS IsExcluded " +
                "FROM Products p LEFT JOIN CampaignProducts cp ON cp.ProductID = p.ProductID AND cp.CampaignID = @campaign " +
                "WHERE p.CustomerID = @customer AND p.IsDeleted = 0 AND (@mapped = 0 OR cp.ProductID IS NOT NULL) " +
                "AND (@name IS NULL OR instr(lower(p.Name), lower(@name)) > 0) AND (@brand IS NULL OR p.BrandID = @brand) ORDER BY p.ProductID",
                r => new CampaignProduct
                {
                    ProductId = Database.Int(r, "ProductID").Value,
                    ProductIdManual = Database.Text(r, "ProductIdManual"),
                    ProductName = Database.Text(r, "Name"),
                    Price = r["Price"] is DBNull ? (decimal?)null : Convert.ToDecimal(r["Price"]),
                    CampaignId = campaignId,
                    IsMapped = Database.Int(r, "IsMapped") == 1,
                    IsExcluded = Database.Int(r, "IsExcluded") == 1
                },
                ("@campaign", campaignId), ("@customer", customerId), ("@mapped", mappedOnly), ("@name", productName), ("@brand", brandId)));
        }

        public Task<List<PriceRangeList>> GetPriceRangeList()
        {
            return Task.FromResult(Database.Query("SELECT * FROM PriceRanges ORDER BY MinPrice",
                r => new PriceRangeList
                {
                    PriceRangeId = Database.Int(r, "PriceRangeID").Value,
                    Name = Database.Text(r, "Name"),
                    MinPrice = Convert.ToDecimal(r["MinPrice"]),
                    MaxPrice = r["MaxPrice"] is DBNull ? (decimal?)null : Convert.ToDecimal(r["MaxPrice"])
                }));
        }
        #endregion

        #region banners
        /// <summary>The new banner's ID.</summary>
        public Task<int> CreateBanner(BannerList banner)
        {
            return Task.FromResult((int)Database.Scalar(
                "INSERT INTO Banners (CustomerID, BannerName, ProductID, LogoPrintTypeID, TargetAudienceID, ImageName) " +
                "VALUES (@customer, @name, @product, @logo, @audience, @image) RETURNING BannerID",
                ("@customer", banner.CustomerId), ("@name", banner.BannerName), ("@product", banner.ProductId), ("@logo", banner.LogoPrintTypeId),
                ("@audience", banner.TargetAudienceId), ("@image", banner.ImageName)));
        }

        public Task<DataTable> GetBanner(int id)
        {
            return Task.FromResult(Database.Table(Banners + "WHERE b.BannerID = @id", ("@id", id)));
        }

        public Task<DataTable> GetBannerList(int customerId)
        {
            return Task.FromResult(Database.Table(Banners + "WHERE b.CustomerID = @customer ORDER BY b.BannerID", ("@customer", customerId)));
        }

        private const string Banners =
            "SELECT b.BannerID, b.CustomerID, b.BannerName, b.ProductID, p.Name AS ProductName, b.LogoPrintTypeID, l.Type AS LogoPrintType, " +
            "b.TargetAudienceID, t.CustomerType, b.ImageName, b.CreatedDate FROM Banners b LEFT JOIN Products p ON p.ProductID = b.ProductID " +
            "LEFT JOIN LogoPrintTypes l ON l.LogoId = b.LogoPrintTypeID LEFT JOIN TargetAudiences t ON t.Id = b.TargetAudienceID ";

        /// <summary>What banners are made of: the products (ProductId, ProductName), the logo print types (LogoId, Type) and the
        /// target audiences (Id, CustomerType).</summary>
        public Task<DataSet> GetBannerProducts()
        {
            var data = new DataSet();
            data.Tables.Add(Database.Table("SELECT ProductID AS ProductId, Name AS ProductName FROM Products WHERE IsDeleted = 0 ORDER BY ProductID"));
            data.Tables.Add(Database.Table("SELECT LogoId, Type FROM LogoPrintTypes ORDER BY LogoId"));
            data.Tables.Add(Database.Table("SELECT Id, CustomerType FROM TargetAudiences ORDER BY Id"));
            return Task.FromResult(data);
        }
        #endregion

        private static Campaign ReadCampaign(SqliteDataReader r)
        {
            return new Campaign
            {
                CampaignId = Database.Int(r, "CampaignID").Value,
                CampaignName = Database.Text(r, "CampaignName"),
                StartDate = r["StartDate"] is DBNull ? (DateTime?)null : r.GetDateTime(r.GetOrdinal("StartDate")),
                EndDate = r["EndDate"] is DBNull ? (DateTime?)null : r.GetDateTime(r.GetOrdinal("EndDate")),
                CreatedBy = Database.Int(r, "CreatedBy").Value,
                ProductCount = Database.Int(r, "ProductCount").Value,
                TotalItemsCount = Database.Int(r, "TotalItemsCount").Value
            };
        }

        private static CampaingMappedUser ReadMapping(SqliteDataReader r)
        {
            return new CampaingMappedUser
            {
                CampaignId = Database.Int(r, "CampaignID").Value,
                CampaignName = Database.Text(r, "CampaignName"),
                UserId = Database.Int(r, "UserID"),
                UserName = Database.Text(r, "UserName"),
                Email = Database.Text(r, "Email"),
                RewardPoints = r["RewardPoints"] is DBNull ? (decimal?)null : Convert.ToDecimal(r["RewardPoints"]),
                ProductId = Database.Int(r, "ProductID"),
                ProductName = Database.Text(r, "ProductName"),
                TotalItemsCount = Database.Int(r, "TotalItemsCount").Value
            };
        }
    }
}
