namespace Models
{
    /// <summary>A user of the smart-work portal, for whom a user and its token are made.</summary>
    public class SwuserToken
    {
        public string UserName { get; set; }
        public string Email { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Mobile { get; set; }
        public string CompanyName { get; set; }
        public string AddressLine1 { get; set; }
        public string City { get; set; }
        public string Pincode { get; set; }
        public string Country { get; set; }
        public decimal? RewardPoints { get; set; }
        public string SWcompanyId { get; set; }
        public string SmartWorkEntityID { get; set; }
    }
}
