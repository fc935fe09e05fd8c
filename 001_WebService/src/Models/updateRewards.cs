namespace Models
{
    /// <summary>The reward points (budget) that a user is to have in a campaign.</summary>
    public class updateRewards
    {
        public int UserId { get; set; }
        public int CampaignId { get; set; }
        public decimal RewardPoints { get; set; }
    }
}
