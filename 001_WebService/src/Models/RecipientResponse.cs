/*
 * A user's id, user name, email and mobile number as one recipient entry.
 */
namespace Models
{
    public class RecipientResponse
    {
        public int UserId { get; set; }
        public string UserName { get; set; }
        public string Email { get; set; }
        public string Mobile { get; set; }
    }
}
