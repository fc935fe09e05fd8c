namespace Models
{
    /// <summary>A price range that a campaign's products are chosen in (MaxPrice null: no upper bound).</summary>
    public class PriceRangeList
    {
        public int PriceRangeId { get; set; }
        public string Name { get; set; }
        public decimal MinPrice { get; set; }
        public decimal? MaxPrice { get; set; }
    }
}
