/*
 * Login input: user name and password, plus an optional customer id, a role code and a domain
 * string.
 */
namespace Models
{
    public class UserLogin
    {
        public string UserName { get; set; }
        public string Password { get; set; }
        public int? CustomerID { get; set; }
        public string RoleCode { get; set; }
        public string Domain { get; set; }
    }
}
