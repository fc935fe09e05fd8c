/*
 * A user's id, user name, name and email, nothing more.
 */
namespace Models
{
    public class SearchUsers
    {
        public int UserID { get; set; }
        public string UserName { get; set; }
        public string Name { get; set; }
        public string Email { get; set; }
    }
}
