namespace Models
{
    /// <summary>A link of a campaign: to a user (with its reward points there) or to a product (with the user who mapped it).</summary>
    public class CampaingMappedUser
    {
        public int CampaignId { get; set; }
        public string CampaignName { get; set; }
        public int? UserId { get; set; }
        public string UserName { get; set; }
        public string Email { get; set; }
        public decimal? RewardPoints { get; set; }
        public int? ProductId { get; set; }
        public string ProductName { get; set; }
        public int TotalItemsCount { get; set; }
    }
}
