/*
 * Configures the Entity Framework mapping for the employee-to-schedule-group link table. Each link
 * has its own key, and both foreign keys are required. The link points to one schedule group and
 * one employee, and each of those exposes a collection of links.
 */
using TORSATRA.Kernel.Features.Basic.Employees;
using TORSATRA.Kernel.Features.Scheduling.ScheduleGroups;
using Microsoft.EntityFrameworkCore;

namespace TORSATRA.Kernel.Features.Scheduling.ScheduleGroupEmployee;

public static class ScheduleGroupEmployeeDatabaseModel
{
    public static void OnModelCreating(ModelBuilder modelBuilder)
    {
        // Deleting either a schedule group or an employee cascades to its link rows, so links
        // never outlive either end.
        modelBuilder.Entity<ScheduleGroupEmployeeRecord>(entity =>
        {
            entity.HasKey(e => e.Id);

            entity.Property(e => e.ScheduleGroupId)
                .IsRequired();

            entity.Property(e => e.EmployeeId)
                .IsRequired();

            // 1 <-> many
            entity
                .HasOne(e => e.ScheduleGroup)
                .WithMany(c => c.EmployeeLinks)
                    .HasForeignKey(e => e.ScheduleGroupId)
                .IsRequired()
                .OnDelete(DeleteBehavior.Cascade);

            // 1 <-> many
            entity
                .HasOne(e => e.Employee)
                .WithMany(c => c.ScheduleGroupEmployeeLinks)
                    .HasForeignKey(e => e.EmployeeId)
                .IsRequired()
                .OnDelete(DeleteBehavior.Cascade);
        });
    }
}
