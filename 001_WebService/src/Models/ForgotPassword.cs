/*
 * Pairs a user name with a shop's CustomerID for password recovery.
 */
namespace Models
{
    public class ForgotPassword
    {
        public string UserName { get; set; }
        public int CustomerID { get; set; }
    }
}
