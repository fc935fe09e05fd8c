namespace Models
{
    /// <summary>Whether a shop is published.</summary>
    public class WebshopStatus
    {
        public int CustomerID { get; set; }
        public bool isWebShopActive { get; set; }
    }
}
