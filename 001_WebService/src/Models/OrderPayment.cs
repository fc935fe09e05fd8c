namespace Models
{
    /// <summary>What is to be paid for an order placed from the shopping cart, and how.</summary>
    public class OrderPayment
    {
        public int OrderID { get; set; }
        public int PaymentTypeID { get; set; }
        public decimal AmountWithVAT { get; set; }
        public string InvoiceURL { get; set; }
    }
}
