/*
 * Registers the Entity Framework Core mapping for department records on the ModelBuilder it is
 * given: Id as key and a name that must be present and at most 60 characters.
 */
using Microsoft.EntityFrameworkCore;
using TORSATRA.Kernel.Features.Basic.Branches;
namespace TORSATRA.Kernel.Features.Basic.Departments;
public static class DepartmentDatabaseModel
{
    public static void OnModelCreating(ModelBuilder modelBuilder)
    {
        modelBuilder.Entity<DepartmentRecord>(entity =>
        {
            entity.HasKey(e => e.Id);
            entity.Property(e => e.Name).IsRequired().HasMaxLength(60);
            // Every department needs a branch, and deleting a branch also deletes its departments.
            entity
                .HasOne(e => e.Branch)
                .WithMany(c => c.Departments)
                .HasForeignKey(e => e.BranchId)
                .IsRequired()
                .OnDelete(DeleteBehavior.Cascade);
        });
    }
}
