namespace Models
{
    /// <summary>A user of a campaign with its reward points there.</summary>
    public class Getmy
    {
        public int UserId { get; set; }
        public string UserName { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
        public string PhoneNumber { get; set; }
        public decimal RewardPoints { get; set; }
    }
}
