namespace Models
{
    /// <summary>A gift of vouchers of a product, sent by a user of a shop to a recipient, with a message.</summary>
    public class GiftingRequest
    {
        public int CustomerID { get; set; }
        public int UserID { get; set; }
        public int ProductID { get; set; }
        public int Quantity { get; set; }
        public decimal Amount { get; set; }
        public string RecipientName { get; set; }
        public string RecipientEmail { get; set; }
        public string RecipientMobile { get; set; }
        public string Message { get; set; }
    }
}
