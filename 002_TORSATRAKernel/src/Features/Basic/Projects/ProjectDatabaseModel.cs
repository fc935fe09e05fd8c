/*
 * Configures the EF Core mapping of project records: a required, unique code of up to 15
 * characters, a name of up to 60, and a required branch link.
 */
using Microsoft.EntityFrameworkCore;

namespace TORSATRA.Kernel.Features.Basic.Projects;

public static class ProjectDatabaseModel
{
   public static void OnModelCreating(ModelBuilder modelBuilder)
   {
      modelBuilder.Entity<ProjectRecord>(entity =>
      {
         entity.HasKey(e => e.Id);

         entity.HasIndex(e => e.Code)
               .IsUnique();

         entity.Property(e => e.Code)
               .IsRequired()
               .HasMaxLength(15);

         entity.Property(e => e.Name)
               .HasMaxLength(60);

         // Deleting a branch also deletes its projects.
         entity.HasOne(e => e.Branch)
               .WithMany(c => c.Projects)
               .HasForeignKey(e => e.BranchId)
               .IsRequired()
               .OnDelete(DeleteBehavior.Cascade);
      });
   }
}
