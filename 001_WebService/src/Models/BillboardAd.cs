namespace Models
{
    /// <summary>An ad on a shop's billboard (of one of its campaigns when CampaignID is set), shown in Position order.</summary>
    public class BillboardAd
    {
        public int BillboardAdID { get; set; }
        public int CustomerID { get; set; }
        public int? CampaignID { get; set; }
        public string Title { get; set; }
        public string ImageName { get; set; }
        public string LinkURL { get; set; }
        public int Position { get; set; }
    }
}
