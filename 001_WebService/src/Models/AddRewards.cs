namespace Models
{
    /// <summary>Reward points given to a user of a shop for a campaign.</summary>
    public class AddRewards
    {
        public int? UserId { get; set; }
        public int? CampaignId { get; set; }
        public decimal? RewardPoints { get; set; }
        public string Email { get; set; }
        public string PhoneNumber { get; set; }
    }
}
