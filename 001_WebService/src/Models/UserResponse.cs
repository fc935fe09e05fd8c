namespace Models
{
    /// <summary>The user made from one row of a bulk upload, or Messgae "Fail".</summary>
    public class UserResponse
    {
        public string Messgae { get; set; }
        public int? UserID { get; set; }
    }
}
