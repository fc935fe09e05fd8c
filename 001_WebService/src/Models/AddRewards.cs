namespace Models
{
    /// <summary>Reward points given to a user in a campaign; the e-mail and phone number are where the user is told.</summary>
    public class AddRewards
    {
        public int? CampaignId { get; set; }
        public int? UserId { get; set; }
        public string Email { get; set; }
        public string PhoneNumber { get; set; }
        public decimal? RewardPoints { get; set; }
    }
}
