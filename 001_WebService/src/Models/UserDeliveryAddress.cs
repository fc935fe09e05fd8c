namespace Models
{
    /// <summary>One of a user's delivery addresses; the default one also fills the user's Delivery* fields.</summary>
    public class UserDeliveryAddress
    {
        public int UsersDeliveryAddressID { get; set; }
        public string DeliveryCompanyName { get; set; }
        public string DeliveryAddress { get; set; }
        public string DeliveryCity { get; set; }
        public string DeliveryPostalCode { get; set; }
        public string DeliveryCountry { get; set; }
        public int? DeliveryCountryID { get; set; }
        public bool IsDefaultAddress { get; set; }
    }
}
