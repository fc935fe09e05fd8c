namespace Models
{
    /// <summary>Products to map to, or take out of, a campaign, by the user UserId.</summary>
    public class CampaignProductList
    {
        public int UserId { get; set; }
        public int CampaignId { get; set; }
        public int[] ProductId { get; set; }
    }
}
