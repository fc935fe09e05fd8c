/*
 * Entity Framework context over the Reports, Routes and Users tables, configured by the
 * RoadioDBEntities3 named connection string.
 */
namespace WebService.Models
{
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    
    public class RoadioDBEntities3 : DbContext
    {
        public RoadioDBEntities3()
            : base("name=RoadioDBEntities3")
        {
        }
    
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // The mapping must come from the model metadata named in that connection string. If
            // the code first path is reached, this throws instead of building a model by
            // convention.
            throw new UnintentionalCodeFirstException();
        }
    
        public DbSet<Report> Reports { get; set; }
        public DbSet<Route> Routes { get; set; }
        public DbSet<User> Users { get; set; }
    }
}
