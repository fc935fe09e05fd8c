/*
 * Holds one Routes row: the source and destination coordinates saved by registerRoute for a
 * contact number, with a navigation to its User.
 */
namespace WebService.Models
{
    public class Route
    {
        public int Id { get; set; }
        public double Source_latitude { get; set; }
        public double Source_longitude { get; set; }
        public double Des_latitude { get; set; }
        public double Des_longitude { get; set; }
        public string U_contact { get; set; }
    
        public virtual User User { get; set; }
    }
}
