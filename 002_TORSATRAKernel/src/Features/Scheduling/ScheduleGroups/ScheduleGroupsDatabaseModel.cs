/*
 * Configures the schedule group mapping on the model builder it is given: Id is the key, Name is
 * required with at most 60 characters, and each group must have a department. Deleting a
 * department cascades and deletes its schedule groups.
 */
using TORSATRA.Kernel.Features.Basic.Departments;
using TORSATRA.Kernel.Features.Scheduling.EmployeeSchedule;
using TORSATRA.Kernel.Features.Scheduling.ScheduleGroupEmployee;
using TORSATRA.Kernel.Features.Scheduling.ScheduleGroupProject;
using Microsoft.EntityFrameworkCore;

namespace TORSATRA.Kernel.Features.Scheduling.ScheduleGroups
{
    public static class ScheduleGroupsDatabaseModel
    {
        public static void OnModelCreating(ModelBuilder modelBuilder)
        {
            modelBuilder.Entity<ScheduleGroupRecord>(entity =>
            {
                entity.HasKey(e => e.Id);
                entity.Property(e => e.Name).IsRequired().HasMaxLength(60);
                entity.HasOne(e => e.Department)
                      .WithMany(c => c.ScheduleGroups)
                      .HasForeignKey(e => e.DepartmentId)
                      .OnDelete(DeleteBehavior.Cascade)
                      .IsRequired();
            });
        }
    }
}
