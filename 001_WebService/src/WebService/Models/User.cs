/*
 * Holds one Users row keyed by U_Id, with contact, name and email. Its constructor sets Reports
 * and Routes to empty sets, so a newly constructed User has empty collections rather than null
 * ones.
 */
namespace WebService.Models
{
    using System.Collections.Generic;
    
    public class User
    {
        public User()
        {
            this.Reports = new HashSet<Report>();
            this.Routes = new HashSet<Route>();
        }
    
        public int U_Id { get; set; }
        public string U_Contact { get; set; }
        public string U_Name { get; set; }
        public string U_Email { get; set; }
    
        public virtual ICollection<Report> Reports { get; set; }
        public virtual ICollection<Route> Routes { get; set; }
    }
}
