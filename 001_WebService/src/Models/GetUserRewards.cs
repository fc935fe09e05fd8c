namespace Models
{
    /// <summary>What the reward e-mails say of a user: its name, shop, campaign and reward balance.</summary>
    public class GetUserRewards
    {
        public string Name { get; set; }
        public string CompanyName { get; set; }
        public string CampaignName { get; set; }
        public decimal BalanceRewards { get; set; }
    }
}
