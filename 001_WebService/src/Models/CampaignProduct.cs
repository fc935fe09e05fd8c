namespace Models
{
    /// <summary>A product of a shop and whether it is in the campaign, and excluded there.</summary>
    public class CampaignProduct
    {
        public int ProductId { get; set; }
        public string ProductIdManual { get; set; }
        public string ProductName { get; set; }
        public decimal? Price { get; set; }
        public int CampaignId { get; set; }
        public bool IsMapped { get; set; }
        public bool IsExcluded { get; set; }
    }
}
