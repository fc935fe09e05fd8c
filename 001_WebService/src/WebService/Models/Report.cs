/*
 * Holds one row of the Reports table: type, position, time as seconds since midnight, short date
 * text, picture name, owner contact and verify status, plus a navigation to the owning User.
 */
namespace WebService.Models
{
    public class Report
    {
        public int R_Id { get; set; }
        public string R_type { get; set; }
        public double R_lat { get; set; }
        public double R_long { get; set; }
        public int R_time { get; set; }
        public string R_date { get; set; }
        public string pic_name { get; set; }
        public string U_contact { get; set; }
        public string verify_status { get; set; }
    
        public virtual User User { get; set; }
    }
}
