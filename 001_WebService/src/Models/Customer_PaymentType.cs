namespace Models
{
    /// <summary>A way of paying that a shop accepts.</summary>
    public class Customer_PaymentType
    {
        public int PaymentTypeID { get; set; }
    }
}
