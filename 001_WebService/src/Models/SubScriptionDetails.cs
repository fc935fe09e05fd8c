namespace Models
{
    /// <summary>The subscription (plan) of a shop.</summary>
    public class SubScriptionDetails
    {
        public int SubscriptionID { get; set; }
        public string SubscriptionName { get; set; }
        public bool IsSMSEnabled { get; set; }
    }
}
