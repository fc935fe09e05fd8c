namespace Models
{
    /// <summary>A new password for the user of the shop named CustomerName (its company or domain name).</summary>
    public class ChangePassword
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public string CustomerName { get; set; }
    }
}
