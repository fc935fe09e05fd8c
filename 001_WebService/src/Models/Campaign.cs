using System;

namespace Models
{
    /// <summary>A reward campaign of a shop (CreatedBy is the shop's CustomerID): its users get reward points to spend on its
    /// products.</summary>
    public class Campaign
    {
        public int CampaignId { get; set; }
        public string CampaignName { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        public int CreatedBy { get; set; }
        public int ProductCount { get; set; }
        public int TotalItemsCount { get; set; }
    }
}
