namespace Models
{
    /// <summary>A user of a shop asking for a token, with its password.</summary>
    public class userToken
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public int CustomerID { get; set; }
    }
}
