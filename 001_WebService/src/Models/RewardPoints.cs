/*
 * Plain data for one reward-point credit, naming the user and, when there is one, the campaign.
 */
using System;

namespace Models
{
    /// <summary>One credit of reward points to a user.</summary>
    public class RewardPoints
    {
        public int UserID { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// Nullable, so a credit may carry no campaign.
        /// </summary>
        public int? CampaignID { get; set; }
        public string CampaignName { get; set; }
        /// <summary>
        /// Decimal, so fractional points such as 2.5 can be held.
        /// </summary>
        public decimal Points { get; set; }
        public DateTime CreatedDate { get; set; }
    }
}
