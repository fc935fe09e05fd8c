namespace Models
{
    /// <summary>A shop in the side menu of a web shop.</summary>
    public class WebshopSideMenuModal
    {
        public int CustomerID { get; set; }
        public string CompanyName { get; set; }
        public string DomainName { get; set; }
        public string ImageName { get; set; }
        public bool IsOpenBook { get; set; }
    }
}
