namespace Models
{
    /// <summary>A plan for topping up a user's wallet, at its price in rupees.</summary>
    public class Wallet
    {
        public int WalletID { get; set; }
        public string Name { get; set; }
        public int Price { get; set; }
    }
}
