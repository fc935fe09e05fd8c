namespace Models
{
    /// <summary>
    /// An event that the payment gateway posts about a payment (payload.payment.entity): its id, status, and the
    /// notes it was made with, which name the shop's order (ReferenceNumber).
    /// </summary>
    public class WebhookRequest
    {
        public WebhookPayload payload { get; set; }
    }

    public class WebhookPayload
    {
        public WebhookPayment payment { get; set; }
    }

    public class WebhookPayment
    {
        public WebhookPaymentEntity entity { get; set; }
    }

    public class WebhookPaymentEntity
    {
        public string id { get; set; }
        public string status { get; set; }
        public WebhookPaymentNotes notes { get; set; }
    }

    public class WebhookPaymentNotes
    {
        public string ReferenceNumber { get; set; }
    }
}
