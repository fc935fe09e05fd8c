namespace Models
{
    /// <summary>A shop (customer); a child shop names its parent.</summary>
    public class Customer
    {
        public int CustomerID { get; set; }
        public string CompanyName { get; set; }
        public int? ParentCustomerID { get; set; }
        public string ParentCustomerContactEmail { get; set; }
        public string DomainName { get; set; }
        public string DomainSuffix { get; set; }
        public string ContactEmail { get; set; }
        public string ContactNumber { get; set; }
        public string SupportEmail { get; set; }
        public string SMSApiKey { get; set; }
        public string LayoutColor { get; set; }
        public bool RequireUsersApproval { get; set; }
    }
}
