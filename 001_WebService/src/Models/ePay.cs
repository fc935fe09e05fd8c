namespace Models
{
    /// <summary>The e-payment of an order: the payment provider's transaction and the amount paid.</summary>
    public class ePay
    {
        public string TransactionID { get; set; }
        public decimal? Amount { get; set; }
    }
}
