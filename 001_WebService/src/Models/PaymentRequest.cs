namespace Models
{
    /// <summary>A gateway payment (Razorpay_PaymentId) made for a shop's order (OrderId).</summary>
    public class PaymentRequest
    {
        public string OrderId { get; set; }
        public string Razorpay_PaymentId { get; set; }
    }
}
