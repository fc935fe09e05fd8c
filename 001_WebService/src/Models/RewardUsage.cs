namespace Models
{
    /// <summary>The reward points that a user got, spent and has left.</summary>
    public class RewardUsage
    {
        public int UserID { get; set; }
        public string Name { get; set; }
        public decimal TotalReward { get; set; }
        public decimal UsedReward { get; set; }
        public decimal BalanceReward { get; set; }
    }
}
