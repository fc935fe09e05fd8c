/*
 * Configures how EF Core maps EmployeeRecord: Id is the key, and Code is a required, unique column
 * of at most 5 characters. Name is limited to 60 characters.
 */
using Microsoft.EntityFrameworkCore;

namespace TORSATRA.Kernel.Features.Basic.Employees;

public static class EmployeeDatabaseModel
{
    public static void OnModelCreating(ModelBuilder modelBuilder)
    {
        modelBuilder.Entity<EmployeeRecord>(entity =>
        {
            entity.HasKey(e => e.Id);
            entity.HasIndex(e => e.Code).IsUnique();

            entity.Property(e => e.Code)
                 .IsRequired()
                 .HasMaxLength(5);

            entity.Property(e => e.Name).HasMaxLength(60);

            // Each employee must belong to a department, and deleting a department deletes its
            // employees with it.
            entity.HasOne(e => e.Department)
                 .WithMany(c => c.Employees)
                 .HasForeignKey(e => e.DepartmentId)
                 .IsRequired()
                 .OnDelete(DeleteBehavior.Cascade);
        });
    }
}
