/*
 * An id paired with a customer type string.
 */
namespace Models
{
    public class TargetAudience
    {
        public int Id { get; set; }
        public string CustomerType { get; set; }
    }
}
