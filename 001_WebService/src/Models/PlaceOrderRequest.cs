namespace Models
{
    /// <summary>
    /// A user's order of the contents of the shopping cart: how it is paid (PaymentTypeID; a budget payment takes
    /// UserActiveBudgetID, else the user's active budget), where it goes (the user's delivery address, else the default
    /// one) and a comment.
    /// </summary>
    public class PlaceOrderRequest
    {
        public int UserID { get; set; }
        public int PaymentTypeID { get; set; }
        public int? UserActiveBudgetID { get; set; }
        public int? UsersDeliveryAddressID { get; set; }
        public string Comment { get; set; }
        public bool isInternalOrder { get; set; }
    }
}
