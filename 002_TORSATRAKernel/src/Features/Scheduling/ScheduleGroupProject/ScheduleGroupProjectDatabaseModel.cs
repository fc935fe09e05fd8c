/*
 * Maps the join entity that links schedule groups to projects for EF Core. OnModelCreating takes a
 * ModelBuilder and registers the Id key, two required foreign keys and the inverse collections on
 * both parents.
 */
using Microsoft.EntityFrameworkCore;
using TORSATRA.Kernel.Features.Basic.Projects;
using TORSATRA.Kernel.Features.Scheduling.ScheduleGroups;

namespace TORSATRA.Kernel.Features.Scheduling.ScheduleGroupProject;

public static class ScheduleGroupProjectDatabaseModel
{
    public static void OnModelCreating(ModelBuilder modelBuilder)
    {
        modelBuilder.Entity<ScheduleGroupProjectRecord>(entity =>
        {
            entity.HasKey(e => e.Id);

            entity.Property(e => e.ScheduleGroupId).IsRequired();
            entity.Property(e => e.ProjectId).IsRequired();

            // Deleting a schedule group cascades to its link rows.
            entity.HasOne(e => e.ScheduleGroup)
                  .WithMany(c => c.ProjectLinks)
                  .HasForeignKey(e => e.ScheduleGroupId)
                  .IsRequired()
                  .OnDelete(DeleteBehavior.Cascade);

            // Deleting a project also cascades, so no link row outlives either side.
            entity.HasOne(e => e.Project)
                  .WithMany(c => c.ScheduleGroupProjectLinks)
                  .HasForeignKey(e => e.ProjectId)
                  .IsRequired()
                  .OnDelete(DeleteBehavior.Cascade);
        });
    }
}
