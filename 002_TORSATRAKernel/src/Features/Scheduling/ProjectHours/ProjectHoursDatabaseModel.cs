/*
 * Maps ProjectHoursRecord onto the EF Core model from the ModelBuilder passed in: keyed by Id,
 * with project, period, department and hour count all required. Each row links to one calculation
 * period, one project and one department.
 */
using Microsoft.EntityFrameworkCore;

namespace TORSATRA.Kernel.Features.Scheduling.ProjectHours;

public static class ProjectHoursDatabaseModel
{
    public static void OnModelCreating(ModelBuilder modelBuilder)
    {
        modelBuilder.Entity<ProjectHoursRecord>(entity =>
        {
            // Id is the only key set here, so these links do not identify a row.
            entity.HasKey(e => e.Id);

            entity.Property(e => e.ProjectId).IsRequired();
            entity.Property(e => e.PeriodId).IsRequired();
            entity.Property(e => e.DepartmentId).IsRequired();
            entity.Property(e => e.Hours).IsRequired();

            // Deleting a calculation period deletes its hour rows; the project and department
            // links below cascade the same way.
            entity.HasOne(e => e.CalculationPeriod)
                .WithMany(c => c.ProjectHours)
                .HasForeignKey(e => e.PeriodId)
                .IsRequired()
                .OnDelete(DeleteBehavior.Cascade);

            entity.HasOne(e => e.Project)
                .WithMany(c => c.ProjectHours)
                .HasForeignKey(e => e.ProjectId)
                .IsRequired()
                .OnDelete(DeleteBehavior.Cascade);

            entity.HasOne(e => e.Department)
                .WithMany(c => c.ProjectHours)
                .HasForeignKey(e => e.DepartmentId)
                .IsRequired()
                .OnDelete(DeleteBehavior.Cascade);
        });
    }
}
