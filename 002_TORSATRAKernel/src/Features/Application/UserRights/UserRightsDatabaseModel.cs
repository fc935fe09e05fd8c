/*
 * Configures the Entity Framework Core mapping of UserRightsRecord on a given ModelBuilder: Id is
 * the key, EmployeeId, Right and Flags are required, and each row belongs to one employee, is
 * listed in that employee's UserRights collection and is deleted along with that employee.
 */
#nullable disable

using Microsoft.EntityFrameworkCore;

namespace TORSATRA.Kernel.Features.Application.UserRights;

public static class UserRightsDatabaseModel
{
    public static void OnModelCreating(ModelBuilder modelBuilder)
    {
        modelBuilder.Entity<UserRightsRecord>(entity =>
        {
            entity.HasKey(e => e.Id);

            entity.Property(e => e.EmployeeId).IsRequired();
            entity.Property(e => e.Right).IsRequired();
            entity.Property(e => e.Flags).IsRequired();

            // Relationship: User has Employee has UserRights
            entity.HasOne(e => e.Employee)
                  .WithMany(c => c.UserRights)
                  .HasForeignKey(e => e.EmployeeId)
                  .IsRequired()
                  .OnDelete(DeleteBehavior.Cascade);
        });
    }
}
