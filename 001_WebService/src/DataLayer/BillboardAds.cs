using System.Collections.Generic;
using Models;

namespace DataLayer
{
    /// <summary>
    /// The shops' billboard ads. A shop's ads stand in Position order 1, 2, ...: a new ad goes last, and deleting or moving
    /// one moves those between.
    /// </summary>
    public class BillboardAds
    {
        /// <summary>One page of the ads (in shop and position order), or the ad billboardAdID alone when it is not 0.</summary>
        public List<BillboardAd> getBillboardAds(int pageSize, int pageIndex, int billboardAdID)
        {
            return Database.Query("SELECT * FROM BillboardAds WHERE @id = 0 OR BillboardAdID = @id ORDER BY CustomerID, Position LIMIT @size OFFSET @skip",
                r => new BillboardAd
                {
                    BillboardAdID = Database.Int(r, "BillboardAdID").Value,
                    CustomerID = Database.Int(r, "CustomerID").Value,
                    CampaignID = Database.Int(r, "CampaignID"),
                    Title = Database.Text(r, "Title"),
                    ImageName = Database.Text(r, "ImageName"),
                    LinkURL = Database.Text(r, "LinkURL"),
                    Position = Database.Int(r, "Position").Value
                },
                ("@id", billboardAdID), ("@size", pageSize), ("@skip", (pageIndex - 1) * pageSize));
        }

        public void createBillboardAds(int customerId, List<BillboardAd> ads)
        {
            createBillboardAdsChildshop(customerId, null, ads);
        }

        /// <summary>Adds the ads, last on the shop's billboard, for the campaign when one is given.</summary>
        public void createBillboardAdsChildshop(int customerId, int? campaignID, List<BillboardAd> ads)
        {
            foreach (BillboardAd ad in ads)
            {
                Database.Execute("INSERT INTO BillboardAds (CustomerID, CampaignID, Title, ImageName, LinkURL, Position) " +
                    "VALUES (@customer, @campaign, @title, @image, @link, (SELECT coalesce(max(Position), 0) + 1 FROM BillboardAds WHERE CustomerID = @customer))",
                    ("@customer", customerId), ("@campaign", campaignID), ("@title", ad.Title), ("@image", ad.ImageName), ("@link", ad.LinkURL));
            }
        }

        /// <summary>Sets the ad's title, image and link; false when there is no such ad.</summary>
        public bool updateBillboardAd(BillboardAd ad, int id)
        {
            return Database.Execute("UPDATE BillboardAds SET Title = @title, ImageName = @image, LinkURL = @link WHERE BillboardAdID = @id",
                ("@title", ad.Title), ("@image", ad.ImageName), ("@link", ad.LinkURL), ("@id", id)) > 0;
        }

        /// <summary>Deletes the ad, moving the shop's later ads up one; false when there is no such ad.</summary>
        public bool deleteBillboardAd(int id)
        {
            return Database.Execute("UPDATE BillboardAds SET Position = Position - 1 WHERE CustomerID = (SELECT CustomerID FROM BillboardAds WHERE BillboardAdID = @id) " +
                "AND Position > (SELECT Position FROM BillboardAds WHERE BillboardAdID = @id); " +
                "DELETE FROM BillboardAds WHERE BillboardAdID = @id", ("@id", id)) > 0;
        }

        /// <summary>Moves the shop's ad at CurrentPosition to DesiredPosition, those between moving one place: the number of
        /// ads moved; -1 when the positions are the same, 0 when the shop has no ad at CurrentPosition or none at DesiredPosition.</summary>
        public int changePosition(BillBoardPostion move)
        {
            if (move.CurrentPosition == move.DesiredPosition)
                return -1;
            if (Database.Scalar("SELECT COUNT(*) FROM BillboardAds WHERE CustomerID = @customer AND Position IN (@from, @to)",
                ("@customer", move.CustomerID), ("@from", move.CurrentPosition), ("@to", move.DesiredPosition)) < 2)
                return 0;
            return Database.Execute("UPDATE BillboardAds SET Position = CASE WHEN Position = @from THEN @to " +
                "WHEN @from < @to THEN Position - 1 ELSE Position + 1 END " +
                "WHERE CustomerID = @customer AND Position BETWEEN min(@from, @to) AND max(@from, @to)",
                ("@customer", move.CustomerID), ("@from", move.CurrentPosition), ("@to", move.DesiredPosition));
        }
    }
}
