namespace Models
{
    /// <summary>A shop's banner: the product it shows, how the logo is printed on it and whom it is for.</summary>
    public class BannerList
    {
        public int CustomerId { get; set; }
        public string BannerName { get; set; }
        public int ProductId { get; set; }
        public int LogoPrintTypeId { get; set; }
        public int TargetAudienceId { get; set; }
        public string ImageName { get; set; }
    }
}
