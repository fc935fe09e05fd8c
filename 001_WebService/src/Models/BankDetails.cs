namespace Models
{
    /// <summary>The bank account of a shop, to which its child shops pay.</summary>
    public class BankDetails
    {
        public int CustomerID { get; set; }
        public string CompanyName { get; set; }
        public string BankName { get; set; }
        public string AccountNumber { get; set; }
        public string IbanNumber { get; set; }
        public string IFSC { get; set; }
        public string SwiftNumber { get; set; }
    }
}
